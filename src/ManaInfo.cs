public class ManaInfo
{
    /// <summary>
    /// Shows the text in J_Info for that many seconds.
    /// </summary>
    public static void Show(string text, float seconds)
    {
        ManaReso.SetText("J_Lab", text);
        ManaReso.Get("J_Info").TweenForCG();
        Auxiliary.Instance.DelayCall(() => { ManaReso.Get("J_Info").TweenBacCG(); }, seconds);
    }
}
