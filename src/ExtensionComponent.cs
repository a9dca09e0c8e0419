/*
 * Static helper that adds a component of type T to a transform's object.
 */
using UnityEngine;

public class ExtensionComponent
{
    public static T AddComponent<T>(Transform tra) where T : Component
    {
        return tra.gameObject.AddComponent<T>();
    }
}
