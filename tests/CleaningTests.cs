/*
 * Tests drive s1_Laptop on both devices: Level builds the two device roots, two tool buttons,
 * next, the spray and towel, two splashes and two dirt patches, then runs 1.5 seconds of opening.
 * The theory sprays the screen, rubs away each splash and dirt patch with the towel in turn, and
 * checks that next asks for level 3 on the laptop or 4 on the tablet. The fact checks that a spray
 * dropped off the screen goes home without spraying.
 */
using UnityEngine;
using Xunit;
using static Play;

// Level 2, cleaning (s1_Laptop)
public class CleaningTests
{
    GameObject Level(int device)
    {
        NewScene(device);
        GameObject level = Obj("s1_Laptop");
        s1_Laptop script = level.AddComponent<s1_Laptop>();
        script.Laptop = Obj("Laptop");
        script.Tablet = Obj("Tablet");
        // Both buttons send tapBtn, the first carrying 1 and the second 2.
        Button("btn1", 7, 0.97f, level, "tapBtn", 1, false);
        Button("btn2", 7, -0.77f, level, "tapBtn", 2, false);
        Button("next", 7, -1.6f, level, "next").AddComponent<LeftArrowEffect>().enabled = false;
        Effects("hit1", "hit2", "water", "task", "scrub", "stars");
        Obj("item1", -8, -0.3f);
        Obj("item2", -8, -0.3f);
        Obj("handle");
        // The splashes start at zero scale and grow to 0.4 once sprayed.
        foreach (string name in new[] { "splash1", "splash2" }) Obj(name).transform.localScale = Vector3.zero;
        Obj("dirt1"); Obj("dirt2"); Obj("arrw1"); Obj("arrw2");
        Run(1.5f);
        return level;
    }

    [Theory]
    [InlineData(1, 3)]
    [InlineData(2, 4)]
    public void SprayAndTowelCleanTheScreenThenNextGoesOn(int device, int nextLevel)
    {
        Level(device);
        // Only the root of the chosen device is left after the opening.
        Assert.Equal(device == 1, GameObject.Find("Laptop") != null);
        Assert.Equal(device == 2, GameObject.Find("Tablet") != null);
        Assert.True(GameObject.Find("btn1").GetComponent<tk2dButton>().enabled);
        Assert.NotNull(GameObject.Find("btn1").GetComponent<ButtonEffect>());

        Tap(GameObject.Find("btn1"));
        Run(1.2f);
        // Each tool button turns off once tapped, so its tool cannot be called twice.
        Assert.False(GameObject.Find("btn1").GetComponent<tk2dButton>().enabled);
        Assert.True(GameObject.Find("hit1").GetComponent<ParticleSystem>().isPlaying);
        Near(-3.87f, At("item1").x);

        Drag(GameObject.Find("item1"), -1.4f, 0.6f);
        Release();
        Run(0.5f);
        // A spray dropped on the screen tilts its handle to -30 and starts the water; about three
        // seconds later it has gone back to -8.
        Near(-30, GameObject.Find("handle").transform.eulerAngles.z);
        Assert.True(GameObject.Find("water").GetComponent<ParticleSystem>().isPlaying);
        Run(3);
        Near(0.4f, GameObject.Find("splash1").transform.localScale.x);
        Near(0.4f, GameObject.Find("splash2").transform.localScale.x);
        Near(-8, At("item1").x);
        Assert.True(GameObject.Find("btn2").GetComponent<tk2dButton>().enabled);

        Tap(GameObject.Find("btn2"));
        Run(1.2f);
        Drag(GameObject.Find("item2"), -1.4f, 0.6f);
        Rub(-1.4f, 0.6f, 240);
        // While the towel is still held, the first spot's splash and dirt are fully faded and the
        // scrub sound has already stopped.
        Assert.True(Alpha("splash1") <= 0 && Alpha("dirt1") <= 0);
        Assert.False(GameObject.Find("scrub").GetComponent<AudioSource>().isPlaying);
        Release();
        Run(1.5f);
        // Between the two spots the towel waits at -3.87; it leaves for -8 only after the second
        // spot.
        Near(-3.87f, At("item2").x);

        Drag(GameObject.Find("item2"), 1.2f, 0.2f);
        Rub(1.2f, 0.2f, 240);
        Assert.True(Alpha("splash2") <= 0 && Alpha("dirt2") <= 0);
        Release();
        Run(3);
        Near(-8, At("item2").x);
        Near(7, At("btn2").x);
        Assert.True(GameObject.Find("stars").GetComponent<ParticleSystem>().isPlaying);
        // This is a range because LeftArrowEffect moves the arrow 0.2 sideways from where it
        // stops.
        Assert.InRange(At("next").x, 3.49f, 3.71f);
        Assert.True(GameObject.Find("next").GetComponent<LeftArrowEffect>().enabled);

        Tap(GameObject.Find("next"));
        Assert.Equal(nextLevel, asked);
    }

    [Fact]
    public void SprayDroppedOutsideTheScreenGoesBack()
    {
        Level(1);
        Tap(GameObject.Find("btn1"));
        Run(1.2f);
        Vector3 home = GameObject.Find("item1").transform.position;
        Drag(GameObject.Find("item1"), -3, -2);
        // arrw1 shows the target while the spray is held off the screen.
        Assert.Equal(1, Alpha("arrw1"));
        Release();
        Assert.Equal(home, GameObject.Find("item1").transform.position);
        Assert.Equal(0, Alpha("arrw1"));
        // The handle never tilted, so no spray took place.
        Assert.Equal(0, GameObject.Find("handle").transform.eulerAngles.z);
    }
}
