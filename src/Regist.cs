using UnityEngine;

public class Regist : MonoBehaviour
{
    private bool registed;

    /// <summary>
    /// True when already registered; otherwise marks it and returns false.
    /// </summary>
    public virtual bool RegistImmed()
    {
        if (registed) return true;
        registed = true;
        return false;
    }

    public virtual void Instantiate()
    {
    }

    public virtual void RegistValueA()
    {
    }

    public virtual void TutorialToRegular()
    {
    }
}
