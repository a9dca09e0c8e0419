using System;
using System.Collections;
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
        Request("login", data, json =>
        {
            Connect = json != null;
            if (Connect)
            {
                ManaData.SetPlayerString("ID", (string)json["ID"]);
                ManaReso.SetText("L_UserLab", ID);
            }
            callback(json);
        });
    }

    public static void Save()
    {
        URLRequestData data = new URLRequestData(true);
        data.Add("ID", ID);
        data.Add("Data", ManaData.PlayerDoc.OuterXml);
        Request("save", data, json => { });
    }

    /// <summary>
    /// Sends the text typed in Lb_Info and closes it.
    /// </summary>
    public static void Report()
    {
        URLRequestData data = new URLRequestData(true);
        data.Add("ID", ID);
        data.Add("Text", ManaReso.Get<InputField>("Lb_InputField").text);
        Request("report", data, json => { });
        ManaReso.Get("Lb_Info").TweenBacCG();
    }

    /// <summary>
    /// The callback gets the server's answer once it arrives, or null when the server can't be
    /// reached or refuses.
    /// </summary>
    public static void Request(string path, URLRequestData data, UnityAction<JsonData> callback)
    {
        Auxiliary.Instance.StartCoroutine(IRequest(path, data, callback));
    }

    private static IEnumerator IRequest(string path, URLRequestData data, UnityAction<JsonData> callback)
    {
        WWW www = new WWW(Url + path, data.GetDataForm());
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            callback(JsonMapper.ToObject(www.text));
        }
        else
        {
            Debuger.LogError(path + ": " + www.error);
            callback(null);
        }
    }
}
