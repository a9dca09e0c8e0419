using System;
using System.Collections.Generic;
using UnityEngine;

public class FlowerInfo
{
    public int ID_;
    public Sprite Icon;
    public UIPartical UIPartical;
}

public class UIPartical
{
    public Animator Animator;
}

public class ManaGarden : Regist
{
    public static Dictionary<int, FlowerInfo> FlowerInfoDic = new Dictionary<int, FlowerInfo>();
    public static bool MiniLock;
    public static int MyFlowerSpec { get { throw new NotImplementedException("Garden and mini game"); } }
    public static void UnlockSlot() { throw new NotImplementedException("Garden and mini game"); }
    public static void RetriveFlower() { throw new NotImplementedException("Garden and mini game"); }
    public static void RetriveFlowerAll() { throw new NotImplementedException("Garden and mini game"); }
}
