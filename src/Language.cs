/*
 * Loads one of three language XML texts into a shared XmlDocument, looks strings up in it by page
 * and id, and offers font helpers. Initialize picks the language from saved player data or the
 * system language and marks the matching language button; SwitchLanguage later swaps the document.
 * GetStr runs Initialize itself when no document is loaded yet, so lookups work before explicit
 * setup.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class Language
{
    public static XmlDocument xml = null;

    private static Font defaultFont = null;
    public static Font font = null;

    public enum Enabled
    {
        English,
        ChineseSimplified,
        ChineseTraditional,
    }
    public static string[] availableArr = {Enabled.ChineseSimplified.ToString(),
		Enabled.English.ToString(),
		Enabled.ChineseTraditional.ToString()};

    private static SystemLanguage defaultLan = SystemLanguage.English;
    public static string lan = SystemLanguage.English.ToString(); //语言
    public static string lanForUI = SystemLanguage.English.ToString(); //语言

    public enum LangType
    { Public }

    public static Dictionary<Lan, TextAsset> LanguageDic = new Dictionary<Lan, TextAsset>();

    public static void Initialize()
    {
        // When this yields Lan.None, the system language decides below.
        ManaLan.CurrentLan = ManaData.GetPlayerString("Language").ToEnum<Lan>();

        // Dictionary.Add throws on a repeated key, so Initialize can only succeed once per run.
        LanguageDic.Add(Lan.English, ManaReso.Load<TextAsset>("English", Folder.Config));
        LanguageDic.Add(Lan.ChineseSimplified, ManaReso.Load<TextAsset>("ChineseSimplified", Folder.Config));
        LanguageDic.Add(Lan.ChineseTraditional, ManaReso.Load<TextAsset>("ChineseTraditional", Folder.Config));
        // Simplified or traditional Chinese systems get that language; every other system language
        // falls back to English.
        if (ManaLan.CurrentLan == Lan.None)
        {
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                ManaLan.CurrentLan = Lan.ChineseSimplified;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                ManaLan.CurrentLan = Lan.ChineseTraditional;
            }
            else
            {
                ManaLan.CurrentLan = Lan.English;
            }
        }

        var lan = LanguageDic[ManaLan.CurrentLan];
        xml = new XmlDocument();
        xml.LoadXml(lan.text);

        // The current language's button is disabled and colored orange, while the other two stay
        // clickable in light gray.
        if (ManaLan.CurrentLan == Lan.English)
        {
            ManaReso.Get<Button>("L_TraChi").interactable = true;
            ManaReso.Get<Button>("L_SimChi").interactable = true;
            ManaReso.Get<Button>("L_English").interactable = false;
            ManaReso.Get<Button>("L_TraChi").image.color = Shortcut.LightGray;
            ManaReso.Get<Button>("L_SimChi").image.color = Shortcut.LightGray;
            ManaReso.Get<Button>("L_English").image.color = Shortcut.Orange;
        }
        else if (ManaLan.CurrentLan == Lan.ChineseSimplified)
        {
            ManaReso.Get<Button>("L_TraChi").interactable = true;
            ManaReso.Get<Button>("L_SimChi").interactable = false;
            ManaReso.Get<Button>("L_English").interactable = true;
            ManaReso.Get<Button>("L_TraChi").image.color = Shortcut.LightGray;
            ManaReso.Get<Button>("L_SimChi").image.color = Shortcut.Orange;
            ManaReso.Get<Button>("L_English").image.color = Shortcut.LightGray;
        }
        else if (ManaLan.CurrentLan == Lan.ChineseTraditional)
        {
            ManaReso.Get<Button>("L_TraChi").interactable = false;
            ManaReso.Get<Button>("L_SimChi").interactable = true;
            ManaReso.Get<Button>("L_English").interactable = true;
            ManaReso.Get<Button>("L_TraChi").image.color = Shortcut.Orange;
            ManaReso.Get<Button>("L_SimChi").image.color = Shortcut.LightGray;
            ManaReso.Get<Button>("L_English").image.color = Shortcut.LightGray;
        }
    }

    /// <summary>
    /// Only reloads the document for the given language; the button states set in Initialize stay
    /// as they were.
    /// </summary>
    public static void SwitchLanguage(Lan lan)
    {
        ManaLan.CurrentLan = lan;
        var t = LanguageDic[lan];
        xml = new XmlDocument();
        xml.LoadXml(t.text);
    }

    public static bool initialized
    {
        get
        {
            return xml != null;
        }
    }
    public static void LoadFromResource()
    {
        xml = new XmlDocument();
    }

    public static void Load(Action callBack)
    {
    }

    /// <summary>
    /// Replaces each _$i_ marker with the i-th argument's ToString. For example "_$0_ of _$1_" with
    /// (3, 10) gives "3 of 10". Null or empty input returns an empty string.
    /// </summary>
    public static string GetReplacedText(string old, params object[] _replace)
    {
        if (old == string.Empty || old == null)
        {
            return string.Empty;
        }

        string tmp = old;
        for (int i = 0, l = _replace.Length; i < l; ++i)
        {
            tmp = tmp.Replace("_$" + i + "_", _replace[i].ToString());
        }

        return tmp;
    }

    /// <summary>
    /// Looks the id up under the page named by the enum value, so the default reads from
    /// lan/Public.
    /// </summary>
    public static string GetStr(string id, LangType type = LangType.Public)
    {
        return GetStr(type.ToString(), id);
    }

    /// <summary>
    /// 获取字符串
    /// </summary>
    /// <param name="page">用于区分不同语言用途，分类别</param>
    /// <param name="id">String字段</param>
    public static string GetStr(string page, string id)
    {
        // Reads lan/{page}/{id} and turns literal backslash-n pairs into real newlines. A missing
        // page leaves node null, so the exception is logged and the lookup ends with the
        // missing-topic text; a missing id reaches the same text, which is returned instead of
        // null so callers always get a string.
        if (xml == null)
            Initialize();
        try
        {
            XmlNode node = xml.SelectSingleNode("lan/" + page);
            XmlNode target = node.SelectSingleNode(id);
            if (target != null)
            {
                return target.InnerText.Replace("\\n", "\n");
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        string noStr = "Topic missing page[" + page + "] id[" + id + "]";
        Debug.LogError(noStr);

        return noStr;
    }

    /// <summary>
    /// Always reads from the simplified Chinese file regardless of the current language, using one
    /// page per platform: the editor and non-iOS mobile use Android, iPhone uses IOS, and any other
    /// player throws.
    /// </summary>
    public static string GetShareUrl()
    {
        var t = LanguageDic[Lan.ChineseSimplified];
        XmlDocument xml_ = new XmlDocument();
        xml_.LoadXml(t.text);
        var platform = "";
        if (Application.isEditor)
        {
            platform = "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platform = "IOS";
        }
        else if (Application.isMobilePlatform)
        {
            platform = "Android";
        }
        else
        {
            throw new Exception();
        }

        try
        {
            XmlNode node = xml_.SelectSingleNode("lan/" + platform);
            XmlNode target = node.SelectSingleNode("ShareUrl");
            if (target != null)
            {
                return target.InnerText.Replace("\\n", "\n");
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        string noStr = "Topic missing page[" + platform + "] id[" + "ShareUrl" + "]";
        Debug.LogError(noStr);
        return noStr;
    }


    #region 字体

    /// <summary>
    /// Falls back to a 20-point Arial OS font, created once and cached, while no document or font
    /// is set.
    /// </summary>
    public static Font GetFont()
    {
        if (xml == null || font == null)
        {
            if (defaultFont == null)
            {
                Debug.LogError("Language not init");
                defaultFont = Font.CreateDynamicFontFromOSFont("Arial", 20);
            }
            return defaultFont;
        }

        return font;
    }

    public static Font GetFont(Enabled font)
    {
        return null;
    }

    public static Font GetSystemFont()
    {
        return Font.CreateDynamicFontFromOSFont("Arial", 20);
    }

    public static Font GetNumberFont()
    {
        return null;
    }

    ///去系统语言，不是中国的都返回英语
    public static string GetSpecifiedLang()
    {
        string language = string.Empty;
        if (Application.systemLanguage.ToString() == SystemLanguage.ChineseSimplified.ToString())
        {
            language = SystemLanguage.Chinese.ToString();
        }
        else
        {
            language = Application.systemLanguage.ToString();
        }
        if (!isInEnabled(language))
        {
            language = defaultLan.ToString();
        }
        language = SystemLanguage.English.ToString();

        return language;
    }

    /// <summary>
    /// Matches the string exactly against the names of the Enabled enum, so "English" passes but
    /// "Chinese" does not.
    /// </summary>
    static bool isInEnabled(string value)
    {
        string[] supports = System.Enum.GetNames(typeof(Enabled));
        foreach (string item in supports)
        {
            if (value == item)
            {
                return true;
            }
        }

        return false;
    }

    #endregion


    /// <summary>
    /// Same test as initialized: true once any document has been created.
    /// </summary>
    public static bool IsLanguageInit()
    {
        return xml != null;
    }

    /// <summary>
    /// Builds the resource path from the lan field, giving XML/lan/English while lan keeps its
    /// initial value.
    /// </summary>
    public static string GetLanguagePath()
    {
        return "XML/lan/" + lan;
    }
}
