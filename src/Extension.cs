/*
 * Small helpers on Unity types: adding a Regist that registers at once, toggling active state,
 * wiring button listeners, moving a transform along one axis, comparing floats within a tolerance
 * and parsing enum names.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public static class Extension
{
    /// <summary>
    /// Adds the Regist and registers it at once.
    /// </summary>
    public static T AddScript<T>(Transform tra) where T : Regist
    {
        T script = tra.gameObject.AddComponent<T>();
        script.RegistImmed();
        return script;
    }

    public static void SetActive(this Component comp, bool active)
    {
        comp.gameObject.SetActive(active);
    }

    public static void SetButtonEvent(this Button button, UnityAction action)
    {
        // Clears earlier listeners so only this action runs on click; AddButtonEvent stacks them
        // instead.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(action);
    }

    public static void AddButtonEvent(this Button button, UnityAction action)
    {
        button.onClick.AddListener(action);
    }

    public static void SetX(this Transform tra, float x)
    {
        tra.position = new Vector3(x, tra.position.y, tra.position.z);
    }

    public static void SetY(this Transform tra, float y)
    {
        tra.position = new Vector3(tra.position.x, y, tra.position.z);
    }

    /// <summary>
    /// Inclusive: 1.0 against 1.04 with tolerance 0.05 is equal.
    /// </summary>
    public static bool Equal(this float value, float target, float tolerance)
    {
        return Math.Abs(value - target) <= tolerance;
    }

    public static T ToEnum<T>(this string str)
    {
        // Throws on a name that T does not define.
        return (T)Enum.Parse(typeof(T), str);
    }
}
