/*
 * Runs each level controller through two levels and checks how a level starts and how its clock
 * runs. The count-up level shows game3, which its third argument picks. After 1.3 seconds it shows
 * gamePlayMenu, sets Variables.startGame and starts counting up. The time-attack level shows
 * gameTA and counts down from 00:30.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelStartTests
{
    // Each controller with its two levels: the first plays game1..6 counting up, the second gameTA
    // counting down from 00:30.
    [Theory]
    [InlineData("One", 0, -1)]
    [InlineData("Two", 1, 2)]
    [InlineData("Three", 3, 4)]
    [InlineData("Four", 5, 6)]
    [InlineData("Five", 7, 8)]
    [InlineData("Six", 0, 1)]
    [InlineData("Seven", 2, 3)]
    [InlineData("Eight", 4, 5)]
    [InlineData("Nine", 6, 7)]
    [InlineData("Ten", 8, 9)]
    public void LevelStartsWithTheChosenGameAndItsClock(string controller, int countUpLevel, int timeAttackLevel)
    {
        // Controllers at index 5 or later belong to the second world, whose level is saved under
        // world2Level instead of level.
        bool world1 = System.Array.IndexOf(LevelScene.Controllers, controller) >= 5;

        var scene = new LevelScene(controller, countUpLevel, 3, 0);
        Assert.Equal(countUpLevel, PlayerPrefs.GetInt(world1 ? "world2Level" : "level"));
        Assert.True(scene.controller.games.game3.activeSelf);
        Assert.False(scene.controller.games.game1.activeSelf);
        Assert.Equal("", scene.Menu());
        Assert.True(scene.Sounds.backgroundMusic.isPlaying);
        scene.Wait(1.3f);
        Assert.Equal("gamePlayMenu", scene.Menu());
        Assert.True(Variables.startGame);
        // The clock starts with the play menu, so 62 more seconds read 01:02 although 63.3 seconds
        // have passed since the scene was built.
        scene.Wait(62f);
        Assert.Equal("01:02", (string)scene.controller.timeText.text);

        // Controller One has no time-attack level, so its test ends here.
        if (timeAttackLevel < 0)
            return;
        scene = new LevelScene(controller, timeAttackLevel, 1, 0);
        Assert.True(scene.controller.games.gameTA.activeSelf);
        scene.Wait(1.3f);
        Assert.Equal("00:30", (string)scene.controller.timeText.text);
        scene.Wait(25f);
        Assert.Equal("00:05", (string)scene.controller.timeText.text);
        Assert.False(scene.Sounds.clock.isPlaying);
        scene.Wait(1f);
        Assert.True(scene.Sounds.clock.isPlaying);
        // The clock sound starts only after the countdown passes 00:05. This wait runs a second
        // past 00:30 and the display holds at 00:00 while clockEnd plays.
        scene.Wait(5f);
        Assert.Equal("00:00", (string)scene.controller.timeText.text);
        Assert.True(scene.Sounds.clockEnd.isPlaying);
    }
}
