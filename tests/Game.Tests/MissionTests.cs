/*
 * Checks mission progress during a run started by Runner.Running. Each test writes mission ids
 * into xGameVar.Mission and seeds the counters in startMeter or the level distance. It then runs
 * frames and reads Mission_Ok, the pop-up lines in the report and the end of the run. Ids 0, 9 and
 * 18 are the 300 m, 500 m and 1000 m distance goals.
 */
using Xunit;

public class MissionTests
{
    [Fact]
    public void DistanceMissionCompletesAtItsTargetWithOnePopUp()
    {
        Play play = Runner.Running();
        new[] { 0, 9, 18 }.CopyTo(xGameVar.Mission, 0);
        // At 3 / 20 m a frame, 299.5 stays below 300 after one frame and passes it within the next
        // five.
        xGameVar.startMeter[0] = 299.5f;

        var report = play.Run("wait 1");
        Assert.Equal(0, xGameVar.Mission_Ok[0]);
        Assert.DoesNotContain("COMPLETED!", report);

        report = play.Run("wait 5");
        Assert.Equal(new[] { 1, 0, 0 }, xGameVar.Mission_Ok);
        // The completion pop-up is the last three lines of the report.
        Assert.Equal(new[] { "MISSIONS 1", "RUN 300 M", "COMPLETED!" }, report.GetRange(report.Count - 3, 3));

        // Up while its timer runs to 18000 ticks (60 a draw, drawn in both OnGUI passes), then gone
        // for good: a pop-up queued again would restart the timer or come back.
        int frames = 0;
        while (frames < 400 && play.Run("wait 1").Contains("COMPLETED!"))
        {
            frames++;
        }
        // 18000 / 60 gives 300 draws, which at two draws a frame is 150 frames; the range allows
        // for some slack either way.
        Assert.InRange(frames, 140, 310);
        Assert.DoesNotContain("COMPLETED!", play.Run("wait 60"));
    }

    [Fact]
    public void NewRunRestartsPerRunGoalsAndKeepsAddingUpOnes()
    {
        Play play = Runner.Running();
        new[] { 0, 21, 7 }.CopyTo(xGameVar.Mission, 0);
        play.Run("wait 60");
        float run = xGameVar.startMeter[0];
        Assert.True(run > 5);
        // Ids 21 and 7 keep counters that both rise by the same distance during one run.
        Assert.Equal(run, xGameVar.startMeter[1]);

        // Setting the scene alone, with no frame run, restarts the per-run counter in slot 0 and
        // leaves the running total in slot 1.
        ScenesManager.instance.currentScene = 13;

        Assert.Equal(0, xGameVar.startMeter[0]);
        Assert.Equal(run, xGameVar.startMeter[1]);
    }

    [Theory]
    [InlineData(250, 1)]
    [InlineData(150, 0)]
    [InlineData(450, 0)]
    public void EndBetweenMissionIsDoneOnlyByARunEndingInItsRange(float meter, int done)
    {
        Play play = Runner.Running();
        new[] { 0, 9, 17 }.CopyTo(xGameVar.Mission, 0);
        xGameVar.LevelCurrentMeter = meter;
        // Object 67 with map type 3 is an obstacle placed on the runner, so the run ends with
        // LevelCurrentMeter near the value set above.
        Runner.Put(67, 3, 70, 240);

        play.Run("wait 1");
        Assert.Equal(0, xGameVar.Mission_Ok[2]);
        play.Run("wait 300");

        // Mission 17 is judged when the run ends: 250 m lies in its range, while 150 m and 450 m
        // do not.
        Assert.Equal(GameState.END_SCREEN, GamePlay.instance.gameState);
        Assert.Equal(done, xGameVar.Mission_Ok[2]);
    }

    [Fact]
    public void ThreeDoneMoveOnToTheNextLevel()
    {
        Play play = Runner.Running();
        int[] done = { 0, 9, 18 };
        done.CopyTo(xGameVar.Mission, 0);
        // Each counter sits 0.1 m short of its goal, less than one frame's 0.15 m, so the second
        // frame's check sees all three goals met.
        new[] { 299.9f, 499.9f, 999.9f }.CopyTo(xGameVar.startMeter, 0);

        // Update checks the missions before the frame adds its distance.
        play.Run("wait 2");
        Assert.Equal(1, xGameVar.CurrentMission);
        Assert.Equal(new[] { 0, 0, 0 }, xGameVar.Mission_Ok);
        Assert.NotEqual(done, xGameVar.Mission);
        // The new missions are three different ids from 0 to 8, unlike the finished set.
        Assert.All(xGameVar.Mission, m => Assert.InRange(m, 0, 8));
        Assert.Equal(3, new System.Collections.Generic.HashSet<int>(xGameVar.Mission).Count);

        // (450, 20) is the pause button, and the pause screen names the new level.
        Assert.Contains("Level 2", play.Run("tap 450 20", "wait 1"));
    }
}
