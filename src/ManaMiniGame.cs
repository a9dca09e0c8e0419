using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain stand-in for the award of a round: coins and diamonds by the score, and a flower once
/// the score reaches award_config's FlowerScore.
/// </summary>
public class Award
{
    public static int Coin;
    public static int Diamond;
    public static bool FlowerLock = true;
    public static int FlowerID;

    public static string Info
    {
        get
        {
            string info = Language.GetReplacedText(Language.GetStr("Common", "Award"), Coin, Diamond);
            if (!FlowerLock) info += Language.GetReplacedText(Language.GetStr("Common", "AwardFlower"), Language.GetStr("FlowerName", "Flower" + FlowerID));
            return info;
        }
    }

    public static void Set(int score)
    {
        XmlElement config = ManaMiniGame.Config.DocumentElement;
        Coin = score * int.Parse(config.GetAttribute("Coin"));
        Diamond = score * int.Parse(config.GetAttribute("Diamond"));
        FlowerLock = score < int.Parse(config.GetAttribute("FlowerScore"));
        FlowerID = int.Parse(config.GetAttribute("FlowerID"));
    }
}

/// <summary>
/// A flower of the mini garden: in game A it waits for its operation, in game B it fades from
/// its slot unless picked.
/// </summary>
public class MiniItem
{
    public Transform Flower;
    public Transform FlowerIcon;
    public OpType Op;
    public int Slot;

    public void Retrieve()
    {
        ManaReso.Save(Flower.gameObject, false);
    }
}

/// <summary>
/// Plain stand-in for the mini game. Game A and game B take turns; a round lasts award_config's
/// Time seconds once the 3-2-1 is over, and each right operation scores one.
/// </summary>
public class ManaMiniGame : Regist
{
    public static bool Pause;
    public static bool GameA;
    public static bool GameB;
    public static bool Playing;
    public static int Score;
    public static float Timer;
    public static XmlDocument Config;
    private static float RoundTime;
    public static List<MiniItem> OpList = new List<MiniItem>();
    public static List<MiniItem> FadeList = new List<MiniItem>();
    public static List<MiniItem> IdleList = new List<MiniItem>();
    private static int[] Slots = { 1, 2, 4, 5, 7, 8 };
    private static int Count;

    public override void RegistValueA()
    {
        Config = new XmlDocument();
        Config.LoadXml(ManaReso.Load<TextAsset>("award_config", Folder.Config).text);
        RoundTime = float.Parse(Config.DocumentElement.GetAttribute("Time"));
    }

    public static void GameEnter()
    {
        GameA = !GameA;
        GameB = !GameA;
        Playing = false;
        Pause = false;
        Score = 0;
        Award.Set(0);
        ManaReso.SetActive("D_Begin", true);
        ManaReso.SetActive("D_Water2", GameA);
        ManaReso.SetActive("D_Fertilize2", GameA);
        ManaReso.SetActive("D_Rip2", GameA);
        for (int i = 1; i <= 6; i++)
        {
            ManaReso.SetActive("D_FlowerBtn" + i, GameB);
        }
    }

    /// <summary>
    /// The 3-2-1 on D_PrepareLab, then the round.
    /// </summary>
    public static void GamePrepare()
    {
        ManaReso.SetActive("D_Begin", false);
        ManaReso.Get("D_PrepareLab").StreamReForScale().AddEventOnetime(EventType.ForwardFinish, () =>
        {
            Playing = true;
            Timer = RoundTime;
        });
    }

    public void Update()
    {
        if (!Playing || Pause) return;
        Timer -= Time.deltaTime;
        ManaReso.Get<Image>("D_TimerIcon").material.SetFloat("_Fill", Timer / RoundTime);
        if (Timer <= 0)
        {
            GameEnd();
            ShowAward();
            return;
        }
        if (GameA && OpList.Count == 0) OpList.Add(Spawn());
        if (GameB && FadeList.Count == 0) FadeList.Add(Spawn());
    }

    /// <summary>
    /// The next flower: in game A it needs the next operation, in game B it fades from the next slot.
    /// </summary>
    private static MiniItem Spawn()
    {
        MiniItem item = new MiniItem { Op = (OpType)(Count % 3), Slot = Slots[Count % Slots.Length] };
        Count++;
        item.Flower = ManaReso.Get("Flower", Folder.Scene, false, ManaReso.Get("GardenMini"), false, ObjType.Flower);
        item.FlowerIcon = item.Flower.GetChild(0);
        string need = GameA ? Language.GetStr("UI", item.Op.ToString()) : (System.Array.IndexOf(Slots, item.Slot) + 1).ToString();
        ManaReso.SetText("D_StatusLab", Language.GetReplacedText(Language.GetStr("UI", "D_StatusLab1"), need));
        if (GameB)
        {
            TweenRoot fade = item.FlowerIcon.CreateTweenSr(1, 0, 3, true, true, Curve.Linear);
            fade.InOrigin = true;
            fade.StartForward();
            fade.AddEventOnetime(EventType.ForwardFinish, () =>
            {
                if (FadeList.Remove(item)) item.Retrieve();
            });
        }
        return item;
    }

    private static void Scored()
    {
        Score++;
        Award.Set(Score);
        ManaReso.SetText("D_ScoreLab", Score.ToString());
    }

    /// <summary>
    /// Game A: the pending flower that needs this operation is done and scores.
    /// </summary>
    public static void Operate(OpType type)
    {
        MiniItem item = OpList.Find(op => op.Op == type);
        ManaReso.Get(type == OpType.Water ? "D_Water2" : type == OpType.Fertilize ? "D_Fertilize2" : "D_Rip2").TweenForScale();
        if (!Playing || Pause || item == null) return;
        OpList.Remove(item);
        IdleList.Add(item);
        Scored();
    }

    /// <summary>
    /// Game B: the flower fading at that slot is picked and scores.
    /// </summary>
    public static void Operate(int button, int slot)
    {
        MiniItem item = FadeList.Find(fade => fade.Slot == slot);
        if (!Playing || Pause || item == null) return;
        ManaReso.Get("D_FlowerIcon" + button).TweenForGra();
        FadeList.Remove(item);
        item.Retrieve();
        Scored();
    }

    /// <summary>
    /// The award of the score into the player's data.
    /// </summary>
    public static void GameEnd()
    {
        Playing = false;
        Award.Set(Score);
        ManaData.SetPlayerString("Coin", int.Parse(ManaData.GetPlayerString("Coin")) + Award.Coin);
        ManaData.SetPlayerString("Diamond", int.Parse(ManaData.GetPlayerString("Diamond")) + Award.Diamond);
        List<int> album = ManaGarden.Ids(ManaData.PlayerDoc, "Album");
        if (!Award.FlowerLock && !album.Contains(Award.FlowerID))
        {
            album.Add(Award.FlowerID);
            ManaGarden.SetIds("Album", album);
        }
    }

    /// <summary>
    /// Da_Info at the end of a round, with the award to get.
    /// </summary>
    private static void ShowAward()
    {
        ManaReso.Get("Da_Info").TweenForCG();
        ManaReso.SetText("Da_Tit", Language.GetStr("UI", "Da_Tit1"));
        ManaReso.SetText("Da_CoinLab", Award.Coin + "+");
        ManaReso.SetText("Da_DiamondLab", Award.Diamond + "+");
        ManaReso.SetActive("Da_Lab", false);
        ManaReso.SetActive("Da_Quit", false);
        ManaReso.SetActive("Da_Cancel", false);
        ManaReso.SetActive("Da_ScoreTit", true);
        ManaReso.SetActive("Da_GetAward", true);
        ManaReso.SetActive("Da_FlowerGroup", !Award.FlowerLock);
        ManaReso.SetText("Da_FlowerLab", Language.GetStr("FlowerName", "Flower" + Award.FlowerID));
        ManaReso.Get<Text>("Da_ScoreTit").text = Language.GetStr("UI", "Da_ScoreTit") + " " + Score;
    }
}
