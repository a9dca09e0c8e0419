using System;

public class ManaSign
{
    public static DateTime SignTime { get { throw new NotImplementedException("Coins, skills, sign-in and visits"); } }
    public static void Get() { throw new NotImplementedException("Coins, skills, sign-in and visits"); }
}
