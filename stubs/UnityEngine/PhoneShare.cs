// Plain stand-in for the phone's share service (not a phone): what is shared is written on
// standard output.
using System;

public class PhoneShare
{
    public static void Share(string text)
    {
        Console.WriteLine("share: " + text);
    }
}
