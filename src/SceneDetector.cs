/*
 * Stores the active scene's build index in a static field at Start, which SceneLoad uses to choose
 * scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneDetector : MonoBehaviour
{
    public static int scene;

    void Start() 
    {
        scene = SceneManager.GetActiveScene().buildIndex;
    }

    void Update()
    {
    }
}
