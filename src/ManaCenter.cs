using System.Collections.Generic;
using System.Xml;
using LitJson;
using UnityEngine;
using UnityEngine.Events;

public class Skill
{
    public string Type;
    public float Buff;
    public SkillStatus ItemStatus;
}

public class ManaCenter : Regist
{
    public static List<Skill> SkillList = new List<Skill>();

    public static float SkillPerson
    {
        get { return Buff("Person"); }
    }

    public static float SkillCoinPerson
    {
        get { return Buff("CoinPerson"); }
    }

    /// <summary>
    /// The skills of skill_config with their status in player data.
    /// </summary>
    public override void RegistValueA()
    {
        XmlDocument config = new XmlDocument();
        config.LoadXml(ManaReso.Load<TextAsset>("skill_config", Folder.Config).text);
        string[] status = ManaData.GetPlayerString("Skill").Split(',');
        SkillList.Clear();
        for (int i = 0; i < config.DocumentElement.ChildNodes.Count; i++)
        {
            XmlElement node = (XmlElement)config.DocumentElement.ChildNodes[i];
            SkillList.Add(new Skill { Type = node.GetAttribute("Type"), Buff = float.Parse(node.GetAttribute("Buff"), System.Globalization.CultureInfo.InvariantCulture), ItemStatus = status[i].ToEnum<SkillStatus>() });
        }
        ManaUI.UpdateHint();
    }

    /// <summary>
    /// The buffs of the learned (Upgrade) skills of that type.
    /// </summary>
    private static float Buff(string type)
    {
        float buff = 0;
        foreach (Skill skill in SkillList)
        {
            if (skill.Type == type && skill.ItemStatus == SkillStatus.Upgrade) buff += skill.Buff;
        }
        return buff;
    }

    /// <summary>
    /// Takes the cost and runs the action; the next payment after Ea_Free is free, and short
    /// coins give a bubble and no action.
    /// </summary>
    public static void Pay(string tip, int cost, Current current, UnityAction action, bool refund)
    {
        if (ManaTutorial.PayExempt)
        {
            ManaTutorial.PayExempt = false;
            action();
            return;
        }
        int have = int.Parse(ManaData.GetPlayerString(current.ToString()));
        if (have < cost)
        {
            Bubble.Show(tip, Language.GetReplacedText(Language.GetStr("Common", "CoinShort"), cost));
            return;
        }
        ManaData.SetPlayerString(current.ToString(), have - cost);
        action();
    }

    /// <summary>
    /// Player id's saved data from the server becomes this player's.
    /// </summary>
    public static void Download(string id)
    {
        URLRequestData data = new URLRequestData(true);
        data.Add("ID", id);
        ManaServer.Request("load", data, json =>
        {
            if (json == null)
            {
                Bubble.Show(null, Language.GetStr("Common", "UnknownID"));
                return;
            }
            ManaData.PlayerDoc.LoadXml((string)json["Data"]);
            ManaData.SaveXml();
            ManaReso.SetText("L_UserLab", ManaServer.ID);
            ManaGarden.ShowGarden(ManaData.PlayerDoc);
            ManaReso.Get("La_Info").TweenBacCG();
        });
    }
}
