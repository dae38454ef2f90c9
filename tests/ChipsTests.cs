/*
 * Tests drive s4_Chips for both devices. Level builds four zero-scale parts with a slot above each
 * (each slot holding a hidden weld), a gun whose child col carries gun_col and a small disabled
 * box, two wires, the needle and the popup, then runs 1.7 seconds of opening. The theory places
 * the four parts, welds each slot with the gun, clips both wires and reads the needle before next
 * asks for level 6. The fact checks that lifting the gun off a slot stops the weld and keeps its
 * progress.
 */
using UnityEngine;
using Xunit;
using static Play;

// Level 5, chips (s4_Chips, s4_drag, gun_col)
public class ChipsTests
{
    GameObject Level(int device)
    {
        NewScene(device);
        GameObject level = Obj("s4_Chips");
        s4_Chips script = level.AddComponent<s4_Chips>();
        script.Laptop = Obj("Laptop");
        script.Tablet = Obj("Tablet");
        System.Func<GameObject, GameObject> hide = g => { g.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0); return g; };
        Button("needle", -0.4f, -1.3f, level, "tapNeedle");
        Button("next", 7, -1.6f, level, "next").AddComponent<LeftArrowEffect>().enabled = false;
        Effects("task", "stars", "flare");
        // smoke is a child of flare with its own ParticleSystem.
        Obj("smoke", 0, 0, GameObject.Find("flare")).AddComponent<ParticleSystem>();
        Obj("text", -3.35f, -5);
        hide(Obj("15"));
        hide(Obj("arrw5"));
        hide(Obj("arrw6"));
        Obj("chips");
        Obj("popup").transform.localScale = Vector3.zero;
        Obj("end", 0, 0, Obj("wire1", 0.55f, -4.84f, tag: "wires"));
        Obj("end", 0, 0, Obj("wire2", 0, -4.84f, tag: "wires"));
        // col hangs at (-1.2, 0.3) from the gun, so a gun dragged to (2i - 3.8, 1.2) brings col
        // onto slot i at (2i - 5, 1.5); for i = 1 that puts the gun at (-1.8, 1.2) and col on
        // part1a at (-3, 1.5).
        GameObject col = Obj("col", -1.2f, 0.3f, Obj("gun", 7, -0.52f));
        col.AddComponent<gun_col>();
        col.AddComponent<Rigidbody>();
        BoxCollider box = col.AddComponent<BoxCollider>();
        box.size = new Vector3(0.2f, 0.2f, 1);
        box.enabled = false;
        for (int i = 1; i < 5; i++)
        {
            // The parts sit at x -3, -1, 1 and 3, each directly below its slot at y 1.5.
            Obj("part" + i, 2 * i - 5, 0, tag: "parts").transform.localScale = Vector3.zero;
            GameObject slot = hide(Obj("part" + i + "a", 2 * i - 5, 1.5f));
            slot.AddComponent<BoxCollider>();
            hide(Obj("weld", 0, 0, slot));
            // The arrows hang under Laptop and the pointers under Tablet, so the laptop run checks
            // arrw markers and the tablet run checks pointers.
            hide(Obj("arrw" + i, 0, 0, script.Laptop));
            hide(Obj("pointer" + i, 0, 0, script.Tablet));
        }
        Run(1.7f);
        return level;
    }

    /// <summary>
    /// The weld is the slot's first child, so this reads the alpha of the weld made in Level.
    /// </summary>
    static SpriteRenderer Weld(int i) { return GameObject.Find("part" + i + "a").transform.GetChild(0).GetComponent<SpriteRenderer>(); }

    [Theory]
    [InlineData(1, "s1_Laptop/d/text", "s1_Laptop/e/30", "arrw")]
    [InlineData(2, "s1_Laptop/b/text2", "s2_Tablet/d/20", "pointer")]
    public void PartsGunAndWiresRepairTheBoardThenNextGoesOn(int device, string text, string meter, string arrow)
    {
        Level(device);
        // The text and meter sprites are chosen by device; the tablet row takes its text from an
        // s1_Laptop folder.
        Assert.Same(Resources.Load<Sprite>(text), GameObject.Find("text").GetComponent<SpriteRenderer>().sprite);
        Assert.Same(Resources.Load<Sprite>(meter), GameObject.Find("15").GetComponent<SpriteRenderer>().sprite);
        GameObject chips = GameObject.Find("chips"), gun = GameObject.Find("gun");
        for (int i = 1; i < 5; i++)
        {
            GameObject part = GameObject.Find("part" + i);
            Assert.InRange(part.transform.localScale.x, 0.9f, 0.99f);
            Near(7, At("gun").x);
            Drag(part, 2 * i - 5, 1.5f);
            Release();
            // A placed part moves under chips and turns clear while its slot becomes opaque.
            Assert.Same(chips.transform, part.transform.parent);
            Assert.Equal(0, part.GetComponent<SpriteRenderer>().color.a);
            Assert.Equal(1, Alpha("part" + i + "a"));
        }
        Run(1.5f);
        // The gun slides in to 4.07 only after all four parts are placed.
        Near(4.07f, At("gun").x);

        ParticleSystem flare = GameObject.Find("flare").GetComponent<ParticleSystem>();
        AudioSource spark = sound.GetComponent<AudioSource>();
        for (int i = 1; i < 5; i++)
        {
            Drag(gun, 2 * i - 3.8f, 1.2f);
            Assert.Equal(1, Alpha(arrow + i));
            Run(0.5f);
            Assert.True(spark.isPlaying);
            Assert.Same(sound.sparkSound, spark.clip);
            Assert.True(flare.isPlaying);
            float a = Weld(i).color.a;
            Run(1 / 60f);
            // The weld gains exactly 0.009 alpha over one 1/60 second frame, with the gun held on
            // the slot.
            Assert.Equal(a + 0.009f, Weld(i).color.a);
            Assert.Contains("sound: cheer", Printed(() => Run(2)));
            Assert.True(Weld(i).color.a >= 1);
            Assert.False(flare.isPlaying || spark.isPlaying);
            Assert.Equal(0, Alpha(arrow + i));
            // When a slot is finished, its marker clears and the next slot's marker shows.
            if (i < 4) Assert.Equal(1, Alpha(arrow + (i + 1)));
            Release();
        }
        // toolCount stands at 5 after the fourth weld.
        Assert.Equal(5, GameManager.Instance.toolCount);
        Run(4);
        Near(7, At("gun").x);
        Near(1, GameObject.Find("popup").transform.localScale.x);
        Near(-2.34f, At("text").y);

        Drag(GameObject.Find("wire1"), -0.4f, -1.3f);
        Release();
        // The wire lands at a set place, (0.22, -2.18), rather than where it was dropped at (-0.4,
        // -1.3).
        Assert.Equal(new Vector3(0.22f, -2.18f), At("wire1"));
        Drag(GameObject.Find("wire2"), -0.4f, -1.3f);
        Release();
        Assert.Equal(new Vector3(-1.04f, -2.18f), At("wire2"));
        Assert.Equal(1, Alpha("arrw5"));

        Tap(GameObject.Find("needle"));
        Run(1.1f);
        Near(-28, GameObject.Find("needle").transform.eulerAngles.z);
        Assert.Equal(1, Alpha("15"));
        Run(0.5f);
        // The meter reading 15 shows for a short time after the needle moves and then fades out
        // again.
        Assert.Equal(0, Alpha("15"));
        Assert.Contains("ads: Unity ad", Printed(() => Run(4.5f)));
        Near(-4.84f, At("wire1").y);
        Near(-4.84f, At("wire2").y);
        Assert.Equal(0, GameObject.Find("popup").transform.localScale.x);
        Near(-5, At("text").y);
        Assert.True(GameObject.Find("stars").GetComponent<ParticleSystem>().isPlaying);
        Assert.InRange(At("next").x, 3.49f, 3.71f);

        Tap(GameObject.Find("next"));
        Assert.Equal(6, asked);
    }

    [Fact]
    public void GunLiftedOffASlotStopsFlareAndSparkAndTheSlotKeepsItsWeld()
    {
        Level(1);
        for (int i = 1; i < 5; i++)
        {
            Drag(GameObject.Find("part" + i), 2 * i - 5, 1.5f);
            Release();
        }
        Run(1.5f);
        GameObject gun = GameObject.Find("gun");
        ParticleSystem flare = GameObject.Find("flare").GetComponent<ParticleSystem>();
        Drag(gun, -1.8f, 1.2f);
        Run(0.5f);
        float a = Weld(1).color.a;
        Assert.True(a > 0 && flare.isPlaying);

        Release();
        Run(1);
        Assert.False(flare.isPlaying || sound.GetComponent<AudioSource>().isPlaying);
        // The weld's alpha stays where it was when the gun was lifted, and the next drag resumes
        // from there.
        Assert.Equal(a, Weld(1).color.a);
        Assert.Equal(0, Alpha("arrw1"));
        Near(4.07f, At("gun").x);

        Drag(gun, -1.8f, 1.2f);
        Run(0.2f);
        Assert.True(flare.isPlaying && Weld(1).color.a > a);
    }
}
