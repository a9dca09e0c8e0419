// Plain stand-ins for the game's server (HTTP, its port taken from the game's server_config) and
// for the NIST daytime time server (TCP port 13), both on 127.0.0.1. Players' data and reports are
// kept in memory. Requests carry one form field v, encrypted with the game's DecryptionUtil.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using LitJson;
using UnityEngine;

public static class Servers
{
    public static Dictionary<string, string> Players = new Dictionary<string, string>();
    public static Dictionary<string, List<string>> Reports = new Dictionary<string, List<string>>();
    private static HttpListener http;
    private static TcpListener daytime;

    public static void Main(string[] args)
    {
        Start();
        Console.WriteLine("game server and time server on 127.0.0.1; Ctrl+C stops them");
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Start()
    {
        XmlDocument config = new XmlDocument();
        config.Load(Path.Combine(Application.streamingAssetsPath, "Bundle/Windows/config/server_config.xml"));
        http = new HttpListener();
        http.Prefixes.Add(config.DocumentElement.GetAttribute("Url"));
        http.Start();
        daytime = new TcpListener(IPAddress.Loopback, 13);
        daytime.Start();
        new Thread(ServeHttp) { IsBackground = true }.Start(http);
        new Thread(ServeDaytime) { IsBackground = true }.Start(daytime);
    }

    public static void Stop()
    {
        http.Close();
        daytime.Stop();
    }

    // NIST's format: "\nJJJJJ YY-MM-DD HH:MM:SS TT L H msADV UTC(NIST) *\n", JJJJJ the Modified Julian Day.
    static void ServeDaytime(object listener)
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = ((TcpListener)listener).AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            using (client)
            {
                DateTime now = DateTime.UtcNow;
                int mjd = (int)(now.Date - new DateTime(1858, 11, 17)).TotalDays;
                // TT, L, H and msADV are fixed at 00, 0, 0 and 0.0 here, whereas NIST fills in the
                // daylight-saving, leap-second, health and advance values.
                byte[] answer = Encoding.ASCII.GetBytes("\n" + mjd + " " + now.ToString("yy-MM-dd HH:mm:ss") + " 00 0 0 0.0 UTC(NIST) * \n");
                client.GetStream().Write(answer, 0, answer.Length);
            }
        }
    }

    // Each request's answer; a request it can't read gets 400. Ends when the listener is closed.
    static void ServeHttp(object listener)
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = ((HttpListener)listener).GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string answer = null;
            try
            {
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                string cipher = body.Split('&').Where(f => f.StartsWith("v=")).Select(f => Uri.UnescapeDataString(f.Substring(2))).First();
                JsonData request = JsonMapper.ToObject(DecryptionUtil.Decryption(cipher));
                lock (Players) answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), request);
                context.Response.StatusCode = answer == null ? 404 : 200;
            }
            catch (Exception)
            {
                context.Response.StatusCode = 400;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "{}");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    // The answer's JSON, or null for "not found".
    static string Answer(string path, JsonData request)
    {
        string id = (string)request["ID"];
        JsonData answer = new JsonData();
        answer["ID"] = id;
        if (path == "login")
        {
            if (!Players.ContainsKey(id))
            {
                id = Guid.NewGuid().ToString("N").Substring(0, 8);
                Players[id] = null;
                answer["ID"] = id;
            }
            answer["Time"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
        }
        else if (path == "save")
        {
            Players[id] = (string)request["Data"];
        }
        else if (path == "load" || path == "random")
        {
            var found = path == "load" ? Players.Where(p => p.Key == id && p.Value != null) : Players.Where(p => p.Key != id && p.Value != null);
            if (!found.Any()) return null;
            var player = found.ElementAt(new Random().Next(found.Count()));
            answer["ID"] = player.Key;
            answer["Data"] = player.Value;
        }
        else if (path == "report")
        {
            if (!Reports.ContainsKey(id)) Reports[id] = new List<string>();
            Reports[id].Add((string)request["Text"]);
        }
        else
        {
            return null;
        }
        return answer.ToJson();
    }
}
