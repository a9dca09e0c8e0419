using System;
using System.Collections.Generic;
using UnityEngine;

public class Award
{
    public static bool FlowerLock = true;
    public static int FlowerID;
    public static string Info { get { throw new NotImplementedException("Garden and mini game"); } }
}

public class MiniItem
{
    public Transform FlowerIcon;
    public void Retrieve() { throw new NotImplementedException("Garden and mini game"); }
}

public class ManaMiniGame : Regist
{
    public static bool Pause;
    public static bool GameA;
    public static bool GameB;
    public static List<MiniItem> OpList = new List<MiniItem>();
    public static List<MiniItem> FadeList = new List<MiniItem>();
    public static List<MiniItem> IdleList = new List<MiniItem>();
    public static void GameEnter() { throw new NotImplementedException("Garden and mini game"); }
    public static void GamePrepare() { throw new NotImplementedException("Garden and mini game"); }
    public static void GameEnd() { throw new NotImplementedException("Garden and mini game"); }
    public static void Operate(OpType type) { throw new NotImplementedException("Garden and mini game"); }
    public static void Operate(int button, int slot) { throw new NotImplementedException("Garden and mini game"); }
}
