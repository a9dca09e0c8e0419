/*
 * Caches loaded assets by name, pools inactive instances by object name and indexes descendants of
 * handed-out instances by name, so other code can reach an object with one string. Assets come
 * through Bundle, either at once through Load or through actions queued by AddAsyncLoad that
 * Update runs four a frame. Get with a folder takes a pooled instance or instantiates the cached
 * prefab, then records its descendants in TraDic. Get(name) and the SetActive, SetText and button
 * helpers read TraDic. All the maps are static and keyed only by name, so a later entry with a
 * name already present replaces the earlier one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ManaReso : MonoBehaviour
{
    public static ManaReso Instance;

    /// <summary>
    /// The objects that Get(name) finds: the descendants of every instance handed out.
    /// </summary>
    public static Dictionary<string, Transform> TraDic = new Dictionary<string, Transform>();
    /// <summary>
    /// Keyed by name alone, whatever the folder or type, so two assets with one name in different
    /// folders share an entry.
    /// </summary>
    private static Dictionary<string, Object> ObjDic = new Dictionary<string, Object>();
    /// <summary>
    /// Inactive instances keyed by the GameObject's name when Save ran; Get takes from the front of
    /// each list.
    /// </summary>
    private static Dictionary<string, List<Transform>> PoolDic = new Dictionary<string, List<Transform>>();
    /// <summary>
    /// Queued loads, run first in, first out by Update; StopAsync drops those not yet run.
    /// </summary>
    private static List<UnityAction> AsyncList = new List<UnityAction>();

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A few queued loads a frame.
    /// </summary>
    public void Update()
    {
        // At most four actions a frame, so ten queued loads take frames of 4, 4 and 2; an action
        // queued by a callback joins the end and can run in the same frame if the count allows.
        for (int i = 0; i < 4 && AsyncList.Count > 0; i++)
        {
            // Removed before it runs, so an action that throws is dropped, not retried next frame.
            UnityAction action = AsyncList[0];
            AsyncList.RemoveAt(0);
            action();
        }
    }

    public void StopAsync()
    {
        AsyncList.Clear();
    }

    public static void AddAsyncLoad<T>(string name, Folder folder, UnityAction callback = null)
    {
        AsyncList.Add(() =>
        {
            // Overwrites any cached entry for the name, with null when the request's asset is
            // null; Load treats that null as a miss and loads again.
            ObjDic[name] = Bundle.LoadAsync<T>(name, folder).asset;
            if (callback != null) callback();
        });
    }

    /// <summary>
    /// Fills the pool with count instances of the prefab.
    /// </summary>
    public static void AddAsyncLoad(string name, int count, Folder folder, ObjType type, bool ui, bool overlay)
    {
        AsyncList.Add(() =>
        {
            Object prefab = Bundle.LoadAsync<GameObject>(name, folder).asset;
            ObjDic[name] = prefab;
            // A null prefab is cached but yields no instances.
            for (int i = 0; prefab != null && i < count; i++)
            {
                // Save deactivates each new instance and adds it to the pool under its object
                // name.
                Save(Instantiate((GameObject)prefab), false);
            }
        });
    }

    public static T Load<T>(string name, Folder folder, ObjType type = ObjType.Null) where T : Object
    {
        Object obj;
        // A cached null counts as a miss, and Unity's == also makes a destroyed Object equal null,
        // so either case is loaded again and re-cached.
        if (!ObjDic.TryGetValue(name, out obj) || obj == null)
        {
            obj = Bundle.Load<T>(name, folder);
            ObjDic[name] = obj;
        }
        // The cast throws when the name was cached as another type, as Load<Sprite>("x") after
        // Load<TextAsset>("x"); a null entry casts to null.
        return (T)obj;
    }

    public static Sprite LoadSprite(string name, Folder folder)
    {
        return Load<Sprite>(name, folder);
    }

    public static Transform Get(string name)
    {
        // Throws KeyNotFoundException for a name not yet indexed; Save leaves entries in place, so
        // a name can still point at a pooled object.
        return TraDic[name];
    }

    public static T Get<T>(string name)
    {
        return Get(name).GetComponent<T>();
    }

    /// <summary>
    /// An instance from the pool, or a new one, under parent; its descendants go into TraDic.
    /// </summary>
    public static Transform Get(string name, Folder folder, bool worldPositionStays, Transform parent, bool overlay, ObjType type, UnityAction callback = null)
    {
        List<Transform> pool;
        Transform tra;
        // Pooled instances are reused oldest first; a missing or empty pool falls through to a
        // fresh instance of the cached prefab.
        if (PoolDic.TryGetValue(name, out pool) && pool.Count > 0)
        {
            tra = pool[0];
            pool.RemoveAt(0);
        }
        else
        {
            tra = Instantiate(Load<GameObject>(name, folder)).transform;
        }
        // The one-argument SetParent keeps the world position.
        tra.SetParent(parent);
        tra.gameObject.SetActive(true);
        // Only the descendants are indexed, not tra itself; with two instances of one prefab,
        // Get(name) finds the later one.
        AddChildren(tra, TraDic);
        return tra;
    }

    /// <summary>
    /// Every descendant of tra under its name.
    /// </summary>
    public static void AddChildren(Transform tra, Dictionary<string, Transform> dic)
    {
        for (int i = 0; i < tra.childCount; i++)
        {
            // Depth first, each child before its own children: for A with children B (which holds
            // C) and D, the order is B, C, D, and a later duplicate name wins.
            dic[tra.GetChild(i).name] = tra.GetChild(i);
            AddChildren(tra.GetChild(i), dic);
        }
    }

    /// <summary>
    /// Puts an instance back in its pool.
    /// </summary>
    public static void Save(GameObject go, bool worldPositionStays)
    {
        // The transform keeps its parent; only its active state changes.
        go.SetActive(false);
        if (!PoolDic.ContainsKey(go.name)) PoolDic[go.name] = new List<Transform>();
        PoolDic[go.name].Add(go.transform);
    }

    public static void SetActive(string name, bool active)
    {
        Get(name).gameObject.SetActive(active);
    }

    public static void SetText(string name)
    {
        // The text is the entry under the object's own name in Language's UI table.
        SetText(name, Language.GetStr("UI", name));
    }

    public static void SetText(string name, string text)
    {
        Get<Text>(name).text = text;
    }

    public static void AddButtonEvent(string name, UnityAction action)
    {
        Get<Button>(name).AddButtonEvent(action);
    }

    public static void SetButtonEvent(string name, UnityAction action)
    {
        Get<Button>(name).SetButtonEvent(action);
    }
}
