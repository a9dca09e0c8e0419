public class ManaTutorial
{
    public static bool PayExempt;

    /// <summary>
    /// True while the player is in tutorial A.
    /// </summary>
    public static bool TutorialA
    {
        get { return ManaData.GetPlayerString("TutorialA") == "True"; }
    }
}
