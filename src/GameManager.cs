using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// One flag a LANGUAGE: 1 enabled. Every language starts on, since VSLocalization reads the
    /// flags before it loads langConfig.json, which then overwrites them.
    /// </summary>
    public static int[] langConfig = new int[] { 1, 1, 1, 1, 1, 1, 1, 1 };

    /// <summary>
    /// Puts the progress back to a new game; sound, music and language stay as they are.
    /// </summary>
    public static void ResetGame()
    {
        xGameVar.TotalCoins = 0;
        xGameVar.LasagneCount = 0;
        System.Array.Clear(xGameVar.cHead, 1, xGameVar.cHead.Length - 1);
        System.Array.Clear(xGameVar.cBody, 1, xGameVar.cBody.Length - 1);
        System.Array.Clear(xGameVar.cSpecialFx, 1, xGameVar.cSpecialFx.Length - 1);
        System.Array.Clear(xGameVar.cTheme, 1, xGameVar.cTheme.Length - 1);
        xGameVar.GameLabsCurrentHead = 0;
        xGameVar.GameLabsCurrentBody = 0;
        xGameVar.GameLabsCurrentFx = 0;
        xGameVar.GameLabsCurrentTheme = 0;
        xGameVar.Stats_BestDistance = 0;
        xGameVar.GAMEHOWTOPLAY = 0;
        xGameVar.skipIntro = 0;
        xGameVar.BONUS1_CURRENT = 0;
        xGameVar.BONUS2_CURRENT = 0;
        xGameVar.BONUS3_CURRENT = 0;
        xGameVar.BONUS4_CURRENT = 0;
        xGameVar.CurrentMission = 0;
        GamePlay.instance.initMissions();
    }
}
