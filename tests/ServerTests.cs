/*
 * Runs the game against local test servers. The login button fails while the servers are down and
 * succeeds inside Game.WithServers, which runs its action while they are up. Other tests check
 * that a report is stored under the player's ID and that switching to another saved player's ID
 * loads that player's data and keeps it after a restart. The last test checks the standard-time
 * helpers against a local time server under several cultures. Servers.Players and Servers.Reports
 * show what the servers received.
 */
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerTests
{
    [Fact]
    public void ReconnectFailsWhileServerIsDownAndClosesOnceItIsUp()
    {
        Game.Start();
        Assert.True(Game.Active("Fg_Reconnect"));
        Engine.Click("Fg_Btn");
        Assert.True(Game.Shows("Fg_Lab: Logging in..."));
        // The button stays disabled while a login attempt is pending.
        Assert.False(ManaReso.Get<Button>("Fg_Btn").interactable);
        // One second of simulated time lets the failed attempt finish, and it leaves the ID empty.
        Engine.Run(1);
        Assert.True(Game.Shows("Fg_Lab: Could not connect. Try again."));
        Assert.Equal("", ManaServer.ID);

        Game.WithServers(() =>
        {
            Game.Click("Fg_Btn");
            Assert.True(ManaServer.Connect);
            Assert.False(Game.Active("Fg_Reconnect"));
            Assert.Equal(Language.GetStr("UI", "Fg_Lab2"), ManaReso.Get<Text>("Fg_Lab").text);
            // A successful login assigns an eight-character ID, and the server keeps a player
            // record under it.
            Assert.Equal(8, ManaServer.ID.Length);
            Assert.True(Servers.Players.ContainsKey(ManaServer.ID));
        });
    }

    [Fact]
    public void ReportIsStoredUnderThePlayersId()
    {
        Game.WithServers(() =>
        {
            Game.Main();
            Game.Click("C_Setting", "L_ReportBtn");
            Engine.Type("Lb_InputField", "the rose wilts");
            Game.Click("Lb_Confirm");

            Assert.Contains("the rose wilts", Servers.Reports[ManaServer.ID]);
            Assert.False(Game.Active("Lb_Info"));
        });
    }

    [Fact]
    public void ChangeIdTakesAnotherSavedPlayersDataAndRefusesOwnOrUnknownId()
    {
        Game.WithServers(() =>
        {
            // Game.Main("b") sets up a second player whose data Ea_Send uploads. Its ID is kept in
            // other before Game.Main() starts another player.
            Game.Main("b");
            ManaData.SetPlayerString("Coin", 4321);
            Game.Click("E_ShowBtn", "E_CentralBtn", "Ea_Send");
            string other = ManaServer.ID;
            Assert.Contains("<Coin>4321</Coin>", Servers.Players[other]);

            Game.Main();
            Game.Click("C_Setting", "L_ChangeBtn");
            // An upper-cased copy of the player's own ID is still refused as their own, so the
            // comparison ignores case.
            Engine.Type("La_InputField", ManaServer.ID.ToUpper());
            Game.Click("La_Confirm");
            Assert.True(Game.Shows("K_Lab: That is your own ID."));
            Game.Click("K_Confirm");
            Engine.Type("La_InputField", "unknown");
            Game.Click("La_Confirm");
            Assert.True(Game.Shows("K_Lab: No player has that ID."));
            Game.Click("K_Confirm");
            // Neither refused attempt changes the current player's coins.
            Assert.Equal("1100", Game.Data("Coin"));

            Engine.Type("La_InputField", other);
            Game.Click("La_Confirm");
            Assert.Equal("4321", Game.Data("Coin"));
            Assert.Equal(other, ManaServer.ID);
            Assert.True(Game.Shows("L_UserLab: " + other));
            // Restarting with the data kept shows that the switched ID and its coins were saved
            // locally.
            Game.Start(keepData: true);
            Assert.Equal("4321", Game.Data("Coin"));
        });
    }

    [Fact]
    public void StandardTimeReadsTheTimeServerExactlyInAnyCulture()
    {
        Game.Start();
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        try
        {
            DateUtil.TimeHost = "127.0.0.1";
            Game.WithServers(() =>
            {
                // ManaServer.Time is eight hours ahead of UTC, while GetStandardTime(0) below
                // matches UTC.
                Assert.InRange((ManaServer.Time - DateTime.UtcNow.AddHours(8)).TotalSeconds, -5, 5);
                // The invariant culture, en-GB and en-US differ in date formats, so the result
                // must not depend on culture-specific parsing.
                foreach (string name in new[] { "", "en-GB", "en-US" })
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
                    DateTime time = DateUtil.GetStandardTime(0);
                    Assert.InRange((time - DateTime.UtcNow).TotalSeconds, -5, 5);
                }
            });
            // Once the servers are stopped, GetStandardTime() falls back to 1 January 1970, while
            // GetStandardTimeExist falls back to the local clock.
            Assert.Equal(new DateTime(1970, 1, 1), DateUtil.GetStandardTime());
            Assert.InRange((DateUtil.GetStandardTimeExist() - DateTime.Now).TotalSeconds, -5, 5);
        }
        finally
        {
            // Restores the thread culture so later tests are not parsed under a changed culture.
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
