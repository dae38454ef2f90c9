// Stand-in for 2D Toolkit's tk2dSprite and tk2dButton: the sprite's colour, order and sprite by name
// from its collection, and a button that sends its message when tapped. Not 2D Toolkit.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData
{
    public string[] spriteNames = new string[0];

    public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}

public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public int SortingOrder;
    public int spriteId;
    public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData();

    public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
}

// While enabled, a tap on its object's collider sends messageName to targetObject, with number where the message takes one.
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = "";
    public int number;

    void OnMouseUp()
    {
        if (targetObject != null) targetObject.SendMessage(messageName, number);
    }
}
