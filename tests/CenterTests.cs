/*
 * Drives the game through clicks to check the daily sign-in gift, paid visits to another player's
 * garden with their cool-down and return, and the manage panel's tabs, visitor windows and outline
 * hint. Each test begins from the first values of all statics through Game, and every click is
 * followed by a second of game time. The visit tests run Servers around their steps so another
 * player's save can be fetched.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CenterTests
{
    [Fact]
    public void SignInGivesTheDaysGiftOnceADay()
    {
        Game.Start();
        Assert.True(Game.Active("Ba_Notice"));
        // The notice comes first; confirming it brings up the sign-in panel.
        Game.Click("Ba_Confirm");
        Assert.True(Game.Shows("Bb_Title: Daily Sign-in"));
        Game.Click("Bb_Get");
        // Taking the gift of 100 coins is expected to leave 1100.
        Assert.Equal("1100", Game.Data("Coin"));
        Assert.True(Game.Shows("Bb_Lab: Today's gift: 100 coins, 0 diamonds"));
        // SignTime is expected to be written within five seconds of the server clock.
        Assert.InRange((ManaServer.Time - ManaSign.SignTime).TotalSeconds, 0, 5);
        Game.Click("Bb_Confirm");
        Assert.False(Game.Active("B_SignIn"));
        Assert.True(Game.Active("C_Group0"));

        // Restarting on the same day with the data kept must skip the sign-in panel entirely.
        Game.Start(keepData: true);
        Game.Click("Ba_Confirm");
        Assert.False(Game.Active("B_SignIn"));
        Assert.False(Game.Active("Bb_SignIn"));

        // Backdating the last sign-in to Dec 31 of the previous year makes today a new sign-in
        // day. This gift is 200 coins, taking 1100 to 1300.
        ManaData.SetPlayerString("SignTime", new DateTime(ManaServer.Time.Year - 1, 12, 31).ToString("yyyy-MM-dd HH:mm:ss"));
        Game.Start(keepData: true);
        Game.Click("Ba_Confirm", "Bb_Get");
        Assert.Equal("1300", Game.Data("Coin"));
    }

    [Fact]
    public void VisitPaysShowsAnotherGardenWaitsOutCoolTimeAndReturns()
    {
        Game.WithServers(() =>
        {
            Game.Main();
            // The visited save is this player's document with planted flowers 1,2 replaced by 3.
            // The visit should therefore show Flower3 in Slot1 and nothing in Slot2.
            Servers.Players["visited"] = ManaData.PlayerDoc.OuterXml.Replace("<Flower>1,2</Flower>", "<Flower>3</Flower>");
            Game.Click("C_Visit");
            // A visit costs 50 coins: the 1100 left after sign-in becomes 1050.
            Assert.Equal("1050", Game.Data("Coin"));
            Assert.True(Game.Active("C_Return"));
            Assert.Equal("Flower3", ManaReso.Get<SpriteRenderer>("Slot1").sprite.name);
            Assert.Null(ManaReso.Get<SpriteRenderer>("Slot2").sprite);
            Assert.False(ManaReso.Get<Button>("C_Visit").interactable);
            // During the cool-down the label shows the seconds left, 1 to 3, and three seconds of
            // game time make the button clickable again.
            Assert.Matches("^[1-3]$", ManaReso.Get<Text>("C_VisitLab").text);
            Engine.Run(3);
            Assert.True(ManaReso.Get<Button>("C_Visit").interactable);
            Assert.True(Game.Shows("C_VisitLab: Visit"));

            Game.Click("C_Return");
            Assert.False(Game.Active("C_Return"));
            Assert.True(Game.Active("C_Visit"));
            // Returning brings back the player's own garden, Flower1 in Slot1.
            Assert.Equal("Flower1", ManaReso.Get<SpriteRenderer>("Slot1").sprite.name);
        });
    }

    [Fact]
    public void VisitNeedsCoinsUnlessFreeAndAnotherPlayer()
    {
        Game.WithServers(() =>
        {
            // No other players exist, so even a visit that costs nothing has nowhere to go.
            Servers.Players.Clear();
            Game.Main();
            // 10 coins is below the visit price of 50. The click is refused without paying or
            // starting the cool-down.
            ManaData.SetPlayerString("Coin", 10);
            Game.Click("C_Visit");
            Assert.True(Game.Shows("K_Lab: Not enough coins: 50 needed."));
            Assert.Equal("10", Game.Data("Coin"));
            Assert.True(ManaReso.Get<Button>("C_Visit").interactable);

            // After the message is closed, this path through E_ShowBtn, E_CentralBtn and Ea_Free
            // ends in a visit attempt. The test expects PayExempt false, coins still 10, no return
            // button and no black mask.
            Game.Click("K_Confirm", "E_ShowBtn", "E_CentralBtn", "Ea_Free", "Ea_Close", "C_Visit");
            Assert.False(ManaTutorial.PayExempt);
            Assert.Equal("10", Game.Data("Coin"));
            Assert.True(Game.Shows("K_Lab: No other garden to visit yet."));
            Assert.False(Game.Active("C_Return"));
            Assert.False(Game.Active("I_BlackMask"));
        });
    }

    [Fact]
    public void ManageSlidesInWithTabsBubblesAndHint()
    {
        Game.Main();
        // The outline on C_Manage is a hint whose alpha must change within half a second of
        // frames.
        TweenOutline hint = ExtensionAnim.GetTweenOutline(ManaReso.Get("C_Manage"));
        float alpha = hint.Target.effectColor.a;
        Engine.Run(0.5f);
        Assert.True(hint.Target.enabled);
        Assert.NotEqual(alpha, hint.Target.effectColor.a);

        Game.Click("C_Manage");
        Assert.True(Game.Active("F_Manage0") && Game.Active("F_Manage"));
        Assert.False(Game.Active("C_Main"));
        string[] tabs = { "Elf", "Store", "Magic", "Garden" };
        string[] contents = { "Fd_Elf", "Fc_Store", "Fb_Magic", "Fa_Garden" };
        // Each tab, once clicked, becomes non-interactable while the others stay clickable. Only
        // its own content and icon are shown.
        for (int i = 0; i < tabs.Length; i++)
        {
            Game.Click("F_" + tabs[i]);
            for (int j = 0; j < tabs.Length; j++)
            {
                Assert.Equal(i != j, ManaReso.Get<Button>("F_" + tabs[j]).interactable);
                Assert.Equal(i == j, Game.Active(contents[j]));
                Assert.Equal(i == j, Game.Active("F_" + tabs[j] + "Icon"));
            }
        }
        Assert.True(Game.Active("Ff_SkillBar"));
        Game.Click("F_PersonBtn");
        Assert.True(Game.Shows("K_Tit: Visitors"));
        Game.Click("K_Confirm", "F_CoinPersonBtn");
        Assert.True(Game.Shows("K_Tit: Coin visitors"));
        Game.Click("K_Confirm", "F_Close");
        Assert.False(Game.Active("F_Manage0") || Game.Active("F_Manage"));
        Assert.True(Game.Active("C_Main"));

        // Two Upgrade skills make both visitor windows show "(boosted)" and turn the C_Manage hint
        // off.
        ManaData.SetPlayerString("Skill", "Upgrade,Upgrade");
        Game.Start(keepData: true);
        Game.Click("Ba_Confirm", "C_Manage", "F_PersonBtn");
        Assert.True(Game.Shows("K_Tit: Visitors (boosted)"));
        Game.Click("K_Confirm", "F_CoinPersonBtn");
        Assert.True(Game.Shows("K_Tit: Coin visitors (boosted)"));
        Assert.False(ExtensionAnim.GetTweenOutline(ManaReso.Get("C_Manage")).Target.enabled);
    }
}
