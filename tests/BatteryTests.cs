/*
 * Tests drive the s2_Battery scene through the Play helpers: Level builds every object the script
 * finds by name and runs one second of opening, and each test then taps, drags and runs time while
 * checking positions, angles, alphas and particles by name. The first test walks the whole repair:
 * out with both screws, lid down, the old battery tapped out, both wires clipped and the needle
 * read, then the new battery fitted, the lid closed and the screws driven back, until next asks
 * for level 4. The second checks that a screwdriver dropped away from any screw goes home and
 * turns nothing.
 */
using UnityEngine;
using Xunit;
using static Play;

// Level 3, battery (s2_Battery, laptop)
public class BatteryTests
{
    /// <summary>
    /// The arrows and low start at alpha 0 and popup at scale zero, so a test can see each one
    /// appear when its step comes.
    /// </summary>
    void Level()
    {
        NewScene(1);
        // The clip is named so that the tap on the old battery can be heard in the output as
        // "sound: whistle".
        sound.whistle = new AudioClip { name = "whistle" };
        GameObject level = Obj("s2_Battery");
        level.AddComponent<s2_Battery>();
        Button("old", -0.19f, 0.49f, level, "tapbattery");
        Button("needle", 1.2f, -0.5f, level, "tapNeedle");
        Button("btn", 7, 0.79f, level, "tapBtn");
        Button("next", 7, -1.6f, level, "next").AddComponent<LeftArrowEffect>().enabled = false;
        Effects("hit2", "hit3", "stars");
        Obj("item1", -7, -2.14f);
        Obj("screw1", 2.34f, 0.52f); Obj("screw2", -2.75f, 0.49f);
        Obj("lid", -0.19f, 1);
        Obj("popup", 0.5f, 0).transform.localScale = Vector3.zero;
        // Each wire carries a child named clip and starts at y -4.84, the height both wires are
        // checked to return to after the needle reading.
        foreach (string wire in new[] { "wire1", "wire2" }) Obj("clip", 0, 0.3f, Obj(wire, -2.5f, -4.84f, null, "wires"));
        Obj("text", 8, 0); Obj("newBattery", 1.09f, -5);
        foreach (string name in new[] { "arrw1", "arrw2", "arrw3", "arrw4", "arrw5", "low" })
            Obj(name).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Run(1);
    }

    /// <summary>
    /// Angles are compared as the transform gives them, so values such as the needle's -28 are not
    /// wrapped into 0 to 360.
    /// </summary>
    static float Z(string name) { return GameObject.Find(name).transform.eulerAngles.z; }

    static bool Playing(string name) { return GameObject.Find(name).GetComponent<ParticleSystem>().isPlaying; }

    // Drags item1 onto a screw's box and lets go; the screw turns while the screwdriver does.
    static void Screw(string screw, float x, float y)
    {
        float z = Z(screw);
        Drag(GameObject.Find("item1"), x, y);
        Release();
        Run(0.3f);
        // A turn of 100 to 1000 degrees in 0.3 seconds, with a screwdriver y angle that is not a
        // whole turn, shows that both the screw and the driver are spinning.
        Assert.InRange(Z(screw) - z, 100, 1000);
        Assert.InRange(GameObject.Find("item1").transform.eulerAngles.y % 360, 1, 359);
    }

    [Fact]
    public void BatteryIsSwappedAndTheScrewsGoBackThenNextAsksForLevel4()
    {
        Level();
        // -4.18 is where the screwdriver waits; it comes back there between the two screws and
        // goes off to -7 only after both are done.
        Near(-4.18f, At("item1").x);
        Screw("screw1", 2.3f, 0.5f);
        Run(2);
        Near(-3.21f, At("screw1").y);
        Near(-4.18f, At("item1").x);
        Screw("screw2", -2.75f, 0.45f);
        Run(2.6f);
        Near(-7, At("item1").x);
        Near(-3.49f, At("lid").y);
        Near(0, GameObject.Find("screw1").transform.localScale.x);
        // arrw3 turns opaque only once both screws are out and the lid is gone, before the old
        // battery is tapped.
        Assert.Equal(1, Alpha("arrw3"));

        string heard = Printed(() => { Tap(GameObject.Find("old")); Run(1.5f); });
        Assert.Contains("sound: whistle", heard);
        Near(-3.49f, At("old").y);
        Near(1, GameObject.Find("popup").transform.localScale.x);
        Run(1.2f);
        Near(-2.33f, At("wire1").x); Near(-2.88f, At("wire2").x);
        Drag(GameObject.Find("wire1"), 1, -1);
        Release();
        // With only the first wire clipped at 0.55, arrw5 stays clear; it shows only once the
        // second wire lands at 0, so the needle step needs both wires.
        Near(0.55f, At("wire1").x);
        Assert.Equal(0, Alpha("arrw5"));
        Drag(GameObject.Find("wire2"), 1, -1);
        Release();
        Near(0, At("wire2").x);
        Assert.Equal(1, Alpha("arrw5"));

        Tap(GameObject.Find("needle"));
        Run(1.1f);
        Near(-28, Z("needle"));
        Assert.Equal(0, Alpha("arrw5"));
        bool blinked = false;
        // low blinks rather than staying on, so every one of the 60 frames is sampled and a single
        // frame at full alpha is enough.
        for (int i = 0; i < 60; i++) { Run(1 / 60f); blinked |= Alpha("low") == 1; }
        Assert.True(blinked);
        Run(3);
        Near(-4.84f, At("wire1").y); Near(-4.84f, At("wire2").y);
        Near(0, GameObject.Find("popup").transform.localScale.x);
        Near(0, At("text").x);
        Assert.Equal(0, Alpha("low"));
        Run(2);
        Near(-8, At("text").x);
        // The button has slid in to 4.04 and is tappable, with ButtonEffect pulsing it.
        Near(4.04f, At("btn").x);
        Assert.True(GameObject.Find("btn").GetComponent<tk2dButton>().enabled);
        Assert.NotNull(GameObject.Find("btn").GetComponent<ButtonEffect>());

        Tap(GameObject.Find("btn"));
        Run(1);
        Assert.True(Playing("hit3"));
        Near(-1.77f, At("newBattery").y);
        Drag(GameObject.Find("newBattery"), 0, 0.5f);
        Release();
        // The new battery is dropped at (0, 0.5) but settles at (-0.18, 0.49), so it snaps into
        // its slot.
        Near(-0.18f, At("newBattery").x); Near(0.49f, At("newBattery").y);
        Run(1);
        Near(-1.2f, At("lid").y);
        Drag(GameObject.Find("lid"), -0.19f, 1);
        Release();
        Near(1, At("lid").y);
        Run(2);
        // Both screws are back at scale 1, ready for the second pass with the screwdriver.
        Near(1, GameObject.Find("screw1").transform.localScale.x);
        Near(1, GameObject.Find("screw2").transform.localScale.x);
        Near(-4.18f, At("item1").x);
        Screw("screw1", 2.3f, 0.5f);
        Run(2);
        Near(-4.18f, At("item1").x);
        Screw("screw2", -2.75f, 0.45f);
        Run(3);
        Near(-7, At("item1").x);
        Near(7, At("btn").x);
        Assert.True(Playing("stars"));
        // This is a range rather than one value because the now enabled LeftArrowEffect moves the
        // arrow 0.2 sideways from where it stops.
        Assert.InRange(At("next").x, 3.49f, 3.71f);
        Assert.True(GameObject.Find("next").GetComponent<LeftArrowEffect>().enabled);

        Tap(GameObject.Find("next"));
        // asked holds the level that the last load asked for.
        Assert.Equal(4, asked);
    }

    [Fact]
    public void ScrewdriverDroppedOutsideItsBoxGoesBack()
    {
        Level();
        Vector3 home = GameObject.Find("item1").transform.position;
        Drag(GameObject.Find("item1"), 0, -2);
        // arrw1 shows while the screwdriver is held away from the screws and clears on release.
        Assert.Equal(1, Alpha("arrw1"));
        Release();
        Assert.Equal(home, GameObject.Find("item1").transform.position);
        Assert.Equal(0, Alpha("arrw1"));
        Run(1);
        Assert.Equal(0, Z("screw1"));
        Near(0.52f, At("screw1").y);
    }
}
