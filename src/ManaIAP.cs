public class ManaIAP
{
    /// <summary>
    /// Shares the share URL through the phone's share service.
    /// </summary>
    public static void Share()
    {
        PhoneShare.Share(Language.GetShareUrl());
    }
}
