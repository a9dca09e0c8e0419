using System;

public class ManaVisit
{
    public static bool LoadComplete;
    public static bool TweenComplete;
    public static int Cost { get { throw new NotImplementedException("Coins, skills, sign-in and visits"); } }
    public static float CoolTime { get { throw new NotImplementedException("Coins, skills, sign-in and visits"); } }
    public static void GetArchive() { throw new NotImplementedException("Coins, skills, sign-in and visits"); }
    public static void Enter() { throw new NotImplementedException("Coins, skills, sign-in and visits"); }
    public static void Exit() { throw new NotImplementedException("Coins, skills, sign-in and visits"); }
}
