/*
 * Drives real runs to check distance, coins, hits, pause and bonuses. Runner.Running starts each
 * run and clears both object rows. Runner.Put then places a single coin, obstacle or bonus in slot
 * 0 where the runner will meet it on the next frame. Each test reads the xGameVar counters,
 * GamePlay's state and the text lines of the report.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// A run started the way a player starts it: a new game on scene 13, the intro skipped with its
/// button, the runner run in; then both rows emptied so that only what a test places is met.
/// </summary>
static class Runner
{
    public static Play Running()
    {
        Play play = new Play(13);
        // (400, 295) is the skip button, and 70 frames let the runner reach its running animation,
        // which is 1.
        play.Run("tap 400 295", "wait 70");
        Assert.Equal(1, xGameVar.GameAnimation);
        // Empties both rows of map objects, coins and missiles, so only objects placed with Put
        // are met.
        Array.Clear(xGameVar.CMapType);
        Array.Clear(xGameVar.CMapType2);
        Array.Clear(xGameVar.CoinsActive);
        Array.Clear(xGameVar.CoinsActive2);
        Array.Clear(xGameVar.MissileActive);
        return play;
    }

    /// <summary>
    /// Puts an object in slot 0 of the first row with its box's left edge at screen x, so that
    /// after next frame's scroll the box covers the runner's point (ValvavanPosX + 37, PosY + 25).
    /// </summary>
    public static void Put(int canm, int mapType, float x, float y)
    {
        xGameVar.CANM[0] = canm;
        xGameVar.CMapType[0] = mapType;
        xGameVar.CoinsActive[0] = 1;
        // The row stores x less the scroll, so with CScrollX at 500 and x at 70, CX becomes -430
        // and CX + CScrollX gives back the screen x.
        xGameVar.CX[0] = x - xGameVar.CScrollX;
        xGameVar.CY[0] = y;
    }
}

public class RunTests
{
    [Fact]
    public void DistanceGrowsWithFramesAndShowsInTheHud()
    {
        Play play = Runner.Running();
        float start = xGameVar.LevelCurrentMeter;

        var report = play.Run("wait 100");

        // Speed 3 adds 3 / 20 m a frame.
        Assert.Equal(15, xGameVar.LevelCurrentMeter - start, 0.01);
        // The HUD writes the meter as four digits, e.g. 23.4 m shows as "0023".
        Assert.Contains(((int)xGameVar.LevelCurrentMeter).ToString("0000"), report);
    }

    [Fact]
    public void CoinTouchedIsCountedOnce()
    {
        Play play = Runner.Running();
        // Object 30 with map type 1 is a coin.
        Runner.Put(30, 1, 80, 260);

        play.Run("wait 1");
        Assert.Equal(1, xGameVar.LevelCurrentCoin);
        var report = play.Run("wait 10");

        // Ten more frames leave the count at 1, so the touched coin is not counted again.
        Assert.Equal(1, xGameVar.LevelCurrentCoin);
        Assert.Equal("0001", report[2]);
    }

    [Fact]
    public void HitEndsTheRunAndBanksItsCoins()
    {
        Play play = Runner.Running();
        xGameVar.TotalCoins = 100;
        xGameVar.LevelCurrentCoin = 7;
        Runner.Put(67, 3, 70, 240);

        play.Run("wait 1");
        // Animation 3 is the hit, and 300 frames carry it through to the end screen.
        Assert.Equal(3, xGameVar.GameAnimation);
        var report = play.Run("wait 300");

        Assert.Equal(GameState.END_SCREEN, GamePlay.instance.gameState);
        // 7 coins from the run are added to the 100 already banked.
        Assert.Equal(107, xGameVar.TotalCoins);
        int distance = (int)xGameVar.LevelCurrentMeter;
        Assert.True(distance > 0);
        // Play resets the game, so the best distance is this run's distance.
        Assert.Equal(
            new[] { "Your distance", "" + distance, "Best distance : " + distance, "Coins collected", "7" },
            report.GetRange(2, 5));
        Assert.Contains("107", report);
        Assert.Contains("Replay", report);
        // Escape on the end screen goes to scene 0.
        Assert.Equal("scene 0", play.Run("key escape")[0]);
    }

    [Fact]
    public void PauseFreezesTheRunAndShowsTheMissionsUntilResumed()
    {
        Play play = Runner.Running();
        new[] { 0, 9, 18 }.CopyTo(xGameVar.Mission, 0);

        play.Run("tap 450 20");
        Assert.Equal(GameState.IN_PAUSE, GamePlay.instance.gameState);
        float paused = xGameVar.LevelCurrentMeter;
        var report = play.Run("wait 30");

        // The distance does not change while paused.
        Assert.Equal(paused, xGameVar.LevelCurrentMeter);
        Assert.Contains("Pause", report);
        Assert.Contains("Run 300 m", report);
        Assert.Contains("Run 500 m", report);
        Assert.Contains("Run 1000 m", report);

        // (420, 290) is the resume button.
        play.Run("tap 420 290", "wait 10");
        Assert.Equal(GameState.IN_GAME, GamePlay.instance.gameState);
        Assert.True(xGameVar.LevelCurrentMeter > paused);
    }

    [Fact]
    public void BonusPickupStartsTheBonusAndAHitThenOnlyDropsIt()
    {
        Play play = Runner.Running();
        // Object 76 with map type 1 is the bonus pickup.
        Runner.Put(76, 1, 80, 250);

        var report = play.Run("wait 5");
        Assert.Equal(2, xGameVar.ValvavanBonusActive);
        Assert.Equal(new float[] { 1, 1, 1 }, xGameVar.StartSuperSkate);
        Assert.Equal("music Music/bonus2", report[1]);

        // A touch held while falling plays the jump sounds once.
        AudioSource sounds = (AudioSource)typeof(VSAudio).GetField("_sounds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(VSAudio.instance);
        float groundY = xGameVar.ValvavanPosY;
        xGameVar.ValvavanPosY = 100;
        xGameVar.ValvavanMouvement = 3;
        Input.SetTouch(TouchPhase.Began, new Vector2(200, 170));
        Engine.RunFrame();
        AudioClip jump = sounds.lastOneShot;
        Assert.Equal("Sounds/34", jump.name);
        Input.SetTouch(TouchPhase.Stationary, new Vector2(200, 170));
        Engine.RunFrame();
        Engine.RunFrame();
        Input.ClearTouch();
        // Assert.Same passes only if no other clip object has become the last one-shot during the
        // held frames.
        Assert.Same(jump, sounds.lastOneShot);
        // The runner goes back to the ground so the obstacle below meets it at Put's point.
        xGameVar.ValvavanPosY = groundY;
        xGameVar.ValvavanMouvement = 0;

        Runner.Put(67, 3, 70, 240);
        play.Run("wait 1");
        // With a bonus active, the hit only removes the bonus and the running animation goes on.
        Assert.Equal(0, xGameVar.ValvavanBonusActive);
        Assert.Equal(1, xGameVar.GameAnimation);
        play.Run("wait 150");
        Assert.Equal(GameState.IN_GAME, GamePlay.instance.gameState);
        Assert.Equal(1, xGameVar.GameAnimation);
    }
}
