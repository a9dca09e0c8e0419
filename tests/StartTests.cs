/*
 * Boots the game and checks startup, language and settings. After Game.Start every bundle and the
 * main UI objects exist, and the sign-in notice shows in English while the saved language is
 * "None". The language buttons re-text open labels and save the choice, which comes back after a
 * restart with the data kept. Language calls for missing topics return a fallback string naming
 * the page and id. The sound and music buttons change saved data and printed output, and hidden or
 * disabled buttons ignore clicks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsBundlesBuildsUiAndShowsSignInInSavedLanguage()
    {
        Game.Start();

        Assert.All(new[] { Bundle.UI, Bundle.Atlas, Bundle.Effect, Bundle.Audio, Bundle.Scene, Bundle.Config, Bundle.Discard }, Assert.NotNull);
        Assert.True(Logo.Complete && ManaUI.Complete && ManaUI.Instance != null);
        // No object named "Main Camera" exists after startup.
        Assert.False(GameObject.Find("Main Camera") != null);
        Assert.NotNull(SceneMask.Material);
        Assert.NotNull(Bubble.Box);
        Assert.True(Game.Shows("Ba_Lab: Welcome back! A new day brings a new gift."));
        Assert.True(Game.Shows("Fg_Lab: Not connected to the server."));
        Assert.False(Game.Active("C_Group0"));
        // The stored language stays "None", but the current language falls back to English.
        Assert.Equal("None", Game.Data("Language"));
        Assert.Equal(Lan.English, ManaLan.CurrentLan);
    }

    [Fact]
    public void LanguageButtonsSwitchEveryAddedTextAndTheChoiceComesBack()
    {
        Game.Main();
        Game.Click("C_Setting", "L_SimChi");

        Assert.True(Game.Shows("L_Tit: 设置"));
        Assert.True(Game.Shows("L_ConfirmLab: 确定"));
        // The active language's button is disabled and coloured Shortcut.Orange, and the other
        // language buttons are LightGray.
        Assert.False(ManaReso.Get<Button>("L_SimChi").interactable);
        Assert.Equal(Shortcut.Orange, ManaReso.Get<Button>("L_SimChi").image.color);
        Assert.Equal(Shortcut.LightGray, ManaReso.Get<Button>("L_English").image.color);
        Assert.Equal("ChineseSimplified", Game.Data("Language"));

        Game.Start(keepData: true);
        // After the restart, Ba_Confirm has to close the notice before C_Setting can be clicked.
        Game.Click("Ba_Confirm", "C_Setting");
        Assert.True(Game.Shows("L_Tit: 设置"));
        Assert.False(ManaReso.Get<Button>("L_SimChi").interactable);
        Game.Click("L_TraChi");
        // Choosing Traditional Chinese re-texts the Simplified button's label and enables that
        // button again.
        Assert.True(Game.Shows("L_SimChiLab: 簡體中文"));
        Assert.True(ManaReso.Get<Button>("L_SimChi").interactable);
        Game.Click("L_English");
        Assert.True(Game.Shows("L_Tit: Settings"));
        // Language.Initialize throws ArgumentException here, once the game has already initialized
        // the language.
        Assert.Throws<System.ArgumentException>(() => Language.Initialize());
    }

    [Fact]
    public void LanguagePublicCallsAnswerAsDocumented()
    {
        Game.Start();

        // GetStr with one argument looks in page Public, and a missing topic returns this text
        // instead of throwing.
        Assert.Equal("Topic missing page[Public] id[Cancel]", Language.GetStr("Cancel"));
        Assert.Equal("https://example.com/garden/android", Language.GetShareUrl());
        // GetFont returns the same font object each time, while GetSystemFont returns a new one
        // per call.
        Assert.Same(Language.GetFont(), Language.GetFont());
        Assert.NotSame(Language.GetSystemFont(), Language.GetSystemFont());
        Assert.Equal("English", Language.GetSpecifiedLang());
        Assert.Equal("XML/lan/English", Language.GetLanguagePath());
        Assert.True(Language.IsLanguageInit());
        // LoadFromResource sets initialized, yet the UI topic L_Tit is still reported missing
        // afterwards.
        Language.LoadFromResource();
        Assert.True(Language.initialized);
        Assert.Equal("Topic missing page[UI] id[L_Tit]", Language.GetStr("UI", "L_Tit"));
    }

    [Fact]
    public void SettingsSwitchSoundAndMusicAndClose()
    {
        Game.Main();
        Game.Click("C_Setting");
        Assert.True(Game.Active("L_Setting"));
        Assert.False(Game.Active("C_Main"));
        // The share button is disabled when not on a mobile platform, and Engine.Click reports
        // false for it.
        Assert.False(ManaReso.Get<Button>("L_ShareBtn").interactable);
        Assert.False(Engine.Click("L_ShareBtn"));

        // The first click turns sound off before the click sound would play, so nothing is
        // printed. The second click turns it back on and plays BtnClip.
        Assert.Equal("", Game.Output(() => Game.Click("L_AudioBtn")));
        Assert.Equal("False", Game.Data("Audio"));
        Assert.Equal("sound: BtnClip\n", Game.Output(() => Game.Click("L_AudioBtn")));
        Assert.Contains("music: MusicTheme off", Game.Output(() => Game.Click("L_MusicBtn")));
        Assert.Equal("False", Game.Data("Music"));
        Assert.Contains("music: MusicTheme on", Game.Output(() => Game.Click("L_MusicBtn")));
        Game.Click("L_Confirm");
        Assert.False(Game.Active("L_Setting"));
        Assert.True(Game.Shows("C_MiniGameLab: Mini Game"));

        // With isMobilePlatform set, Share prints the share address for the current language.
        Application.isMobilePlatform = true;
        Assert.Equal("share: https://example.com/garden/android\n", Game.Output(ManaIAP.Share));
    }

    [Fact]
    public void HiddenOrDisabledButtonDoesNothing()
    {
        Game.Start();

        // Clicking a hidden button prints why and returns false.
        Assert.Equal("L_Confirm is hidden\n", Game.Output(() => Assert.False(Engine.Click("L_Confirm"))));
        ManaReso.Get<Button>("Ba_Confirm").interactable = false;
        Assert.False(Engine.Click("Ba_Confirm"));
        // Even after a second of simulated time, the disabled confirm has left the notice open and
        // the sign-in panel hidden.
        Engine.Run(1);
        Assert.True(Game.Active("Ba_Notice"));
        Assert.False(Game.Active("Bb_SignIn"));
    }
}
