/*
 * Pairs every registered Text label with its page and id, so that switching language rewrites all
 * of them and stores the choice in player data.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class LanStr
{
    public string Page;
    public string ID;

    public LanStr(string page, string id)
    {
        Page = page;
        ID = id;
    }
}

public class ManaLan
{
    public static Lan CurrentLan;

    private static Dictionary<Text, LanStr> TextDic = new Dictionary<Text, LanStr>();

    /// <summary>
    /// The text is set now and again on each switch of language.
    /// </summary>
    public static void Add(Text text, LanStr lanStr)
    {
        // Indexer write, so registering a label again replaces its entry instead of throwing.
        TextDic[text] = lanStr;
        text.text = Language.GetStr(lanStr.Page, lanStr.ID);
    }

    public static void SwitchLanguage(Lan lan)
    {
        Language.SwitchLanguage(lan);
        foreach (KeyValuePair<Text, LanStr> pair in TextDic)
        {
            pair.Key.text = Language.GetStr(pair.Value.Page, pair.Value.ID);
        }
        ManaData.SetPlayerString("Language", lan);
    }
}
