using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain stand-in for the garden: the flowers of flower_config, the album of flowers owned
/// (player data "Album"), the flowers planted in the garden's slots ("Flower") and the number of
/// slots ("Slot").
/// </summary>
public class FlowerInfo
{
    public int ID;
    public bool Special;
    public Sprite Icon;
    public UIPartical UIPartical;
}

/// <summary>
/// The flower's item in the album, with its Animator.
/// </summary>
public class UIPartical
{
    public Transform Item;
    public Animator Animator;
}

public class ManaGarden : Regist
{
    public static Dictionary<int, FlowerInfo> FlowerInfoDic = new Dictionary<int, FlowerInfo>();
    public static bool MiniLock = true;
    public static int CardFlower;

    public static int MyFlowerSpec
    {
        get { return Ids(ManaData.PlayerDoc, "Album").FindAll(id => FlowerInfoDic[id].Special).Count; }
    }

    public static List<int> Ids(XmlDocument doc, string key)
    {
        string str = doc.DocumentElement[key].InnerText;
        return str == "" ? new List<int>() : new List<string>(str.Split(',')).ConvertAll(int.Parse);
    }

    public static void SetIds(string key, List<int> ids)
    {
        ManaData.SetPlayerString(key, string.Join(",", ids));
        ShowGarden(ManaData.PlayerDoc);
    }

    /// <summary>
    /// The garden's world objects, so that ManaPlayer.Player exists for ManaUI.
    /// </summary>
    public override void Instantiate()
    {
        ManaReso.Get("Garden", Folder.Discard, false, transform, false, ObjType.Garden);
        ManaReso.Get("GardenMini").CreateTweenVec2D(Vector3.zero, 0.5f, false, false, true, Curve.EaseOutQuad);
        ManaReso.Get("TutorialMask").CreateTweenSr(0, 1, 0.25f, true, true, Curve.EaseOutQuad).InOrigin = true;
    }

    /// <summary>
    /// One album item a flower; each opens H_FlowerCard for its flower.
    /// </summary>
    public override void RegistValueA()
    {
        XmlDocument config = new XmlDocument();
        config.LoadXml(ManaReso.Load<TextAsset>("flower_config", Folder.Config).text);
        foreach (XmlElement node in config.DocumentElement.ChildNodes)
        {
            FlowerInfo info = new FlowerInfo { ID = int.Parse(node.GetAttribute("ID")), Special = node.GetAttribute("Special") == "True" };
            info.Icon = ManaReso.LoadSprite("Flower" + info.ID, Folder.Scene);
            Transform item = ManaReso.Get("FlowerItem", Folder.UI, false, ManaReso.Get(info.Special ? "G_SpecialScrr" : "G_RegularScrr"), false, ObjType.FlowerItem);
            item.name = "FlowerItem" + info.ID;
            ManaLan.Add(item.GetChild(0).GetComponent<Text>(), new LanStr("FlowerName", "Flower" + info.ID));
            info.UIPartical = new UIPartical { Item = item, Animator = item.GetComponent<Animator>() };
            int id = info.ID;
            item.GetComponent<Button>().AddButtonEvent(() =>
            {
                ManaAudio.PlayClip(Clip.BtnClip);
                CardFlower = id;
                ManaReso.SetText("H_Name", Language.GetStr("FlowerName", "Flower" + id));
                ManaReso.Get("H_FlowerCard").TweenForCG();
            });
            FlowerInfoDic[id] = info;
        }
        ShowGarden(ManaData.PlayerDoc);
    }

    /// <summary>
    /// The planted flowers of that player's data in the slots; the own album's items.
    /// </summary>
    public static void ShowGarden(XmlDocument doc)
    {
        List<int> planted = Ids(doc, "Flower");
        for (int i = 0; i < 6; i++)
        {
            ManaReso.Get<SpriteRenderer>("Slot" + (i + 1)).sprite = i < planted.Count ? FlowerInfoDic[planted[i]].Icon : null;
        }
        List<int> album = Ids(ManaData.PlayerDoc, "Album");
        foreach (FlowerInfo info in FlowerInfoDic.Values)
        {
            info.UIPartical.Item.SetActive(album.Contains(info.ID));
        }
    }

    public static void UnlockSlot()
    {
        ManaData.SetPlayerString("Slot", int.Parse(ManaData.GetPlayerString("Slot")) + 1);
    }

    /// <summary>
    /// The flower on H_FlowerCard out of the garden, back to the album.
    /// </summary>
    public static void RetriveFlower()
    {
        List<int> planted = Ids(ManaData.PlayerDoc, "Flower");
        planted.Remove(CardFlower);
        SetIds("Flower", planted);
    }

    public static void RetriveFlowerAll()
    {
        SetIds("Flower", new List<int>());
    }
}
