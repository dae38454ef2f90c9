/*
 * Tests for the final screen and the back key. Level sets up game state with flags and counts set,
 * then builds the final object with three buttons and a stars effect. The theory plays the timed
 * intro, then taps rate and one of home or replay. It checks the level asked for and that the
 * state was cleared. The fact checks that Escape alone loads the named scene.
 */
using UnityEngine;
using Xunit;
using static Play;

// Level 7, final (s7_Final), and the back key (BackButtonScript)
public class FinalTests
{
    void Level()
    {
        // Selection 2 and portrait orientation are set so the test can see them reset and turned
        // to landscape.
        NewScene(2);
        Screen.orientation = ScreenOrientation.Portrait;
        GameManager.Instance.towel = GameManager.Instance.smokeCheck = true;
        GameManager.Instance.toolCount = 3;
        GameObject level = Obj("s7_Final");
        level.AddComponent<s7_Final>();
        // All three buttons start off screen at (0, -5), and each sends its own name as the
        // message.
        foreach (string name in new[] { "home", "replay", "rate" }) Button(name, 0, -5, level, name);
        Effects("stars");
    }

    [Theory]
    [InlineData("home", 0)]
    [InlineData("replay", 1)]
    public void ButtonsSlideInThenStarsAndAdRateAsksRatingAndBothResetTheGame(string button, int next)
    {
        Level();
        GameObject stars = GameObject.Find("stars");
        // At 1.1 s home and replay are placed but nothing is printed and no stars play; 0.2 s
        // later the ad line, rate's position, stars and their sound all appear.
        Assert.DoesNotContain("Chartboost", Printed(() => Run(1.1f)));
        Near(-2.28f, At("home").x); Near(-1.51f, At("home").y);
        Near(-3.7f, At("replay").x); Near(-1.86f, At("replay").y);
        Assert.False(stars.GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("Chartboost", Printed(() => Run(0.2f)));
        Near(-0.94f, At("rate").x); Near(-1.86f, At("rate").y);
        Assert.True(stars.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(stars.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

        // Rate only prints a prompt, so asked stays at -1.
        Assert.Contains("rate us", Printed(() => Tap(GameObject.Find("rate"))));
        Assert.Equal(-1, asked);
        Tap(GameObject.Find(button));
        Assert.Equal(next, asked);
        GameManager game = GameManager.Instance;
        Assert.False(game.towel || game.smokeCheck);
        // These start at 3 and 2, so a sum of 0 shows the game state was reset.
        Assert.Equal(0, game.toolCount + game.selectionCheck);
        Assert.Null(GameObject.Find("s7_Final"));
    }

    [Fact]
    public void EscapeAsksForTheBackSceneByNameOtherKeysDoNothing()
    {
        NewScene();
        Obj("back").AddComponent<BackButtonScript>().goToSceneName = "s0_Menu";
        Run(0.1f);
        // Space followed by 0.1 s must leave the scene and its object untouched.
        Host.KeyDown(KeyCode.Space);
        Run(0.1f);
        Assert.NotEqual("s0_Menu", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("back"));
        Host.KeyDown(KeyCode.Escape);
        // One frame after Escape is enough for the named scene to load and the old objects to go.
        Host.Frame(1 / 60f);
        Assert.Equal("s0_Menu", Application.loadedLevelName);
        Assert.Null(GameObject.Find("back"));
    }
}
