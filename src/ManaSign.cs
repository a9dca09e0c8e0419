/*
 * Runs the daily sign-in: the start-up hook opens the sign-in and notice panels, and Get pays the
 * next gift listed in signin_config. Get adds that gift's coins and diamonds to the player's data,
 * moves the sign-in index on, stores the server time and shows the gift text.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class ManaSign : Regist
{
    /// <summary>
    /// The last sign-in.
    /// </summary>
    public static DateTime SignTime
    {
        // Parsed with the invariant culture to match what Get writes; an empty or malformed value
        // throws.
        get { return DateTime.Parse(ManaData.GetPlayerString("SignTime"), CultureInfo.InvariantCulture); }
    }

    /// <summary>
    /// The sign-in notice opens when the game starts.
    /// </summary>
    public override void RegistValueA()
    {
        ManaReso.Get("B_SignIn").TweenForCG();
        ManaReso.Get("Ba_Notice").TweenForCG();
    }

    /// <summary>
    /// The day's gift from signin_config, in turn; the sign-in time is stored.
    /// </summary>
    public static void Get()
    {
        XmlDocument config = new XmlDocument();
        config.LoadXml(ManaReso.Load<TextAsset>("signin_config", Folder.Config).text);
        int index = int.Parse(ManaData.GetPlayerString("SignIndex"));
        // The index wraps round the listed days: with 7 day nodes and SignIndex 9, the gift is
        // node 9 % 7 = 2, the third.
        XmlElement day = (XmlElement)config.DocumentElement.ChildNodes[index % config.DocumentElement.ChildNodes.Count];
        int coin = int.Parse(day.GetAttribute("Coin"));
        int diamond = int.Parse(day.GetAttribute("Diamond"));
        ManaData.SetPlayerString("Coin", int.Parse(ManaData.GetPlayerString("Coin")) + coin);
        ManaData.SetPlayerString("Diamond", int.Parse(ManaData.GetPlayerString("Diamond")) + diamond);
        // SignIndex keeps growing, and the modulo above keeps it in range.
        ManaData.SetPlayerString("SignIndex", index + 1);
        ManaData.SetPlayerString("SignTime", ManaServer.Time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        ManaReso.SetText("Bb_Lab", Language.GetReplacedText(Language.GetStr("Common", "SignGift"), coin, diamond));
    }
}
