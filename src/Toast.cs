/// <summary>
/// Adds nothing to Regist; it inherits the registration flag and the empty hooks.
/// </summary>
public class Toast : Regist
{
}
