using UnityEngine;
using UnityEngine.SceneManagement;

public class Initializer : MonoBehaviour
{
    public static Initializer Instance;

    public bool DebugMode;

    public void Awake()
    {
        Instance = this;
        SceneManager.sceneLoaded += (scene, mode) => { RegistAll(); };
    }

    /// <summary>
    /// In phases: every RegistImmed, then every Instantiate, then every RegistValueA. Objects
    /// that the Instantiate phase brings in are registered before the last phase.
    /// </summary>
    public static void RegistAll()
    {
        foreach (Regist regist in FindObjectsOfType<Regist>()) regist.RegistImmed();
        foreach (Regist regist in FindObjectsOfType<Regist>()) regist.Instantiate();
        foreach (Regist regist in FindObjectsOfType<Regist>()) regist.RegistImmed();
        foreach (Regist regist in FindObjectsOfType<Regist>()) regist.RegistValueA();
    }
}
