/*
 * Sets itself as the static Player on Awake and maps the name of every descendant of its transform
 * to that Transform in ChildDic.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManaPlayer : MonoBehaviour
{
    public static ManaPlayer Player;

    public Dictionary<string, Transform> ChildDic = new Dictionary<string, Transform>();

    public void Awake()
    {
        Player = this;
        ManaReso.AddChildren(transform, ChildDic);
    }
}
