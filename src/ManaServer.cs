using System;
using LitJson;
using UnityEngine.Events;

public class ManaServer
{
    public static string ID { get { throw new NotImplementedException("Servers"); } }
    public static bool Connect;
    public static DateTime Time { get { throw new NotImplementedException("Servers"); } }
    public static void Login(UnityAction<JsonData> callback) { throw new NotImplementedException("Servers"); }
    public static void Save() { throw new NotImplementedException("Servers"); }
    public static void Report() { throw new NotImplementedException("Servers"); }
}
