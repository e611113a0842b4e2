/*
 * Checks text lookup against the JSON files shipped in the Resources folder. It covers how the
 * system language picks the starting language, how the options button cycles through languages,
 * and the lookup calls by key, by index, by count and as JSON data.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class LocalizationTests
{
    [Fact]
    public void FrenchSystemShowsFrenchAndAnyOtherShowsEnglish()
    {
        Assert.Contains("Chapeaux", new Play(1, SystemLanguage.French).Run("wait 1"));
        // Any system language other than French falls back to English, index 0.
        Assert.Contains("Hats", new Play(1, SystemLanguage.German).Run("wait 1"));
        Assert.Equal(0, xGameVar.GameLanguage);
    }

    [Fact]
    public void LanguageButtonStepsToTheNextEnabledLanguageAndWraps()
    {
        Play play = new Play(2);
        // Scene 2 is the options screen, and its widgets need about 40 frames to settle before the
        // tap at (320, 170) lands on the language button.
        Assert.Contains("Langue", play.Run("wait 40", "tap 320 170"));
        Assert.Equal(LANGUAGE.FR, VSLocalization.instance.currentLang);
        Assert.Equal(1, xGameVar.GameLanguage);
        // A second tap wraps back to index 0.
        Assert.Contains("Language", play.Run("tap 320 170"));
        Assert.Equal(0, xGameVar.GameLanguage);
    }

    [Fact]
    public void TextsAreReadFromTheShippedFiles()
    {
        new Play(1);
        VSLocalization texts = VSLocalization.instance;
        Assert.Equal("Sound", texts.TXTL("OPTIONS", "SOUND"));
        Assert.Equal("Français", texts.ATXTL("LANGUAGE", 1));
        Assert.Equal(19, texts.ATXTLCNT("GLABHEADARRAY"));
        JsonData missions = texts.ATXTL2("MISSIONS", "ARRAYMISSIONS");
        Assert.Equal("Run 300 m", (string)missions[0][0]["TITLE"]);
        // Editing the returned data must not change what a later ATXTL2 call returns.
        missions[0][0]["TITLE"] = "changed";
        Assert.Equal("Run 300 m", (string)texts.ATXTL2("MISSIONS", "ARRAYMISSIONS")[0][0]["TITLE"]);
        string config = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "langConfig.json"));
        Assert.Equal("1", texts.GetVal(config, "UseFrench"));
        // GetVal takes the raw JSON text; a flag such as UseFrench comes back as the string "1",
        // while the Languages key gives null.
        Assert.Null(texts.GetVal(config, "Languages"));
    }
}
