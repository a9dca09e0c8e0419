using System;
using System.Xml;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The client of the game's server; its address and the time server's host come from
/// server_config in the config bundle.
/// </summary>
public class ManaServer : Regist
{
    public static bool Connect;

    private static string Url;
    private static bool TimeLoaded;

    public static string ID
    {
        get { return ManaData.GetPlayerString("ID"); }
    }

    /// <summary>
    /// The standard time: asked of the time server once, then counted on.
    /// </summary>
    public static DateTime Time
    {
        get
        {
            if (!TimeLoaded)
            {
                TimeLoaded = true;
                DateUtil.GetStandardTime();
            }
            return DateUtil.GetCurrenTimeByStandardTimeUseDateTime();
        }
    }

    /// <summary>
    /// Logs in when the game starts; a failed login opens Fg_Reconnect.
    /// </summary>
    public override void RegistValueA()
    {
        XmlDocument config = new XmlDocument();
        config.LoadXml(ManaReso.Load<TextAsset>("server_config", Folder.Config).text);
        Url = config.DocumentElement.GetAttribute("Url");
        DateUtil.TimeHost = config.DocumentElement.GetAttribute("TimeHost");
        Login(json =>
        {
            if (!Connect) ManaReso.Get("Fg_Reconnect").TweenForCG();
        });
    }

    /// <summary>
    /// A new player gets its ID from the server.
    /// </summary>
    public static void Login(UnityAction<JsonData> callback)
    {
        URLRequestData data = new URLRequestData(true);
        data.Add("ID", ID);
        JsonData json = Request("login", data);
        Connect = json != null;
        if (Connect)
        {
            ManaData.SetPlayerString("ID", (string)json["ID"]);
            ManaReso.SetText("L_UserLab", ID);
        }
        callback(json);
    }

    public static void Save()
    {
        URLRequestData data = new URLRequestData(true);
        data.Add("ID", ID);
        data.Add("Data", ManaData.PlayerDoc.OuterXml);
        Request("save", data);
    }

    /// <summary>
    /// Sends the text typed in Lb_Info and closes it.
    /// </summary>
    public static void Report()
    {
        URLRequestData data = new URLRequestData(true);
        data.Add("ID", ID);
        data.Add("Text", ManaReso.Get<InputField>("Lb_InputField").text);
        Request("report", data);
        ManaReso.Get("Lb_Info").TweenBacCG();
    }

    /// <summary>
    /// The server's answer, or null when it can't be reached or refuses.
    /// </summary>
    public static JsonData Request(string path, URLRequestData data)
    {
        WWW www = new WWW(Url + path, data.GetDataForm());
        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.LogError(path + ": " + www.error);
            return null;
        }
        return JsonMapper.ToObject(www.text);
    }
}
