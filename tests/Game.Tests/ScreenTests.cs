/*
 * Drives the menu screens with taps at fixed screen points and checks the xGameVar state and
 * report lines they produce. Scene 1 is the labs screen, scenes 5 to 8 are its shops, 2 is
 * options, 13 is a run and 0 is the screen these go back to. Most screens need 40 frames before
 * their widgets take taps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void LabsOpensEachShopAndItsBackButtonReturns()
    {
        xGameVar.TotalCoins = 0;
        Play play = new Play(1);
        // Coins and the lasagne count set after the scene is built appear in the labs header.
        xGameVar.TotalCoins = 120;
        xGameVar.LasagneCount = 7;
        List<string> labs = play.Run("wait 40");
        Assert.Equal("music Music/labs", labs[1]);
        Assert.Contains("120", labs);
        Assert.Contains("7", labs);
        int[] ys = { 60, 115, 170, 225 };
        for (int shop = 0; shop < 4; shop++)
        {
            // The shop buttons sit at x 80, 55 px apart, and open scenes 5 to 8; (400, 295)
            // returns to scene 1.
            Assert.Equal("scene " + (5 + shop), play.Run("tap 80 " + ys[shop])[0]);
            Assert.Contains("Classic", play.Run("wait 40"));
            Assert.Equal("scene 1", play.Run("tap 400 295")[0]);
        }
    }

    [Fact]
    public void BuyingWithOkTakesThePriceOwnsAndWearsTheCard()
    {
        Play play = new Play(5);
        xGameVar.TotalCoins = 1000;
        List<string> alert = play.Run("wait 40", "tap 200 150");
        Assert.Contains("Top Hat", alert);
        Assert.Contains("Do you want to buy it?", alert);
        // The alert's box background is kept from frame to frame rather than made anew for each
        // draw.
        Texture2D quad = GUI.skin.box.normal.background;
        play.Run("wait 1");
        Assert.Same(quad, GUI.skin.box.normal.background);
        // In this purchase alert, OK is at (180, 220) and Cancel at (300, 220).
        play.Run("tap 180 220");
        Assert.Equal(1, xGameVar.cHead[2]);
        // The Top Hat costs 100 coins: 1000 becomes 900.
        Assert.Equal(900, xGameVar.TotalCoins);
        Assert.Equal(2, xGameVar.GameLabsCurrentHead);
        Assert.False(VSGui.instance.inAlertView);
    }

    [Fact]
    public void BuyingWithCancelOrTooFewCoinsChangesNothing()
    {
        Play play = new Play(5);
        xGameVar.TotalCoins = 1000;
        play.Run("wait 40", "tap 200 150", "tap 300 220");
        Assert.Equal(0, xGameVar.cHead[2]);
        Assert.Equal(1000, xGameVar.TotalCoins);

        xGameVar.TotalCoins = 50;
        // 50 coins are below the 100 price, so a notice shows in place of the question; (240, 220)
        // dismisses it.
        Assert.Contains("Not enough coins!", play.Run("tap 200 150"));
        List<string> after = play.Run("tap 240 220");
        Assert.DoesNotContain("Not enough coins!", after);
        Assert.Equal(0, xGameVar.cHead[2]);
        Assert.Equal(50, xGameVar.TotalCoins);
        Assert.Equal(0, xGameVar.GameLabsCurrentHead);
    }

    [Fact]
    public void TappingAnOwnedCardWearsItForFree()
    {
        Play play = new Play(6);
        xGameVar.cBody[2] = 1;
        play.Run("wait 40", "tap 330 150");
        Assert.Equal(2, xGameVar.GameLabsCurrentBody);
        // The reset game starts with 0 coins, and wearing a card that is already owned takes
        // nothing from them.
        Assert.Equal(0, xGameVar.TotalCoins);
        Assert.False(VSGui.instance.inAlertView);
    }

    [Fact]
    public void DraggingScrollsTheCardsAndTheySpringBackAtTheEnd()
    {
        Play play = new Play(8);
        play.Run("wait 40");
        float start = Play.Label("Desert").x;
        play.Run("drag 300 150 200");
        // The first drag moves the cards left by more than 100 px.
        Assert.True(Play.Label("Desert").x < start - 100);
        // The second drag pulls back past the first card, and within 120 frames the cards spring
        // back to their starting x.
        play.Run("drag 100 150 400", "wait 120");
        Assert.Equal(start, Play.Label("Desert").x, 1);
    }

    [Fact]
    public void OptionsSoundAndMusicSwitchOffAndBackOn()
    {
        Play play = new Play(2);
        AudioSource music = play.managers.GetComponent<AudioSource>();
        List<string> options = play.Run("wait 40");
        Assert.Equal("music Music/credits", options[1]);
        Assert.Equal(1f, music.volume);
        // (300, 90) switches sound and (300, 125) switches music; with music at 0, the scene's
        // AudioSource volume drops to 0.
        play.Run("tap 300 90", "tap 300 125");
        Assert.Equal(0, xGameVar.Son);
        Assert.Equal(0, xGameVar.Music);
        Assert.Equal(0f, music.volume);
        Assert.Equal(2, play.Run("wait 1").FindAll(text => text == "Off").Count);
        play.Run("tap 300 125");
        Assert.Equal(100, xGameVar.Music);
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void OptionsResetAsksCancelFirstAndOkResetsTheGame()
    {
        Play play = new Play(2);
        xGameVar.TotalCoins = 500;
        xGameVar.cTheme[3] = 1;
        xGameVar.GameLabsCurrentTheme = 3;
        List<string> alert = play.Run("wait 40", "tap 230 245");
        Assert.True(alert.IndexOf("Cancel") < alert.IndexOf("OK"));
        // In the reset alert the buttons are the other way round: (180, 220) cancels and the coins
        // stay.
        play.Run("tap 180 220");
        Assert.Equal(500, xGameVar.TotalCoins);
        play.Run("tap 230 245", "tap 300 220");
        Assert.Equal(0, xGameVar.TotalCoins);
        Assert.Equal(0, xGameVar.cTheme[3]);
        Assert.Equal(0, xGameVar.GameLabsCurrentTheme);
        // (420, 280) is the back button to scene 0.
        Assert.Equal("scene 0", play.Run("tap 420 280")[0]);
    }

    [Fact]
    public void FullScreenSwitchShowsOnlyOnOptionsAndFlipsTheScreen()
    {
        Play play = new Play(2);
        Assert.Contains("Full screen Off", play.Run("wait 40"));
        // (60, 290) turns full screen on, and its label is absent once the screen is left.
        Assert.Contains("Full screen On", play.Run("tap 60 290"));
        Assert.True(Screen.fullScreen);
        Assert.DoesNotContain("Full screen On", play.Run("tap 420 280", "wait 1"));
    }

    [Fact]
    public void ReplayOnTheEndScreenStartsTheSameSceneAgain()
    {
        Play play = new Play(13);
        play.Run("tap 400 295");
        // Nothing is cleared here, so the run plays until something ends it; 3000 frames is the
        // cap.
        for (int i = 0; i < 3000 && GamePlay.instance.gameState != GameState.END_SCREEN; i++)
        {
            Engine.RunFrame();
        }
        Assert.Equal(GameState.END_SCREEN, GamePlay.instance.gameState);
        Assert.Equal("music Music/endgame", play.Run("wait 1")[1]);
        // (395, 265) is Replay; it reloads scene 13 straight into play with the distance at 0.
        List<string> replay = play.Run("tap 395 265");
        Assert.Equal("scene 13", replay[0]);
        Assert.Equal(GameState.IN_GAME, GamePlay.instance.gameState);
        Assert.Equal(0f, xGameVar.LevelCurrentMeter);
    }
}
