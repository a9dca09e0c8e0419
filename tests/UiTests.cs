/*
 * Exercises UI pieces inside a running game. The achievements panel opens and closes with its
 * backdrop. The debug panel's actions reach the test servers. Bubble dialogs show or hide their
 * optional parts and run callbacks. Tutorial aids cover a HUD button that tracks a world point,
 * the SceneMask cutout and fade, and pooled floating HudText. Other tests cover Bundle loading in
 * normal and debug modes, stream paths per platform, Shortcut colours and Auxiliary delayed calls.
 * Engine.Run advances simulated time, so checks on movement and fades depend on the durations
 * passed to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    [Fact]
    public void AchievementsSlideInWithBackdropAndOut()
    {
        Game.Main();
        Game.Click("C_Achieve");
        // Opening achievements shows both the M_Achieve0 backdrop and the panel and hides C_Main;
        // closing reverses all three.
        Assert.True(Game.Active("M_Achieve0") && Game.Active("M_Achieve"));
        Assert.True(Game.Shows("M_Tit: Achievements"));
        Assert.False(Game.Active("C_Main"));
        Game.Click("M_Close");
        Assert.False(Game.Active("M_Achieve0") || Game.Active("M_Achieve"));
        Assert.True(Game.Active("C_Main"));
    }

    [Fact]
    public void DebugPanelShowsHidesFreesSendsUnlocksAndResets()
    {
        Game.WithServers(() =>
        {
            Game.Main();
            Game.Click("E_ShowBtn");
            Assert.True(Game.Active("E_Group"));
            Assert.True(Game.Shows("E_ShowLab: 隐藏"));
            // Free sets PayExempt, Unlock raises Slot to 4, and Send uploads the player data, so
            // the server copy already holds the new slot count.
            Game.Click("E_CentralBtn", "Ea_Free", "Ea_Unlock", "Ea_Send");
            Assert.True(ManaTutorial.PayExempt);
            Assert.Equal("4", Game.Data("Slot"));
            Assert.Contains("<Slot>4</Slot>", Servers.Players[ManaServer.ID]);
            Game.Click("Ea_Close");
            Assert.False(Game.Active("Ea_Central"));

            bool quit = false;
            // Ea_Reset ends by quitting the application, so the test subscribes to
            // Application.quitting to see it. Coins return to 1000 both in memory and in
            // PlayerConfig.xml in save folder "a".
            Application.quitting += () => { quit = true; };
            Game.Click("E_CentralBtn", "Ea_Reset");
            Assert.True(quit);
            Assert.Equal("1000", Game.Data("Coin"));
            Assert.Contains("<Coin>1000</Coin>", File.ReadAllText(Path.Combine(Game.Folder("a"), "PlayerConfig.xml")));
            // The second E_ShowBtn click hides the group and the nested central panel, and the
            // label switches back.
            Game.Click("E_ShowBtn");
            Assert.False(Game.Active("E_Group") || Game.Active("Ea_Central"));
            Assert.True(Game.Shows("E_ShowLab: 显示"));
        });
    }

    [Fact]
    public void BubbleHidesEmptyPartsAndEachButtonClosesAndRuns()
    {
        Game.Main();
        Bubble.Show("Title");
        // Engine.Run(1) lets the bubble finish appearing. With only a title given, the label, icon
        // and cancel button are hidden.
        Engine.Run(1);
        Assert.True(Game.Shows("K_Tit: Title"));
        Assert.False(Game.Active("K_Lab") || Game.Active("K_Icon") || Game.Active("K_Cancel"));
        Game.Click("K_Confirm");
        Assert.False(Game.Active("K_Bubble"));

        string ran = "";
        // A null title hides the title. Passing an icon and a cancel callback shows both, and
        // Cancel runs only the cancel callback before closing.
        Bubble.Show(null, "Label", ManaReso.LoadSprite("4大技能1", Folder.UI), () => { ran += "confirm"; }, () => { ran += "cancel"; });
        Engine.Run(1);
        Assert.False(Game.Active("K_Tit"));
        Assert.True(Game.Active("K_Icon") && Game.Active("K_Cancel"));
        Game.Click("K_Cancel");
        Assert.Equal("cancel", ran);
        Assert.False(Game.Active("K_Bubble"));

        // With no cancel callback, the last argument decides whether Cancel shows: false hides it
        // here, and true shows it below, at once and without a run of time.
        Bubble.Show(null, "Label", null, () => { ran += "confirm"; }, null, false);
        Engine.Run(1);
        Assert.False(Game.Active("K_Cancel"));
        Game.Click("K_Confirm");
        Assert.Equal("cancelconfirm", ran);
        Assert.False(Game.Active("K_Bubble"));
        Bubble.Show(null, "Label", null, () => { }, null, true);
        Assert.True(Game.Active("K_Cancel"));
    }

    [Fact]
    public void TutorialAidsFollowTheMaskAndTheFloatingText()
    {
        Game.Main();
        ManaData.SetPlayerString("TutorialA", true);
        Game.Start(keepData: true);
        Game.Click("Ba_Confirm");
        Transform button = ManaReso.Get("C_MiniGame");
        // In tutorial mode C_MiniGame has no HudTarget. After TutorialToRegular the button follows
        // the screen point of EnterGameTra within 0.1 s of the object moving.
        Assert.Null(button.GetComponent<HudTarget>());
        ManaUI.Instance.TutorialToRegular();
        Transform enter = ManaPlayer.Player.ChildDic["EnterGameTra"];
        enter.position = new Vector3(3, 4, 0);
        Engine.Run(0.1f);
        Assert.Equal(Camera.main.WorldToScreenPoint(enter.position), button.position);

        // SetArea writes both radii and the centre into the mask material, sizes the collider to
        // (18, 20) and places it on the target. The mask is fully opaque after 0.5 s, and
        // ClearArea zeroes these values and fades it back to transparent.
        SceneMask.SetArea(enter, new Vector3(10, 20, 0), 0.5f, 1);
        Assert.Equal(0.5f, SceneMask.Material.GetFloat("_RadiusX"));
        Assert.Equal(1, SceneMask.Material.GetFloat("_RadiusY"));
        Assert.Equal(new Vector4(10, 20, 0, 0), SceneMask.Material.GetVector("_Center"));
        Assert.Equal(new Vector2(18, 20), SceneMask.BoxCollider.size);
        Assert.Equal(new Vector3(3, 4, 0), SceneMask.BoxCollider.transform.position);
        Engine.Run(0.5f);
        Assert.Equal(1, ManaReso.Get<SpriteRenderer>("TutorialMask").color.a);
        SceneMask.ClearArea();
        Assert.Equal(0, SceneMask.Material.GetFloat("_RadiusX"));
        Assert.Equal(new Vector2(), SceneMask.BoxCollider.size);
        Assert.Equal(new Vector3(), SceneMask.BoxCollider.transform.position);
        Engine.Run(0.5f);
        Assert.Equal(0, ManaReso.Get<SpriteRenderer>("TutorialMask").color.a);

        // Show keeps the text still and opaque at 0.4 s. By 1 s it has risen to between 40 and 60
        // and is partly faded, and after 2 s it is inactive. The same Get call then returns the
        // same instance, so it is reused rather than created again.
        Transform hud = ManaReso.Get("HudText", Folder.UI, false, ManaUI.Canvas, false, ObjType.Null);
        hud.GetComponent<HudText>().Show("+5", Color.white, 20, 100, 1, 0.5f);
        CanvasGroup group = hud.GetComponent<CanvasGroup>();
        Engine.Run(0.4f);
        Assert.Equal(0, hud.position.y);
        Assert.Equal(1, group.alpha);
        Assert.Equal("+5", hud.GetComponent<Text>().text);
        Engine.Run(0.6f);
        Assert.InRange(hud.position.y, 40, 60);
        Assert.InRange(group.alpha, 0.01f, 0.99f);
        Engine.Run(1);
        Assert.False(hud.gameObject.activeSelf);
        Assert.Same(hud, ManaReso.Get("HudText", Folder.UI, false, ManaUI.Canvas, false, ObjType.Null));
    }

    [Fact]
    public void BundlesLoadInBothModesAndStreamPathsFollowThePlatform()
    {
        Game.Start();
        Assert.Contains("<lan>", Bundle.Load<TextAsset>("English", Folder.Config).text);
        Assert.Equal("BtnClip", Bundle.LoadAsync<AudioClip>("BtnClip", Folder.Audio).asset.name);
        Assert.Null(Bundle.Load<Sprite>("Missing", Folder.UI));

        // In debug mode Load reads from the Instance lists. Listed is returned from UiList, and
        // English throws because ConfigList is empty.
        Initializer.Instance.DebugMode = true;
        Sprite listed = new Sprite { name = "Listed" };
        Bundle.Instance.UiList = new List<UnityEngine.Object> { listed };
        Bundle.Instance.ConfigList = new List<UnityEngine.Object>();
        Assert.Same(listed, Bundle.Load<Sprite>("Listed", Folder.UI));
        Assert.Throws<Exception>(() => Bundle.Load<TextAsset>("English", Folder.Config));

        string path = Application.streamingAssetsPath;
        Assert.Equal("file://" + path + "/Bundle/Windows/", Bundle.GetStreamPath());
        Application.isEditor = false;
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal("file://" + path + "/Bundle/IOS/", Bundle.GetStreamPath());
        Application.platform = RuntimePlatform.Android;
        Application.isMobilePlatform = true;
        Assert.Equal(path + "/Bundle/Android/", Bundle.GetStreamPath());
        Application.isMobilePlatform = false;
        Assert.Equal("file://" + path + "/Bundle/Windows/", Bundle.GetStreamPath());
        Application.isWebPlayer = true;
        Application.absoluteURL = "https://example.com/garden/game.unity3d";
        Assert.Equal("https://example.com/garden/StreamingAssets/Bundle/Windows/", Bundle.GetStreamPath());
    }

    [Fact]
    public void HelpersGiveColoursGrayMatAndDelayedCalls()
    {
        Game.Start();
        // The colours are given as 0–255 channel values divided by 255, and GrayMat returns the
        // same material on every read.
        Assert.Equal(new Color(233 / 255f, 63 / 255f, 20 / 255f), Shortcut.Orange);
        Assert.Equal(new Color(165 / 255f, 192 / 255f, 200 / 255f), Shortcut.LightGray);
        Assert.Equal("GrayMat", Shortcut.GrayMat.name);
        Assert.Same(Shortcut.GrayMat, Shortcut.GrayMat);

        bool called = false;
        // The call waits two seconds: it has not run after 1.9 s and has run by 2.1 s.
        Auxiliary.Instance.DelayCall(() => { called = true; }, 2);
        Engine.Run(1.9f);
        Assert.False(called);
        Engine.Run(0.2f);
        Assert.True(called);
    }
}
