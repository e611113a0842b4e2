/*
 * Checks the animation player through its drawing entry points and the labs screen's widget
 * motion. Draw renders an animation into a chosen timer slot, so a test can read that slot's
 * counter in animControlTAB. Hit renders it and returns a hit kind for a point. The last test
 * reads where the most recent frame drew a label.
 */
using UnityEngine;
using Xunit;

public class AnimationTests
{
    static void Draw(int anim, int slot)
    {
        // The last argument picks the timer slot; the first test reads animControlTAB at that
        // index after each call.
        VSAnimation.instance.NorriliaAnimation(anim, 0, 0, 0, false, false, 255, 0, slot, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
    }

    static int Hit(int anim, int px, int py)
    {
        // The two 100s are where Draw passes 0, 0, and they act as the box origin here: a point at
        // x 99 misses while x 110 hits. The trailing pair is the point to test.
        return VSAnimation.instance.NorriliaAnimation2(anim, 100, 100, 0, false, false, 255, 0, 7, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites, px, py, false);
    }

    [Fact]
    public void EachDrawAdvancesItsTimerBy60AndResetClearsThem()
    {
        new Play(1);
        // Starts from zeroed timers, so the counts below come only from these three draws.
        VSAnimation.instance.resetAllAnimControl();
        Draw(30, 5);
        Draw(30, 5);
        // A different animation in another slot advances only that slot, so slot 5 stays at two
        // draws (120) and slot 516 at one (60).
        Draw(12, 516);
        Assert.Equal(120, VSAnimation.instance.animControlTAB[5]);
        Assert.Equal(60, VSAnimation.instance.animControlTAB[516]);
        VSAnimation.instance.resetAllAnimControl();
        Assert.All(VSAnimation.instance.animControlTAB, timer => Assert.Equal(0, timer));
    }

    [Fact]
    public void HitTestGivesTheHitKindInsideTheBoxAndZeroOutside()
    {
        new Play(1);
        Assert.Equal(1, Hit(24, 110, 110));
        // Animation 328 returns kind 2, not 1; (139, 139) is still inside its box, while x 140 on
        // the next line is already outside.
        Assert.Equal(2, Hit(328, 139, 139));
        Assert.Equal(0, Hit(328, 140, 110));
        Assert.Equal(0, Hit(24, 99, 110));
        // Animations 329 and 56 give 0 even at points where 24 and 328 hit.
        Assert.Equal(0, Hit(329, 110, 110));
        Assert.Equal(0, Hit(56, 100, 100));
    }

    [Fact]
    public void LabsWidgetsSlideInOverThirtyFramesThenStay()
    {
        Play play = new Play(1);
        // Label gives NaN when the text was not drawn, and any comparison with NaN is false, so a
        // missing label fails the assertion below.
        float first = Play.Label("Valvavan's Labs").y;
        play.Run("wait 25");
        float sliding = Play.Label("Valvavan's Labs").y;
        play.Run("wait 10");
        float rested = Play.Label("Valvavan's Labs").y;
        // 25 frames fall inside the thirty-frame slide and 35 fall past it, so a further 30 frames
        // must leave y where it came to rest.
        play.Run("wait 30");
        Assert.True(first < sliding && sliding < rested);
        Assert.Equal(rested, Play.Label("Valvavan's Labs").y);
    }
}
