/*
 * Keeps the player's data as one XML document, loaded on first use from a file under the
 * persistent data path or, when none exists, from the PlayerConfig asset. Values are read and
 * written as top-level elements by name, and each SetPlayerString saves the whole file.
 */
using System.IO;
using System.Xml;
using UnityEngine;

public class ManaData
{
    private static XmlDocument playerDoc;

    /// <summary>
    /// The saved file if there is one, else the PlayerConfig of the config bundle.
    /// </summary>
    public static XmlDocument PlayerDoc
    {
        get
        {
            // Loaded once; later reads use the cached document.
            if (playerDoc == null)
            {
                playerDoc = new XmlDocument();
                if (File.Exists(FilePath)) playerDoc.Load(FilePath);
                else playerDoc.LoadXml(ManaReso.Load<TextAsset>("PlayerConfig", Folder.Config).text);
            }
            return playerDoc;
        }
        set
        {
            playerDoc = value;
        }
    }

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "PlayerConfig.xml"); }
    }

    public static string GetPlayerString(string key)
    {
        // A missing element gives null, so reading its InnerText throws.
        return PlayerDoc.DocumentElement[key].InnerText;
    }

    /// <summary>
    /// Sets the value and saves the file.
    /// </summary>
    public static void SetPlayerString(string key, object value)
    {
        PlayerDoc.DocumentElement[key].InnerText = value.ToString();
        SaveXml();
    }

    public static void ResetPlayerConfig()
    {
        // Replaces the cache with the defaults without saving; the file keeps the old data until
        // the next save.
        PlayerDoc = new XmlDocument();
        PlayerDoc.LoadXml(ManaReso.Load<TextAsset>("PlayerConfig", Folder.Config).text);
    }

    public static void SaveXml()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        PlayerDoc.Save(FilePath);
    }
}
