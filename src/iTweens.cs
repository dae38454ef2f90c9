/*
 * Gives other scripts a set of public calls that find a scene object by its name and either tween
 * it with iTween or set its transform or tk2dSprite values at once. Each call runs GameObject.Find
 * again, so names must be unique and the object must be active; otherwise Find returns null and
 * the direct setters throw a NullReferenceException. The tween calls pass a method name and a
 * target object, which iTween calls when the tween ends, so animations can be chained.
 */
using UnityEngine;

public class iTweens : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Tweens the z angle in degrees over a fixed time, without the islocal flag, unlike the speed
	/// and loop rotations below.
	/// </summary>
	public void Rotations(string name, float RotationZ, float time, float delay, iTween.EaseType EasingEffect, string CompleteFunc, GameObject Obj)
	{
		iTween.RotateTo (GameObject.Find (name),iTween.Hash ("z", RotationZ, "time", time, "delay", delay, "easetype", EasingEffect, "oncomplete", CompleteFunc, "oncompletetarget", Obj));
	}
	/// <summary>
	/// Uses speed instead of time, so the duration grows with the angle still to turn, and rotates
	/// in local space.
	/// </summary>
	public void RotationsSpeed(string name, float RotationZ, float speed, float delay, iTween.EaseType EasingEffect, string CompleteFunc, GameObject Obj)
	{
		iTween.RotateTo (GameObject.Find (name), iTween.Hash ("z", RotationZ, "speed", speed, "islocal", true, "delay", delay, "easetype", EasingEffect, "oncomplete", CompleteFunc, "oncompletetarget", Obj));
	}
	public void RotationsLoop(string name, float RotationZ, float speed, float delay, iTween.EaseType EasingEffect, iTween.LoopType loopEffect, string CompleteFunc, GameObject Obj)
	{
		iTween.RotateTo (GameObject.Find (name), iTween.Hash ("z", RotationZ, "speed", speed, "islocal", true, "delay", delay, "easetype", EasingEffect, "looptype", loopEffect, "oncomplete", CompleteFunc, "oncompletetarget", Obj));
	}
	/// <summary>
	/// Sets rotation relative to the parent, while EulerAngleRotation below sets the world-space
	/// angles.
	/// </summary>
	public void LocalRotation(string Name, float XRot, float YRot, float ZRot)
	{
		GameObject.Find (Name).transform.localRotation = Quaternion.Euler (XRot, YRot, ZRot);
	}
	public void EulerAngleRotation(string Name, float XRot, float YRot, float ZRot)
	{
		GameObject.Find (Name).transform.eulerAngles  = new Vector3 (XRot, YRot, ZRot);
	}
	/// <summary>
	/// Only x and y are given, so iTween leaves z as it is; this variant moves in local space,
	/// while MovesSpeed and MovesLoop do not.
	/// </summary>
	public void Moves(string name, float PosX, float PosY, float time, float delay, iTween.EaseType EasingEffect, string CompleteFunc, GameObject Obj)
	{
		iTween.MoveTo (GameObject.Find(name),iTween.Hash ("x", PosX, "y", PosY, "time", time,"islocal", true, "delay", delay, "easetype", EasingEffect, "oncomplete", CompleteFunc, "oncompletetarget", Obj));
	}

	public void MovesSpeed(string name, float PosX, float PosY, float speed, float delay, iTween.EaseType EasingEffect, string CompleteFunc, GameObject Obj)
	{
		iTween.MoveTo(GameObject.Find (name), iTween.Hash ("x", PosX, "y", PosY, "speed", speed, "delay", delay, "easetype", EasingEffect, "oncomplete", CompleteFunc, "oncompletetarget", Obj));
	}

	public void MovesLoop(string name, float PosX, float PosY, float time, float delay, iTween.EaseType EasingEffect, iTween.LoopType loopEffect, string CompleteFunc, GameObject Obj)
	{
		iTween.MoveTo (GameObject.Find (name), iTween.Hash ("x", PosX, "y", PosY, "time", time, "delay", delay, "easetype", EasingEffect, "looptype", loopEffect, "oncomplete", CompleteFunc, "oncompletetarget", Obj));
	}
	/// <summary>
	/// The two-argument Vector3 sets z to 0.
	/// </summary>
	public void LocalPosition(string Name, float XPos, float YPos)
	{
		GameObject.Find (Name).transform.localPosition = new Vector3 (XPos, YPos);
	}
	public void Scales(string name, float XScale, float YScale, float time, float delay, iTween.EaseType EasingEffect, string CompleteFunc, GameObject Obj)
	{
		iTween.ScaleTo(GameObject.Find(name), iTween.Hash("x", XScale, "y", YScale, "time", time, "delay", delay, "easetype", EasingEffect, "oncomplete", CompleteFunc, "oncompletetarget", Obj));
	}

	public void ScalesSpeed(string name, float XScale, float YScale, float speed, float delay, iTween.EaseType EasingEffect, string CompleteFunc, GameObject Obj)
	{
		iTween.ScaleTo(GameObject.Find(name), iTween.Hash("x", XScale, "y", YScale,"speed", speed, "delay", delay, "easetype", EasingEffect, "oncomplete", CompleteFunc, "oncompletetarget", Obj));
	}

	public void ScalesLoop(string name, float XScale, float YScale, float time, float delay, iTween.EaseType EasingEffect, iTween.LoopType loopEffect, string CompleteFunc, GameObject Obj)
	{
		iTween.ScaleTo(GameObject.Find(name), iTween.Hash("x", XScale, "y", YScale,"time", time, "delay", delay, "easetype", EasingEffect, "looptype", loopEffect, "oncomplete", CompleteFunc, "oncompletetarget", Obj));
	}
	/// <summary>
	/// The two-argument Vector3 also sets the z scale to 0.
	/// </summary>
	public void LocalScale(string Name, float XScale, float YScale)
	{
		GameObject.Find (Name).transform.localScale = new Vector3 (XScale, YScale);
	}
	/// <summary>
	/// Looks up the new frame by name in the sprite's own collection, so the name must exist there.
	/// </summary>
	public void ChangeSprite(string Name, string ChangeName)
	{
		GameObject.Find (Name).GetComponent<tk2dSprite> ().SetSprite(GameObject.Find (Name).GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName(ChangeName));
	}
	/// <summary>
	/// Resets the tint to white and takes opacity on a 0 to 1 scale.
	/// </summary>
	public void Clr(string Name, float Oppacity)
	{
		GameObject.Find (Name).GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Oppacity);
	}
	/// <summary>
	/// Every channel, alpha included, is on a 0 to 255 scale: 255 becomes 1 and 128 becomes about
	/// 0.502, so 1 here is almost fully transparent, unlike in Clr.
	/// </summary>
	public void ClrIngredients(string Name, float Clr1, float Clr2, float Clr3, float Oppacity)
	{
		GameObject.Find (Name).GetComponent<tk2dSprite> ().color = new Color (Clr1/255, Clr2/255, Clr3/255, Oppacity/255);
	}
	/// <summary>
	/// Sets the sprite's sorting order, which decides its place in the drawing order among sprites
	/// on the same layer.
	/// </summary>
	public void SortingOrders(string Name, int OrderLayer)
	{
		GameObject.Find (Name).GetComponent<tk2dSprite> ().SortingOrder = OrderLayer;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
