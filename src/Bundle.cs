/*
 * Loads seven asset bundles from the platform's streaming-assets folder at startup and serves
 * assets out of them by folder and name. Awake registers the singleton and starts a coroutine that
 * fetches the bundles one after another, filling the static bundle fields. Between fetches it
 * queues object and asset preloads with ManaReso, each batch after the bundles it names have
 * arrived, and at the end it sets Complete. Load and LoadAsync then map a Folder value to one
 * bundle. In debug mode Load searches object lists assigned in the Inspector instead, so those
 * lists must be filled there.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Bundle : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The static Load reads the debug lists through it, so calling Load in debug
    /// mode before this component has woken fails.
    /// </summary>
    public static Bundle Instance;
    /// <summary>
    /// Turns true once every bundle fetch has finished, including fetches that failed and only
    /// logged an error, so it does not promise that every bundle field is set.
    /// </summary>
    public static bool Complete;

    /// <summary>
    /// Each bundle field stays null until its coroutine succeeds. A failed download leaves it null,
    /// and a later Load or LoadAsync on that folder then throws a NullReferenceException.
    /// </summary>
    public static AssetBundle Atlas;
    public static AssetBundle UI;
    public static AssetBundle Effect;
    public static AssetBundle Audio;
    public static AssetBundle Scene;
    public static AssetBundle Config;
    public static AssetBundle Discard; //可丢弃

    //调试模式Item
    public List<UnityEngine.Object> UiList;
    /// <summary>
    /// These lists are the debug-mode sources for Load, matched by object name against goName. Each
    /// list is searched front to back, so when two entries share a name the first one wins.
    /// </summary>
    public List<UnityEngine.Object> AtlasList;
    public List<UnityEngine.Object> EffectList;
    public List<UnityEngine.Object> AudioList;
    public List<UnityEngine.Object> SceneList;
    public List<UnityEngine.Object> ConfigList;
    public List<UnityEngine.Object> DiscardList;

    public void Awake()
    {
        Instance = this;
        //加载所有资源
        UnityAction action = () =>
        {
            Complete = true;
        };

        // Bundles are fetched even in debug mode; only the ManaReso queueing inside ILoadAll is
        // skipped then.
        LoadAll(action);
    }

    /// <summary>
    /// Returns the asset named goName from the list or bundle that matches folder. In debug mode a
    /// name with no match falls through to the final throw, and a matching entry of another type
    /// makes the cast throw InvalidCastException. Outside debug mode, LoadAsset returns null for a
    /// name the bundle lacks rather than throwing.
    /// </summary>
    public static T Load<T>(string goName, Folder folder) where T : UnityEngine.Object
    {
        if (Initializer.Instance.DebugMode)
        {
            if (folder == Folder.UI)
            {
                for (int i = 0; i < Instance.UiList.Count; i++)
                {
                    if (Instance.UiList[i].name == goName)
                    {
                        return (T)Instance.UiList[i];
                    }
                }
            }
            else if (folder == Folder.Audio)
            {
                for (int i = 0; i < Instance.AudioList.Count; i++)
                {
                    if (Instance.AudioList[i].name == goName)
                    {
                        return (T)Instance.AudioList[i];
                    }
                }
            }
            else if (folder == Folder.Config)
            {
                for (int i = 0; i < Instance.ConfigList.Count; i++)
                {
                    if (Instance.ConfigList[i].name == goName)
                    {
                        return (T)Instance.ConfigList[i];
                    }
                }
            }
            else if (folder == Folder.Effect)
            {
                for (int i = 0; i < Instance.EffectList.Count; i++)
                {
                    if (Instance.EffectList[i].name == goName)
                    {
                        return (T)Instance.EffectList[i];
                    }
                }
            }
            else if (folder == Folder.Scene)
            {
                for (int i = 0; i < Instance.SceneList.Count; i++)
                {
                    if (Instance.SceneList[i].name == goName)
                    {
                        return (T)Instance.SceneList[i];
                    }
                }
            }
            else if (folder == Folder.Atlas)
            {
                for (int i = 0; i < Instance.AtlasList.Count; i++)
                {
                    if (Instance.AtlasList[i].name == goName)
                    {
                        return (T)Instance.AtlasList[i];
                    }
                }
            }
            else if (folder == Folder.Discard)
            {
                for (int i = 0; i < Instance.DiscardList.Count; i++)
                {
                    if (Instance.DiscardList[i].name == goName)
                    {
                        return (T)Instance.DiscardList[i];
                    }
                }
            }
        }
        else
        {
            // Outside debug mode the bundle must already have been set by ILoadAll; a call made
            // before then dereferences a null bundle.
            if (folder == Folder.UI)
            {
                return UI.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Audio)
            {
                return Audio.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Config)
            {
                return Config.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Effect)
            {
                return Effect.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Scene)
            {
                return Scene.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Atlas)
            {
                return Atlas.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Discard)
            {
                return Discard.LoadAsset<T>(goName);
            }
        }

        // Reached for a Folder value with no branch, or in debug mode when no list entry carries
        // the name.
        throw new Exception();
    }

    /// <summary>
    /// Starts an asynchronous load and returns the request for the caller to wait on. Unlike Load
    /// it ignores DebugMode, so it always needs the bundles, and an unmatched folder throws.
    /// </summary>
    public static AssetBundleRequest LoadAsync<T>(string goName, Folder folder)
    {
        if (folder == Folder.UI)
        {
            return UI.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Audio)
        {
            return Audio.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Config)
        {
            return Config.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Effect)
        {
            return Effect.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Scene)
        {
            return Scene.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Atlas)
        {
            return Atlas.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Discard)
        {
            return Discard.LoadAssetAsync<T>(goName);
        }

        throw new Exception();
    }

    public static string GetStreamPath()
    {
        if (Application.isEditor)
        {
            return "file://" + Application.streamingAssetsPath + "/Bundle/Windows/";
        }
        else if (Application.isWebPlayer)
        {
            // Keeps the page URL up to its last slash and looks for StreamingAssets beside the
            // page.
            return Application.absoluteURL.Substring(0, Application.absoluteURL.LastIndexOf('/')) + "/StreamingAssets/Bundle/Windows/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "file://" + Application.streamingAssetsPath + "/Bundle/IOS/";
        }
        else if (Application.isMobilePlatform || Application.isConsolePlatform)
        {
            return Application.streamingAssetsPath + "/Bundle/Android/";
        }
        else
        {
            return "file://" + Application.streamingAssetsPath + "/Bundle/Windows/";
        }
    }

    /// <summary>
    /// StartCoroutine needs an active MonoBehaviour instance. The callback runs once, at the end of
    /// ILoadAll.
    /// </summary>
    public void LoadAll(UnityAction callback)
    {
        StartCoroutine(ILoadAll(callback));
    }

    /// <summary>
    /// Fetches the bundles strictly in sequence (config, discard, ui, scene, audio, atlas, effect),
    /// yielding on each download. Each preload batch is queued only after the bundles it names are
    /// assigned. Moving a batch above its fetch would queue names from a bundle that has not loaded
    /// yet.
    /// </summary>
    public static IEnumerator ILoadAll(UnityAction callback)
    {
        yield return LoadConfig();
        // Queued as soon as the config bundle arrives. Its callback assigns ManaData.PlayerDoc to
        // itself, which does nothing for a field and has an effect only through a property's
        // accessors.
        ManaReso.AddAsyncLoad<TextAsset>("PlayerConfig", Folder.Config, () => { ManaData.PlayerDoc = ManaData.PlayerDoc; });

        yield return LoadDiscard();
        yield return LoadUI();

        // Skipped when Logo has already completed or in debug mode; in debug mode Load reads the
        // Inspector lists instead.
        if (!Logo.Complete && !Initializer.Instance.DebugMode)
        {
            ManaReso.AddAsyncLoad("Canvas", 1, Folder.UI, ObjType.Canvas, false, false);
            ManaReso.AddAsyncLoad("GroupA", 1, Folder.UI, ObjType.GroupA, true, false);
            ManaReso.AddAsyncLoad("GroupB", 1, Folder.UI, ObjType.GroupB, true, false);
            ManaReso.AddAsyncLoad("GroupC", 1, Folder.UI, ObjType.GroupC, true, false);
            ManaReso.AddAsyncLoad("GroupD", 1, Folder.UI, ObjType.GroupD, true, false);
            ManaReso.AddAsyncLoad("EventSystem", 1, Folder.UI, ObjType.EventSystem, false, false);
            ManaReso.AddAsyncLoad("MainCamera", 1, Folder.UI, ObjType.MainCamera, false, false);
            ManaReso.AddAsyncLoad("SkillItem", 31, Folder.UI, ObjType.SkillItem, true, false);
            ManaReso.AddAsyncLoad("SignItem", 21, Folder.UI, ObjType.SignItem, true, false);
            ManaReso.AddAsyncLoad("FlowerItem", 17, Folder.UI, ObjType.FlowerItem, true, false);
            ManaReso.AddAsyncLoad("AchieveItem", 2, Folder.UI, ObjType.AchieveItem, true, false);
        }

        yield return LoadScene();

        // Garden reads the Discard bundle, which was fetched earlier, so it can sit in the scene
        // batch.
        if (!Logo.Complete && !Initializer.Instance.DebugMode)
        {
            ManaReso.AddAsyncLoad("Flower", 9, Folder.Scene, ObjType.Flower, false, false);
            ManaReso.AddAsyncLoad("Page", 2, Folder.Scene, ObjType.Page, false, false);
            ManaReso.AddAsyncLoad("Garden", 1, Folder.Discard, ObjType.Garden, false, false);
        }

        yield return LoadAudio();

        // This batch mixes Config, Audio, Scene and UI names, so it has to wait until audio, the
        // last of those bundles, has loaded.
        if (!Logo.Complete && !Initializer.Instance.DebugMode)
        {
            ManaReso.AddAsyncLoad("Music", 1, Folder.Audio, ObjType.Music, false, false);
            ManaReso.AddAsyncLoad<TextAsset>("skill_config", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("pack_config", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("ability_config", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("achieve_config", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("visit_config", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("award_config", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("flower_config", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("offline_config", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("signin_config", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("English", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("ChineseSimplified", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("ChineseTraditional", Folder.Config);
            ManaReso.AddAsyncLoad<AudioClip>("BtnClip", Folder.Audio);
            ManaReso.AddAsyncLoad<AudioClip>("SkillClip", Folder.Audio);
            ManaReso.AddAsyncLoad<AudioClip>("ErrorClip", Folder.Audio);
            ManaReso.AddAsyncLoad<AudioClip>("DropClip", Folder.Audio);
            ManaReso.AddAsyncLoad<AudioClip>("CloseClip", Folder.Audio);
            ManaReso.AddAsyncLoad<AudioClip>("FlowerClip", Folder.Audio);
            ManaReso.AddAsyncLoad<AudioClip>("BubbleClip", Folder.Audio);
            ManaReso.AddAsyncLoad<AudioClip>("CurrentClip", Folder.Audio);
            ManaReso.AddAsyncLoad<AudioClip>("MiniEndClip", Folder.Audio);
            ManaReso.AddAsyncLoad<TextAsset>("stand_tex", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("stand_ske", Folder.Config);
            ManaReso.AddAsyncLoad<Texture2D>("stand_texture", Folder.Scene);
            ManaReso.AddAsyncLoad<TextAsset>("Closet_tex", Folder.Config);
            ManaReso.AddAsyncLoad<TextAsset>("Closet_ske", Folder.Config);
            ManaReso.AddAsyncLoad<Texture2D>("Closet_texture", Folder.Scene);
            ManaReso.AddAsyncLoad<Sprite>("4大技能1", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("4大技能2", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("4大技能3", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("4大技能4", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("4大技能1副", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("4大技能2副", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("4大技能3副", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("4大技能4副", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("红-公园", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("红-彩虹", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("红-樱花树", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("红-灌木", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("红-黄莺鸟", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("绿-免费金币", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("绿-繁花似锦", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("绿-金币包1", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("绿-金币包2", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("绿-金币包3", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("蓝-中级包", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("蓝-免费钻", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("蓝-高级包", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("蓝-初级包", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("蓝-中量钻石", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("蓝-大量钻石", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("蓝-小量钻石", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("黄-白蝴蝶", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("黄-紫蝴蝶", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("黄-红蝴蝶", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("黄-蓝蝴蝶", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("黄-黄蝴蝶", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("黄-白色蜜蜂", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("黄-紫色蜜蜂", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("黄-红色蜜蜂", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("黄-蓝色蜜蜂", Folder.UI);
            ManaReso.AddAsyncLoad<Sprite>("黄-黄色蜜蜂", Folder.UI);

            // The bound is exclusive, so this queues Flower1 through Flower27: 27 sprites from the
            // Scene bundle.
            for (int i = 1; i < 28; i++)
            {
                ManaReso.AddAsyncLoad<Sprite>("Flower" + i, Folder.Scene);
            }
        }

        // Nothing is queued from the atlas or effect bundles, so they are fetched last.
        yield return LoadAtlas();
        yield return LoadEffect();

        // Runs whether or not each download succeeded, since failures were only logged.
        if (callback != null)
        {
            callback();
        }
    }

    public static IEnumerator LoadUI()
    {
        WWW www = new WWW(GetStreamPath() + "ui");
        yield return www;
        // An empty or null error string means the download succeeded.
        if (string.IsNullOrEmpty(www.error))
        {
            UI = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    /// <summary>
    /// Same pattern for the atlas file, fetched second to last in ILoadAll.
    /// </summary>
    public static IEnumerator LoadAtlas()
    {
        WWW www = new WWW(GetStreamPath() + "atlas");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Atlas = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    public static IEnumerator LoadAudio()
    {
        WWW www = new WWW(GetStreamPath() + "audio");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Audio = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    /// <summary>
    /// Fetched first in ILoadAll, because the player config queued right after it reads from this
    /// bundle.
    /// </summary>
    public static IEnumerator LoadConfig()
    {
        WWW www = new WWW(GetStreamPath() + "config");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Config = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    /// <summary>
    /// Fetched last. Effect stays null until this finishes, so Load on Folder.Effect before
    /// Complete turns true throws.
    /// </summary>
    public static IEnumerator LoadEffect()
    {
        WWW www = new WWW(GetStreamPath() + "effect");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Effect = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    public static IEnumerator LoadScene()
    {
        WWW www = new WWW(GetStreamPath() + "scene");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Scene = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    /// <summary>
    /// Fetched before UI, and well before the Garden preload that reads from it.
    /// </summary>
    public static IEnumerator LoadDiscard()
    {
        WWW www = new WWW(GetStreamPath() + "discard");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Discard = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }

}
