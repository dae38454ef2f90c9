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
