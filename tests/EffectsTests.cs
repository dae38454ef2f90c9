/*
 * Tests check the small scripts one at a time in an empty scene: arrow bobbing, spinners, fades,
 * the eye lens, Drag's events, and the iTweens helpers that find an object by name and either
 * tween it or set it directly. Each test adds a script to an object made with Obj, runs time with
 * Run, and reads positions, angles, scales and sprite values back by name. The iTweens test
 * follows one-off tweens, then looping ones, counting oncomplete messages on Done, and ends with
 * setters that take effect without any frame run.
 */
using UnityEngine;
using Xunit;
using static Play;

// The effect and helper scripts that a scene puts on its objects
public class EffectsTests
{
    // An object that oncomplete messages are sent to.
    class Done : MonoBehaviour { public int calls; void Finished() { calls++; } }

    static Transform Put<T>(string name, float x = 0, float y = 0) where T : MonoBehaviour, new()
    {
        GameObject g = Obj(name, x, y);
        g.AddComponent<T>();
        return g.transform;
    }

    /// <summary>
    /// Compares each axis with Near, allowing small float error where Assert.Equal would need exact
    /// values.
    /// </summary>
    static void Is(Vector3 expected, Vector3 actual) { Near(expected.x, actual.x); Near(expected.y, actual.y); Near(expected.z, actual.z); }

    static Transform Tr(string name) { return GameObject.Find(name).transform; }

    [Fact]
    public void ArrowsBobDownAndRightAndBackEveryHalfSecond()
    {
        NewScene();
        Put<DownArrowEffect>("down", 1, 2);
        Put<LeftArrowEffect>("left", 1, 2);
        for (int i = 1; i <= 3; i++)
        {
            Run(0.5f);
            // The down arrow drops 0.2 and the left arrow moves right 0.2 on odd half seconds, and
            // both are back on even ones: at i = 1 they read y 1.8 and x 1.2, at i = 2 y 2 and x
            // 1.
            Is(new Vector3(1, i % 2 == 1 ? 1.8f : 2), At("down"));
            Is(new Vector3(i % 2 == 1 ? 1.2f : 1, 2), At("left"));
        }
    }

    [Fact]
    public void SpinnersTurnAtTheirSpeedAndTheLoopStartsOver()
    {
        NewScene();
        Transform loop = Put<LoopRotate>("loop"), spin = Put<Rotation>("spin");
        Run(1 / 60f);
        Assert.Equal(0, loop.eulerAngles.z);
        // Rotation already reads 5 after the first frame and then falls about 20 degrees a second,
        // reaching near -495 at 25 seconds.
        Assert.Equal(5, spin.eulerAngles.z);
        Run(1);
        Assert.InRange(loop.eulerAngles.z, -46, -45);
        Assert.InRange(spin.eulerAngles.z, -15.5f, -15);
        Run(12);
        // LoopRotate turns -45 degrees a second, reaching about -585 at 13 seconds; at 25 seconds
        // it is back between -45 and -48, so it has started over.
        Assert.InRange(loop.eulerAngles.z, -588, -585);
        Run(12);
        Assert.InRange(loop.eulerAngles.z, -48, -45);
        Assert.InRange(spin.eulerAngles.z, -496, -495);
    }

    [Fact]
    public void FadeInOutTakesItsSpriteFromClearToOpaqueAndFadeOutBackInASecond()
    {
        NewScene();
        GameObject a = Obj("inout"), b = Obj("out");
        tk2dSprite[] imgs = { a.AddComponent<tk2dSprite>(), b.AddComponent<tk2dSprite>() };
        a.AddComponent<ImageFadeInOut>().img = imgs[0];
        b.AddComponent<ImageFadeOut>().img = imgs[1];
        Run(1 / 60f);
        // After the first frame the fade-in sprite is clear and the fade-out sprite opaque; both
        // cross 0.5 at half a second and finish within the next second.
        Assert.Equal((0f, 1f), (imgs[0].color.a, imgs[1].color.a));
        Run(0.5f);
        foreach (tk2dSprite img in imgs) Near(0.5f, img.color.a);
        Run(1);
        Near(1, imgs[0].color.a);
        Near(0, imgs[1].color.a);
    }

    [Fact]
    public void EyeLensLooksTowardThePointerATenthAtMost()
    {
        NewScene();
        Put<Eye>("lens", 1, 1);
        // The lens moves toward the pointer by at most 0.1: for a pointer at (4, 5) the offset (3,
        // 4) has length 5 and is clamped to (0.06, 0.08), giving (1.06, 1.08), and (-5, 1) gives
        // the offset (-6, 0), clamped to (-0.1, 0).
        foreach (var (x, y, lx, ly) in new[] { (4f, 5f, 1.06f, 1.08f), (1f, -2f, 1f, 0.9f), (-5f, 1f, 0.9f, 1f) })
        {
            Host.Move(camera.WorldToScreenPoint(new Vector3(x, y)));
            Run(0.1f);
            Near(lx, At("lens").x);
            Near(ly, At("lens").y);
        }
    }

    [Fact]
    public void DragFollowsThePointerAndRaisesDownMoveAndUp()
    {
        NewScene();
        Drag drag = Obj("drag", -1, 0).AddComponent<Drag>();
        int down = 0, move = 0, up = 0;
        drag.ActionDownEvent += () => down++;
        drag.ActionMoveEvent += () => move++;
        drag.ActionUpEvent += () => up++;
        Play.Drag(drag.gameObject, 2, 1);
        // The drag raised one down and ten moves and no up; up comes only after release, and the
        // object stays where it was dropped.
        Assert.Equal((1, 10, 0), (down, move, up));
        Is(new Vector3(2, 1), At("drag"));
        Release();
        Run(0.1f);
        Assert.Equal((1, 10, 1), (down, move, up));
        Is(new Vector3(2, 1), At("drag"));
    }

    [Fact]
    public void ITweensTweenAndSetTheObjectFoundByNameAndCallBack()
    {
        NewScene();
        iTweens tw = Obj("iTweens").AddComponent<iTweens>();
        GameObject t = Obj("target"), parent = Obj("parent", 1, 0);
        Done done = t.AddComponent<Done>();
        foreach (char n in "abcdefghi") Obj(n + "", 0, 0, parent).AddComponent<tk2dSprite>().Collection.spriteNames = new[] { "shut", "open" };
        iTween.EaseType lin = iTween.EaseType.linear;
        tw.Moves("a", 2, 1, 1, 0.5f, lin, "Finished", t);
        tw.MovesSpeed("b", 3, 4, 5, 0, lin, "Finished", t);
        tw.Rotations("c", 90, 1, 0, lin, "Finished", t);
        tw.RotationsSpeed("d", -60, 60, 0, lin, "Finished", t);
        tw.Scales("e", 2, 3, 1, 0, lin, "Finished", t);
        tw.ScalesSpeed("f", 1, 3, 2, 0, lin, "Finished", t);
        // a is still at its start because of its 0.5 second delay; c is halfway to 90; f grows
        // from y 1 to 3 at speed 2, so it takes one second and is at 2 after half a second.
        Run(0.5f);
        Is(Vector3.zero, At("a"));
        Near(45, Tr("c").eulerAngles.z);
        Near(2, Tr("f").localScale.y);
        Run(1.1f);
        Is(new Vector3(2, 1), At("a"));
        Is(new Vector3(3, 4), Tr("b").position);
        Is(new Vector3(0, 0, 90), Tr("c").eulerAngles);
        Is(new Vector3(0, 0, -60), Tr("d").eulerAngles);
        Is(new Vector3(2, 3, 1), Tr("e").localScale);
        Is(new Vector3(1, 3, 1), Tr("f").localScale);
        // Each one-off tween sends its oncomplete once, six in all.
        Assert.Equal(6, done.calls);

        tw.MovesLoop("g", 2, 0, 0.5f, 0, lin, iTween.LoopType.pingPong, "Finished", t);
        tw.RotationsLoop("h", -90, 90, 0.5f, lin, iTween.LoopType.loop, "Finished", t);
        tw.ScalesLoop("i", 2, 2, 0.5f, 0, lin, iTween.LoopType.pingPong, "Finished", t);
        Run(0.25f);
        Is(new Vector3(1.5f, 0), Tr("g").position);
        Near(0, Tr("h").eulerAngles.z);
        Is(new Vector3(1.5f, 1.5f, 1), Tr("i").localScale);
        Run(1.5f);
        // g and i finish a 0.5 second cycle at 0.5, 1 and 1.5 seconds, giving 3 calls each; h
        // waits its 0.5 second delay and turns for one second, giving 1 call by 1.75 seconds.
        Assert.Equal(6 + 3 + 1 + 3, done.calls);
        Near(-90, Tr("h").eulerAngles.z);
        Run(0.5f);
        Assert.Equal(13 + 1 + 0 + 1, done.calls);
        // After its oncomplete, h waits its delay again before restarting from 0, so it reads
        // -22.5 at 2.25 seconds and sends no call in this half second, while g and i each finish a
        // cycle at 2 seconds.
        Near(-22.5f, Tr("h").eulerAngles.z);

        tw.LocalPosition("a", 5, 6);
        tw.LocalRotation("b", 0, 0, 30);
        tw.EulerAngleRotation("c", 10, 20, 30);
        tw.LocalScale("d", 4, 5);
        tw.ChangeSprite("e", "open");
        tw.Clr("f", 0.5f);
        tw.ClrIngredients("g", 255, 51, 0, 127.5f);
        tw.SortingOrders("h", 7);
        Is(new Vector3(5, 6), At("a"));
        Is(new Vector3(0, 0, 30), Tr("b").eulerAngles);
        Is(new Vector3(10, 20, 30), Tr("c").eulerAngles);
        Is(new Vector3(4, 5), Tr("d").localScale);
        Assert.Equal(1, Tr("e").GetComponent<tk2dSprite>().spriteId);
        Assert.Equal(new Color(1, 1, 1, 0.5f), Tr("f").GetComponent<tk2dSprite>().color);
        // The colour components are out of 255, so (255, 51, 0, 127.5) becomes (1, 0.2, 0, 0.5).
        Assert.Equal(new Color(1, 0.2f, 0, 0.5f), Tr("g").GetComponent<tk2dSprite>().color);
        Assert.Equal(7, Tr("h").GetComponent<tk2dSprite>().SortingOrder);
    }
}
