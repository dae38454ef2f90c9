/*
 * Tests drive s5_Broken for both devices. Level clears PlayerPrefs, builds the two device roots,
 * two buttons, the screen holder, the brush and the driver, and for each side an edge collider and
 * a screw hole, then runs 1.5 seconds of opening. The theory fits the screen, glues the four edges
 * in order and drives four screws, ending with LEVEL_1_LOCKED at 1 and next asking for level 1 on
 * the laptop or 7 on the tablet. The fact checks that brushing an edge out of turn sends the brush
 * home and glues nothing.
 */
using UnityEngine;
using Xunit;
using static Play;

// Level 6, new screen and screws (s5_Broken)
public class BrokenTests
{
    static GameObject F(string name) { return GameObject.Find(name); }

    static bool Playing(string name) { return F(name).GetComponent<ParticleSystem>().isPlaying; }

    /// <summary>
    /// Alpha 0 lets a test see when the script shows the marker.
    /// </summary>
    static GameObject Hidden(string name, float x = 0, float y = 0)
    {
        GameObject g = Obj(name, x, y);
        g.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        return g;
    }

    // The edges col1..col4 at the top, left, bottom and right; the holes screw1a..screw4a at the corners.
    void Level(int device)
    {
        // With PlayerPrefs cleared, LEVEL_1_LOCKED reads 0 at the start, so the theory can see it
        // set to 1 and the fact can see it still at 0.
        PlayerPrefs.DeleteAll();
        NewScene(device);
        GameObject level = Obj("s5_Broken");
        s5_Broken script = level.AddComponent<s5_Broken>();
        script.Laptop = Obj("Laptop");
        script.Tablet = Obj("Tablet");
        Obj("laptop", 0, -0.53f, script.Laptop);
        Obj("tablet", 0, -0.48f, script.Tablet);
        script.laptoBottom = Obj("laptopbottom", 10, -1.94f);
        script.tabletBottom = Obj("tabletbottom", 10, -0.43f);
        Button("btn1", 7, 0.97f, level, "tapBtn", 1, false);
        Button("btn2", 7, -0.77f, level, "tapBtn", 2, false);
        Button("next", 7, -1.6f, level, "next").AddComponent<LeftArrowEffect>().enabled = false;
        Effects("hit1", "hit2", "task", "glue", "stars");
        GameObject item1 = Obj("item1", -8, -1.83f);
        Obj("jaw", 0, 0, item1);
        Obj("screen", 0, 0, item1);
        Obj("item2", -8, -1.09f);
        Obj("drivercol", 0, -1, Obj("item3", -8, -0.7f)).AddComponent<BoxCollider>();
        Hidden("arrw1");
        // Entries 0 to 3 are the edge centres and 4 to 7 the hole corners; col i takes index i - 1
        // and hole i takes index i + 3, so col1 sits at (0, 2) and screw1a at (1.5, 1.2).
        float[] x = { 0, -2, 0, 2, 1.5f, -1.5f, -1.5f, 1.5f }, y = { 2, 0, -2, 0, 1.2f, 1.2f, -1.2f, -1.2f };
        for (int i = 1; i < 5; i++)
        {
            GameObject col = Obj("col" + i, x[i - 1], y[i - 1]);
            // The edge colliders start disabled, and the theory checks that they are enabled after
            // btn2.
            col.AddComponent<BoxCollider>().enabled = false;
            GameObject hole = Hidden("screw" + i + "a", x[i + 3], y[i + 3]);
            hole.AddComponent<BoxCollider>();
            foreach (GameObject g in new[] { col, hole })
            {
                g.AddComponent<Rigidbody>();
                g.AddComponent<CollisionScript>();
            }
            // The screws start at zero scale in a column at x 4.5, with y from 1.5 down to -1.5.
            Obj("screw" + i, 4.5f, 2.5f - i, tag: "screws").transform.localScale = Vector3.zero;
            // The laptop run checks the arrw_ markers and the tablet run checks the pointer
            // markers.
            Hidden("arrw_" + i); Hidden("pointer_" + i); Hidden("pointer" + i);
        }
        Run(1.5f);
    }

    [Theory]
    [InlineData(1, "s1_Laptop/a/screen", 0.78f, -1.94f, 1)]
    [InlineData(2, "s2_Tablet/e/screen", 0, -0.43f, 7)]
    public void NewScreenGlueAndFourScrewsThenNextGoesOn(int device, string sprite, float screenY, float bottomY, int nextLevel)
    {
        Level(device);
        string dev = device == 1 ? "laptop" : "tablet";
        GameObject screen = F("screen");
        Assert.Same(Resources.Load<Sprite>(sprite), screen.GetComponent<SpriteRenderer>().sprite);
        // The screen starts at scale 1 on the laptop and 0.7 on the tablet, and it is checked at 1
        // once it has been placed.
        Near(device == 1 ? 1 : 0.7f, screen.transform.localScale.x);
        Assert.Null(F(device == 1 ? "tablet" : "laptop"));
        Assert.True(F("btn1").GetComponent<tk2dButton>().enabled);

        Tap(F("btn1"));
        Run(1.2f);
        Assert.True(Playing("hit1"));
        Near(-2.6f, At("item1").x);
        Drag(F("item1"), 1.5f, 0);
        // Held over (1.5, 0), the screen is already a child of the device object before release,
        // at that device's height.
        Assert.Same(F(dev).transform, screen.transform.parent);
        Near(screenY, At("screen").y);
        Near(1, screen.transform.localScale.x);
        Assert.True(Playing("task"));
        Release();
        Run(1.5f);
        Near(-7, At("item1").x);
        Assert.True(F("btn2").GetComponent<tk2dButton>().enabled);

        Tap(F("btn2"));
        Run(1.2f);
        // The edges must be glued in order 1 to 4; each is brushed at its centre, and its glue
        // still plays 1.9 seconds after release but has stopped 1.2 seconds later.
        for (int i = 1; i < 5; i++)
        {
            Assert.True(F("col" + i).GetComponent<BoxCollider>().enabled);
            Near(-4.03f, At("item2").x);
            Drag(F("item2"), At("col" + i).x, At("col" + i).y);
            Assert.True(Playing("glue"));
            Assert.Equal(0, Alpha((device == 1 ? "arrw_" : "pointer") + i));
            Release();
            Run(1.9f);
            Assert.True(Playing("glue"));
            Assert.NotEqual(0, F("item2").transform.eulerAngles.z);
            Run(1.2f);
            Assert.False(Playing("glue"));
            // The edge's BoxCollider is gone, not only disabled, once its glue is finished.
            Assert.Null(F("col" + i).GetComponent<BoxCollider>());
        }
        Run(6);
        Near(-7, At("item2").x);
        Near(-8, At("btn1").x);
        Near(-8, At("btn2").x);
        Near(-10, At(dev).x);
        // After the glue, the device slides off to -10 and its bottom half comes to x 0 at a
        // height set by the device.
        Near(0, At(dev + "bottom").x);
        Near(bottomY, At(dev + "bottom").y);

        for (int i = 1; i < 5; i++)
        {
            string screw = "screw" + i;
            Vector3 hole = At(screw + "a");
            Assert.InRange(F(screw).transform.localScale.x, 1, 1.2f);
            // A screw dropped on its hole vanishes while the hole turns opaque in its place.
            Drag(F(screw), hole.x, hole.y);
            Assert.Equal(0, Alpha(screw));
            Assert.Equal(1, Alpha(screw + "a"));
            Release();
            Run(1.3f);
            Near(-3.82f, At("item3").x);
            // drivercol sits 1 below item3, so dragging item3 to hole.y + 1 brings drivercol onto
            // the hole.
            Drag(F("item3"), hole.x, hole.y + 1);
            Run(0.75f);
            // 1080 is three full turns in 0.75 seconds, read unwrapped.
            Near(1080, F(screw + "a").transform.eulerAngles.z);
            Assert.Equal(0, F("item3").transform.eulerAngles.y);
            Release();
            Run(1);
        }
        Run(2);
        Near(-6, At("item3").x);
        Assert.True(Playing("stars"));
        Assert.True(F("stars").GetComponent<AudioSource>().isPlaying);
        Assert.InRange(At("next").x, 3.49f, 3.71f);
        Assert.True(F("next").GetComponent<LeftArrowEffect>().enabled);
        // s6_Selection opens the tablet only when this key is 1.
        Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_1_LOCKED"));

        Tap(F("next"));
        Assert.Equal(nextLevel, asked);
    }

    [Fact]
    public void BrushOnAnEdgeOutOfTurnDoesNothing()
    {
        Level(1);
        Tap(F("btn1"));
        Run(1.2f);
        Drag(F("item1"), 1.5f, 0);
        Release();
        Run(1.5f);
        Tap(F("btn2"));
        Run(1.2f);
        Vector3 home = F("item2").transform.position;
        // col2 at (-2, 0) is the second edge while the first is still due, so arrw_1 shows the
        // expected edge and no glue starts.
        Drag(F("item2"), -2, 0);
        Assert.Equal(1, Alpha("arrw_1"));
        Assert.False(Playing("glue"));
        Release();
        Assert.Equal(home, F("item2").transform.position);
        Assert.Equal(0, Alpha("arrw_1"));
        Assert.NotNull(F("col2").GetComponent<CollisionScript>());
        Assert.Equal(0, PlayerPrefs.GetInt("LEVEL_1_LOCKED"));

        // The first edge at (0, 2) is accepted at once, with no further setup.
        Drag(F("item2"), 0, 2);
        Assert.True(Playing("glue"));
        Assert.Equal(0, Alpha("arrw_1"));
    }
}
