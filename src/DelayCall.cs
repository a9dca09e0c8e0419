/*
 * Coroutine that waits the given seconds, then invokes the callback once.
 */
using System;
using System.Collections;
using UnityEngine;

public class DelayCall : MonoBehaviour
{
    public static IEnumerator Call(Action callback, float delay)
    {
        yield return new WaitForSeconds(delay);
        callback();
    }
}
