/*
 * Tests for the main menu and the device selection screen. The menu test waits 2 s for the music
 * to start and the title and buttons to slide in from the sides, then checks that play asks for
 * level 1. The selection test checks the tablet against the saved LEVEL_1_LOCKED key.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void OpeningSendsTitleAndButtonsHomeAndPlayAsksForLevel1()
    {
        NewScene();
        GameObject bg = Obj("BgSound");
        bg.AddComponent<AudioSource>();
        GameObject menu = Obj("MainMenu");
        menu.AddComponent<MainMenu>();
        Obj("title", -6, 0.9f);
        GameObject play = Button("play", 8, -1.43f, menu, "play");
        Button("rate", 8, -2.4f, menu, "rate");

        // Two seconds covers every slide-in; positions are checked to within 0.01.
        Run(2);
        Assert.True(bg.GetComponent<AudioSource>().isPlaying);
        Near(2.8f, At("title").x); Near(0.9f, At("title").y);
        Near(2.8f, At("play").x); Near(-1.43f, At("play").y);
        Near(3.67f, At("rate").x); Near(-2.4f, At("rate").y);
        Assert.NotNull(GameObject.Find("title").GetComponent<ButtonEffect>());

        Tap(play);
        Assert.Equal(1, asked);
    }
}

public class SelectionTests
{
    [Fact]
    public void LaptopIsChosenAndTabletOpensOnlyOnceTheLaptopIsDone()
    {
        NewScene();
        // PlayerPrefs outlives a scene, so it is cleared first; a saved key from another test
        // could otherwise open the tablet.
        PlayerPrefs.DeleteAll();
        GameObject selection = Obj("s6_Selection");
        selection.AddComponent<s6_Selection>();
        GameObject laptop = Button("laptop", -2, 0, selection, "laptop");
        GameObject tablet = Button("tablet", 2, 0, selection, "tablet");
        Run(0.1f);

        // With no key saved, tapping the tablet asks for nothing.
        Tap(tablet);
        Assert.Equal(-1, asked);
        Tap(laptop);
        Assert.Equal(2, asked);
        Assert.Equal(1, GameManager.Instance.selectionCheck);

        // The second scene keeps the key saved here. The tablet then asks for the same level 2 as
        // the laptop and differs only in setting selectionCheck to 2.
        NewScene();
        PlayerPrefs.SetInt("LEVEL_1_LOCKED", 1);
        selection = Obj("s6_Selection");
        selection.AddComponent<s6_Selection>();
        tablet = Button("tablet", 2, 0, selection, "tablet");
        Tap(tablet);
        Assert.Equal(2, asked);
        Assert.Equal(2, GameManager.Instance.selectionCheck);
    }
}
