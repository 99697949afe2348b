/*
 * Plays the Game scene through host commands and checks the results. It covers touch and mouse
 * drags becoming look values, a lap banking distance and raising difficulty, blood splashes
 * fading, and the exit window. Each test starts from Load, which empties PlayerPrefs. Time is
 * counted in frames of 1/60 s, so a frame count is a span of simulated time.
 */
using System.Linq;
using Assets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void ADragOnTheTouchAreaSetsTheLook()
    {
        // GUI.drawn is cleared at the start of each frame and filled by OnGUI, so finding TouchAim
        // in it means the load's frame drew the aim texture.
        Load("Game");
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(Screen.lockCursor);
        Assert.Contains(GUI.drawn, texture => texture.name == "TouchAim");
        InputControl input = Find<InputControl>("InputControl");

        // The asserts count a 48 by 48 drag at x 500 as inside the touch area, and the same drag
        // at x 100 as outside it, leaving lookX at 0.
        Run("touch 500 300 48 48", "frames 1");
        Assert.Equal(4.8f, input.lookX, 3);
        Assert.Equal(-2f, input.lookY, 3);

        Run("touch 100 300 48 48", "frames 1");
        Assert.Equal(0f, input.lookX);

        // The held pointer moves 20 pixels in x and 24 in y between the two frames, and the look
        // is read after the second frame.
        Run("mouse 500 300 held", "frames 1", "mouse 520 324 held", "frames 1");
        Assert.Equal(2f, input.lookX, 3);
        Assert.Equal(-1f, input.lookY, 3);
    }

    [Fact]
    public void ALapBanksTheDistanceAndRaisesTheDifficulty()
    {
        Load("Game");
        Transform player = Object("Player").transform;
        // PlayerLoop skips disabled behaviours, so none of this one's loop methods move the player
        // from the z set next.
        Find<forawar>("Player").enabled = false;
        player.position = new Vector3(5, 1, 40);

        // Within 25 frames, under half a second, the black screen's alpha is already above 1 and
        // the lap is banked. From z 40 the round gets 30, and the player is put back at z 10.
        Run("LapEnd OnTriggerEnter Player", "frames 25");
        Assert.True(Find<Image>("BlackScreen").color.a > 1);
        Assert.Equal(30, PlayerPrefs.GetInt("RoundPoints"));
        Assert.Equal(30, PlayerPrefs.GetInt("BestDistance"));
        Assert.Equal(10f, player.position.z);
        Assert.Equal(-30f, Object("Enemy1").transform.position.z, 3);
        Assert.Equal(new Vector3(4, 1, -30), Object("Enemy2").transform.position);
        Assert.Equal(1.15f, Find<Enemy>("Enemy2").Speed, 3);
        Assert.Equal(1.7f, Find<Enemy>("Enemy3").attackRange, 3);
        // Sixty frames after the lap, one step of difficulty shows: speed 1.15, music pitch 0.96
        // and 40 enemies.
        Run("frames 35");
        Assert.Equal(1f, Find<Text>("SpeedText").color.a);
        Assert.Equal(1.15f, Find<InputControl>("InputControl").speed, 3);
        Assert.Equal(0.96f, Find<AudioSource>("Music").pitch, 3);
        Assert.Equal(40, Find<Spawner>("Spawner").enemyCount);

        // Five seconds of frames let the black screen and the speed text fade out before the next
        // lap.
        Run("frames 300");
        Assert.True(Find<Image>("BlackScreen").color.a <= 0);
        Assert.True(Find<Text>("SpeedText").color.a <= 0);

        // A lap from z 25 adds 15, taking the round and the best distance from 30 to 45.
        player.position = new Vector3(5, 1, 25);
        Run("LapEnd OnTriggerEnter Player", "frames 60");
        Assert.Equal(45, PlayerPrefs.GetInt("RoundPoints"));
        Assert.Equal(45, PlayerPrefs.GetInt("BestDistance"));
    }

    [Fact]
    public void DifficultyRisesOnlyForThePlayerAndWithinItsBounds()
    {
        Load("Game");
        InputControl input = Find<InputControl>("InputControl");
        input.speed = 1.9f;
        Find<Spawner>("Spawner").enemyCount = 100;
        Find<AudioSource>("Music").pitch = 1;

        // A lap ended by an enemy changes nothing: the screen stays clear and the speed stays 1.9.
        Run("LapEnd OnTriggerEnter Enemy1", "frames 60");
        Assert.Equal(0f, Find<Image>("BlackScreen").color.a);
        Assert.Equal(1.9f, input.speed);

        // Speed goes from 1.9 up 0.15 to 2.05, while 100 enemies and a pitch of 1 stay as set, so
        // those sit at their bounds.
        Run("LapEnd OnTriggerEnter Player", "frames 60");
        Assert.Equal(2.05f, input.speed, 3);
        Assert.Equal(100, Find<Spawner>("Spawner").enemyCount);
        Assert.Equal(1f, Find<AudioSource>("Music").pitch);

        // A further lap leaves the speed at 2.05, while Enemy1's speed reaches 1.3 after the two
        // player laps.
        Run("frames 300", "LapEnd OnTriggerEnter Player", "frames 60");
        Assert.Equal(2.05f, input.speed, 3);
        Assert.Equal(1.3f, Find<Enemy>("Enemy1").Speed, 3);
    }

    [Fact]
    public void BloodShowsARandomSplashThatFadesAfterTwoSeconds()
    {
        Load("Game");
        // Sprite, x position and an even scale are picked at random, so the asserts accept each
        // allowed value.
        Run("ScreenBlood CreateRandomBlood");
        Image blood = Find<Image>("Blood1");
        Assert.Equal(1f, blood.color.a);
        Assert.Contains(blood.sprite.name, new[] { "blood1", "blood2" });
        Assert.Contains(blood.transform.position.x, new[] { 200f, 400f, 600f });
        Assert.InRange(blood.transform.localScale.x, 0.7f, 1.3f);
        Assert.Equal(blood.transform.localScale.x, blood.transform.localScale.y);
        Assert.Equal("splat1", Find<AudioSource>("ScreenBlood").played[0].name);

        // 110 frames is about 1.83 s, so the splash is still opaque; 20 more frames reach about
        // 2.17 s, and it has begun to fade.
        Run("frames 110");
        Assert.Equal(1f, blood.color.a);
        Run("frames 20");
        Assert.InRange(blood.color.a, 0.5f, 0.99f);
    }

    [Fact]
    public void TheBloodPoolWrapsAround()
    {
        Load("Game");
        // Four splashes share three images, so the fourth reuses one of them and all three end
        // opaque, with the clips played in the order asserted.
        Run("ScreenBlood CreateRandomBlood", "ScreenBlood CreateRandomBlood", "ScreenBlood CreateRandomBlood", "ScreenBlood CreateRandomBlood");
        Assert.Equal(new[] { "splat1", "splat2", "splat1", "splat1" }, Find<AudioSource>("ScreenBlood").played.Select(clip => clip.name));
        Assert.All(new[] { "Blood1", "Blood2", "Blood3" }, name => Assert.Equal(1f, Find<Image>(name).color.a));
    }

    [Fact]
    public void TheExitWindowShowsHidesAndLeavesForTheMenu()
    {
        Load("Game");
        // The window is shown and hidden through its active flag. Finding an active Play object
        // afterwards checks that the menu's objects are in the scene.
        Run("ExitMenu ShowExitWindow");
        Assert.True(Object("ExitWindow").activeSelf);
        Run("ExitMenu ResumeGame");
        Assert.False(Object("ExitWindow").activeSelf);
        Run("ExitMenu LoadMenu");
        Assert.Equal("Menu", Application.requestedLevel);
        Assert.NotNull(GameObject.Find("Play"));
    }
}
