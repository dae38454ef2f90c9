/*
 * Tests for the device opening level. Level builds the scene for device 1 (laptop) or 2 (tablet)
 * and wires both devices' parts into s3_Screen, which keeps only the chosen one. The laptop test
 * plays the whole level: item1 is dropped to open the screen, item2 takes out four screws in
 * order, the wires are plugged, and the needle is tapped, after which next asks for level 5. The
 * other tests check that the tablet only opens at its own spot and that a screw touched out of
 * turn is refused.
 */
using UnityEngine;
using Xunit;
using static Play;

// Level 4, screen (s3_Screen)
public class ScreenTests
{
    void Level(int device)
    {
        // The device number is passed as selectionCheck; Shown confirms that 1 keeps the laptop
        // and 2 the tablet.
        NewScene(device);
        sound.otherSound = new AudioClip { name = "other" };
        sound.whistle = new AudioClip { name = "whistle" };
        GameObject level = Obj("s3_Screen");
        s3_Screen script = level.AddComponent<s3_Screen>();
        script.Laptop = Obj("laptop");
        script.Tablet = Obj("tablet");
        // Both devices have a child named screen, and Find("screen") later hits whichever device
        // survives.
        Obj("screen", 0, 0.5f, script.Laptop);
        Obj("screen", 0, 0.5f, script.Tablet);
        script.laptoBottom = Obj("laptopbottom", 0, -8);
        script.tabletBottom = Obj("tabletbottom", 0, -8);
        script.laptopBattery = Obj("laptopbattery");
        script.tabletBattery = Obj("tabletbattery");
        // Both buttons start disabled; the tests show btn1 on after the opening and btn2 on once
        // the screen is off.
        Button("btn1", 7, 0.97f, level, "tapBtn", 1, false);
        Button("btn2", 7, -0.77f, level, "tapBtn", 2, false);
        Button("needle", -0.4f, -0.9f, level, "tapNeedle");
        Button("next", 7, -1.6f, level, "next").AddComponent<LeftArrowEffect>().enabled = false;
        Effects("hit1", "hit2", "task", "stars");
        // col sits 0.5 below item2 with a small collider, which is why screws are hit by dropping
        // item2 at screw.y + 0.5.
        Obj("hand", 0, 0, Obj("item1", -8, -0.3f));
        GameObject col = Obj("col", 0, -0.5f, Obj("item2", -8, -0.3f));
        col.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 1);
        for (int i = 1; i <= 4; i++)
        {
            // Odd i gives x = 2 and i < 3 gives y = 1.8, so the screws sit at (2,1.8), (-2,1.8),
            // (2,0.6) and (-2,0.6).
            GameObject screw = Obj("screw" + i, i % 2 == 1 ? 2 : -2, i < 3 ? 1.8f : 0.6f);
            screw.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1);
            screw.AddComponent<Rigidbody>();
            screw.AddComponent<CollisionScript>();
        }
        foreach (string name in new[] { "wire1", "wire2" }) Obj("plug", 0, 0, Obj(name, 0, -5, null, "wires"));
        Obj("text", -3.35f, -5);
        Obj("popup").transform.localScale = Vector3.zero;
        // These markers start fully transparent, so the alpha checks show when each one is shown
        // or hidden.
        foreach (string name in new[] { "arrw1", "arrw2", "arrw3", "15", "low", "arrw_1", "arrw_2", "arrw_3", "arrw_4", "pointer_1", "pointer_2", "pointer_3", "pointer_4" })
            Obj(name).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        // Tests check the device and the text right after these 1.5 s of opening.
        Run(1.5f);
    }

    /// <summary>
    /// Drags over eleven frames, releases, then lets the given time pass.
    /// </summary>
    static void Drop(string name, float x, float y, float seconds)
    {
        Drag(GameObject.Find(name), x, y);
        Release();
        Run(seconds);
    }

    /// <summary>
    /// The chosen device's body, bottom and battery must remain and the other's must be gone, and
    /// the text must show the device's sprite.
    /// </summary>
    static void Shown(string device, string other, string text)
    {
        foreach (string part in new[] { "", "bottom", "battery" })
        {
            Assert.NotNull(GameObject.Find(device + part));
            Assert.Null(GameObject.Find(other + part));
        }
        Assert.Same(Resources.Load<Sprite>(text), GameObject.Find("text").GetComponent<SpriteRenderer>().sprite);
    }

    static bool On(string button) { return GameObject.Find(button).GetComponent<tk2dButton>().enabled; }

    [Fact]
    public void PliersScrewsAndWiresOpenTheLaptopThenNextAsksForLevel5()
    {
        Level(1);
        Shown("laptop", "tablet", "s1_Laptop/d/text");
        Assert.True(On("btn1"));
        Tap(GameObject.Find("btn1"));
        Run(1.2f);
        Near(-3.85f, At("item1").x);

        // After 0.6 s item1 is turned to -45; 2.6 s later it is back at -7, the screen is off to
        // the left and the bottom has risen to -1.94.
        Drop("item1", 2.3f, -0.8f, 0.6f);
        Near(-45, GameObject.Find("item1").transform.eulerAngles.z);
        Run(2.6f);
        Near(-7, At("item1").x);
        Assert.True(GameObject.Find("screen").transform.position.x < -6);
        Near(-10, At("laptop").x);
        Near(-1.94f, At("laptopbottom").y);
        Assert.True(On("btn2"));

        Tap(GameObject.Find("btn2"));
        Run(1.2f);
        // Final x of each removed screw, each pushed outward from ±2.
        float[] aside = { 3, -3, 3.6f, -3.6f };
        for (int i = 1; i <= 4; i++)
        {
            Vector3 screw = GameObject.Find("screw" + i).transform.position;
            // Each turn adds 1080 to item2's y angle, so after screw i it reads 1080·i, while each
            // screw turns 1080 once.
            Drop("item2", screw.x, screw.y + 0.5f, 0.8f);
            Near(1080 * i, GameObject.Find("item2").transform.eulerAngles.y);
            Near(1080, GameObject.Find("screw" + i).transform.eulerAngles.z);
            Assert.Equal(0, Alpha("arrw_" + i));
            // The last screw waits 5.2 s, and item2 then leaves to -7 instead of returning to
            // -3.85.
            Run(i < 4 ? 1.8f : 5.2f);
            Near(aside[i - 1], At("screw" + i).x);
            Near(i < 4 ? -3.85f : -7, At("item2").x);
        }
        Near(7, At("btn1").x);
        Near(7, At("btn2").x);
        Near(1, GameObject.Find("popup").transform.localScale.x);
        Near(-3.07f, At("wire2").y);
        Near(-2.34f, At("text").y);

        // Both wires dropped on the same point end at different x values (0.22 and -1.04).
        Drop("wire1", -0.4f, -1.2f, 0);
        Drop("wire2", -0.4f, -1.2f, 0);
        Near(0.22f, At("wire1").x);
        Near(-1.04f, At("wire2").x);
        Assert.Equal(1, Alpha("arrw3"));
        Assert.True(GameObject.Find("task").GetComponent<ParticleSystem>().isPlaying);

        // After 1.1 s the needle is at -28 with 15 and low shown; low is hidden 0.2 s later, and
        // after another 5 s everything closes and stars play.
        Tap(GameObject.Find("needle"));
        Run(1.1f);
        Near(-28, GameObject.Find("needle").transform.eulerAngles.z);
        Assert.Equal(1, Alpha("15"));
        Assert.Equal(1, Alpha("low"));
        Run(0.2f);
        Assert.Equal(0, Alpha("low"));
        Run(5);
        Near(-4.84f, At("wire1").y);
        Near(0, GameObject.Find("popup").transform.localScale.x);
        Near(-5, At("text").y);
        Assert.True(GameObject.Find("stars").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(GameObject.Find("next").GetComponent<LeftArrowEffect>().enabled);

        Tap(GameObject.Find("next"));
        Assert.Equal(5, asked);
    }

    [Fact]
    public void TabletPliersOpenOnlyInTheTabletsBox()
    {
        Level(2);
        Shown("tablet", "laptop", "s1_Laptop/b/text2");
        Tap(GameObject.Find("btn1"));
        Run(1.2f);
        // A drop at the laptop's spot is refused: after 0.1 s item1 is back at -3.85 and the
        // screen has not moved.
        Drop("item1", 2.3f, -0.8f, 0.1f);
        Near(-3.85f, At("item1").x);
        Near(0, GameObject.Find("screen").transform.position.x);

        // The tablet's spot gives a -73 turn and a bottom at -0.95 instead of the laptop's -45 and
        // -1.94.
        Drop("item1", 1.2f, -1.9f, 0.6f);
        Near(-73, GameObject.Find("item1").transform.eulerAngles.z);
        Run(2.6f);
        Assert.True(GameObject.Find("screen").transform.position.x < -6);
        Near(-10, At("tablet").x);
        Near(-0.95f, At("tabletbottom").y);
        Assert.True(On("btn2"));
    }

    [Fact]
    public void AScrewTouchedOutOfTurnStays()
    {
        Level(1);
        Tap(GameObject.Find("btn1"));
        Run(1.2f);
        // 3.2 s covers the 0.6 s and 2.6 s the opening needs.
        Drop("item1", 2.3f, -0.8f, 3.2f);
        Tap(GameObject.Find("btn2"));
        Run(1.2f);
        // Dropping at y 1.1 puts col at (2, 0.6), which is screw3 rather than screw1. Screw3 and
        // item2 stay unturned, and toolCount is expected to stay at 1.
        Drop("item2", 2, 1.1f, 3);
        Near(2, At("screw3").x);
        Near(0, GameObject.Find("screw3").transform.eulerAngles.z);
        Near(0, GameObject.Find("item2").transform.eulerAngles.y);
        Near(-3.85f, At("item2").x);
        Assert.Equal(1, GameManager.Instance.toolCount);
    }
}
