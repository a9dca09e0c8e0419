/*
 * Runs the logo scene: Begin clears the Complete flag, and Finish stops async resource loading,
 * sets Complete, hides the main camera, builds the UI and loads scene index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Logo : MonoBehaviour
{
    public static bool Complete = false;

    public static GameObject Camera;

    public void Awake()
    {
        Camera = GameObject.Find("Main Camera");
    }

    public void Begin()
    {
        Complete = false;
    }

    public void Finish()
    {
        ManaReso.Instance.StopAsync();

        Complete = true;

        Camera.SetActive(false);

        ManaUI.InitialInstantiate();

        SceneManager.LoadScene(1);
    }
}
