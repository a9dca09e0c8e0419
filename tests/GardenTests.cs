/*
 * Plays through the flower album and both mini-games with clicks. It checks what is on screen, the
 * planted-flower and album lists kept in player data, the music lines on standard output, and the
 * coins, diamonds and flowers awarded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GardenTests
{
    [Fact]
    public void AlbumTabsCardAndRetrieve()
    {
        Game.Main();
        Game.Click("F_Flower");
        Assert.True(Game.Shows("G_Tit: Flowers"));
        Assert.False(Game.Active("G_Special"));
        Assert.True(Game.Shows("FlowerItemLab: Tulip"));
        // Flower 4's item is expected to be hidden under the regular tab; it shows under G_Special
        // once Album holds 4.
        Assert.False(ManaGarden.FlowerInfoDic[4].UIPartical.Item.gameObject.activeSelf);
        Game.Click("G_Regular");
        Assert.False(ManaReso.Get<Button>("G_Regular").interactable);
        Game.Click("FlowerItem2");
        Assert.True(Game.Shows("H_Name: Tulip"));
        // Retrieving flower 2 from its card removes it from the planted list "1,2", leaving "1"
        // and an empty Slot2.
        Game.Click("H_Retrieve");
        Assert.Equal("1", Game.Data("Flower"));
        Assert.False(Game.Active("H_FlowerCard"));
        Assert.Null(ManaReso.Get<SpriteRenderer>("Slot2").sprite);
        // G_Retrieve takes back the rest, leaving an empty list and closing the album.
        Game.Click("G_Retrieve");
        Assert.Equal("", Game.Data("Flower"));
        Assert.Null(ManaReso.Get<SpriteRenderer>("Slot1").sprite);
        Assert.False(Game.Active("G_Flower"));

        ManaData.SetPlayerString("Album", "1,4");
        Game.Start(keepData: true);
        Game.Click("Ba_Confirm", "F_Flower", "G_Special");
        Assert.True(Game.Active("G_SpecialScrr"));
        Assert.False(Game.Active("G_RegularScrr"));
        Assert.True(Game.Shows("FlowerItemLab: Moon Lily"));
        Game.Click("G_Close");
        Assert.False(Game.Active("G_Flower"));
        // Closing the album is expected to set flower 4's animator trigger to Stop.
        Assert.Equal("Stop", ManaGarden.FlowerInfoDic[4].UIPartical.Animator.trigger);
    }

    [Fact]
    public void GameACountsDownScoresRightOperationsPausesAndGivesTheAward()
    {
        Game.Main();
        // Output captures the music lines printed when the mini-game swaps the theme music for its
        // own.
        string music = Game.Output(() =>
        {
            Game.Click("C_MiniGame");
            Engine.Run(0.1f);
        });
        Assert.Contains("music: MusicTheme off", music);
        Assert.Contains("music: MusicMini on", music);
        Assert.True(Game.Shows("D_BeginLab: Start"));
        // D_Begin starts a three-second countdown, and Playing turns true only after it.
        Game.Click("D_Begin");
        Assert.False(ManaMiniGame.Playing);
        Engine.Run(3);
        Assert.True(ManaMiniGame.Playing);
        Assert.True(Game.Shows("D_PrepareLab: Go!"));
        Assert.True(Game.Shows("D_StatusLab: Needs: Water"));
        // A wrong action leaves the score at 0. The needed one, Water, scores 1, and the next need
        // is Fertilize.
        Game.Click("D_Fertilize2");
        Assert.True(Game.Shows("D_ScoreLab: 0"));
        Game.Click("D_Water2");
        Assert.True(Game.Shows("D_ScoreLab: 1"));
        Assert.True(Game.Shows("D_StatusLab: Needs: Fertilize"));

        Game.Click("D_Quit");
        Assert.True(Game.Shows("Da_Tit: Quit the game?"));
        // The quit dialog holds the timer still for a second of frames; cancelling lets it run
        // down again.
        float timer = ManaMiniGame.Timer;
        Engine.Run(1);
        Assert.Equal(timer, ManaMiniGame.Timer);
        Game.Click("Da_Cancel");
        Assert.True(ManaMiniGame.Timer < timer);
        Game.Click("D_Quit", "Da_Quit");
        Assert.False(Game.Active("D_MiniGame"));
        // Quitting with a score of 1 still pays: coins go from 1100 to 1110, diamonds to 11, and
        // the album is expected as 1,2,3.
        Assert.Equal("1110", Game.Data("Coin"));
        Assert.Equal("11", Game.Data("Diamond"));
        Assert.Equal("1,2,3", Game.Data("Album"));
        Assert.Empty(ManaMiniGame.IdleList);
    }

    [Fact]
    public void GameBPicksFadingFlowersAndAFullRoundEarnsAFlower()
    {
        Game.Main();
        // After a first round quit at once, the next round is expected to be game B, which hides
        // the Water buttons.
        Game.Click("C_MiniGame", "D_Quit", "Da_Quit", "C_MiniGame", "D_Begin");
        Engine.Run(3);
        Assert.True(ManaMiniGame.GameB);
        Assert.False(Game.Active("D_Water2"));
        for (int i = 0; i < 5; i++)
        {
            string button = ManaReso.Get<Text>("D_StatusLab").text.Substring("Needs: ".Length);
            // Each need names a flower button. A wrong button is clicked first (6, or 1 when 6 is
            // needed), then the right one, so only right picks score and 5 rounds give 5.
            Game.Click("D_FlowerBtn" + (button == "6" ? "1" : "6"));
            Game.Click("D_FlowerBtn" + button);
        }
        Assert.True(Game.Shows("D_ScoreLab: 5"));
        // Thirty seconds ends the round, and the award is already in player data before
        // Da_GetAward: 1100 plus 50 coins gives 1150, and flower 4 joins the album.
        Engine.Run(30);
        Assert.True(Game.Shows("Da_Tit: Game Over"));
        Assert.True(Game.Shows("Da_FlowerLab: Moon Lily"));
        Assert.Equal("1150", Game.Data("Coin"));
        Assert.Equal("1,2,3,4", Game.Data("Album"));
        Game.Click("Da_GetAward");
        Assert.True(Game.Shows("J_Lab: Got 50 coins and 5 diamonds. And a new flower: Moon Lily!"));
        Assert.False(Game.Active("D_MiniGame"));
    }
}
