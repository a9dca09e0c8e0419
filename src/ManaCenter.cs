using System;
using System.Collections.Generic;
using UnityEngine.Events;

public class Skill
{
    public SkillStatus ItemStatus;
}

public class ManaCenter
{
    public static List<Skill> SkillList = new List<Skill>();
    public static float SkillPerson { get { throw new NotImplementedException("Coins, skills, sign-in and visits"); } }
    public static float SkillCoinPerson { get { throw new NotImplementedException("Coins, skills, sign-in and visits"); } }
    public static void Pay(string tip, int cost, Current current, UnityAction action, bool refund) { throw new NotImplementedException("Coins, skills, sign-in and visits"); }
    public static void Download(string id) { throw new NotImplementedException("Servers"); }
}
