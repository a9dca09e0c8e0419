using System.Collections.Generic;
using System.Xml;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Plain stand-in for the visits to other gardens: a random other player's garden from the game
/// server, shown in place of the own one. Cost and CoolTime come from visit_config.
/// </summary>
public class ManaVisit : Regist
{
    public static bool LoadComplete;
    public static bool TweenComplete;
    public static int Cost;
    public static float CoolTime;
    public static XmlDocument Archive;

    /// <summary>
    /// C_VisitLab counts the cool time down, a step a second, then shows its label again.
    /// </summary>
    public override void RegistValueA()
    {
        XmlDocument config = new XmlDocument();
        config.LoadXml(ManaReso.Load<TextAsset>("visit_config", Folder.Config).text);
        Cost = int.Parse(config.DocumentElement.GetAttribute("Cost"));
        CoolTime = float.Parse(config.DocumentElement.GetAttribute("CoolTime"));
        Text lab = ManaReso.Get<Text>("C_VisitLab");
        ManaLan.Add(lab, new LanStr("UI", "C_VisitLab"));
        List<float> durations = new List<float>();
        List<VecPair> pairs = new List<VecPair>();
        List<UnityAction> actions = new List<UnityAction>();
        for (int i = 0; i < CoolTime; i++)
        {
            string second = (CoolTime - i).ToString();
            durations.Add(1);
            pairs.Add(new VecPair(1.2f, 1.2f, 1.2f, 1, 1, 1));
            actions.Add(() => { lab.text = second; });
        }
        TweenRoot stream = lab.CreateStreamScale(new List<float>(), durations, pairs, false, false, Curve.EaseOutQuad, false, actions);
        stream.OnForwardFinish += () => { lab.text = Language.GetStr("UI", "C_VisitLab"); };
    }

    public static void GetArchive()
    {
        URLRequestData data = new URLRequestData(true);
        data.Add("ID", ManaServer.ID);
        ManaServer.Request("random", data, json =>
        {
            if (json == null)
            {
                Bubble.Show(null, Language.GetStr("Common", "NoVisit"));
                return;
            }
            Archive = new XmlDocument();
            Archive.LoadXml((string)json["Data"]);
            LoadComplete = true;
            Enter();
        });
    }

    /// <summary>
    /// Once the archive is in and the screen is black: that garden, with C_Return.
    /// </summary>
    public static void Enter()
    {
        if (!TweenComplete) return;
        ManaReso.Get("I_BlackMask").TweenForCG();
        if (!LoadComplete) return;
        ManaGarden.ShowGarden(Archive);
        ManaReso.SetActive("C_Return", true);
    }

    public static void Exit()
    {
        ManaGarden.ShowGarden(ManaData.PlayerDoc);
        ManaReso.SetActive("C_Visit", true);
        ManaReso.Get("I_BlackMask").TweenForCG();
    }
}
