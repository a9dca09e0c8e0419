/*
 * Runs delayed callbacks as coroutines on the instance that Awake stores in the static Instance.
 */
using System;
using UnityEngine;

public class Auxiliary : MonoBehaviour
{
    public static Auxiliary Instance;

    public void Awake()
    {
        Instance = this;
    }

    public void DelayCall(Action callback, float delay)
    {
        StartCoroutine(global::DelayCall.Call(callback, delay));
    }
}
