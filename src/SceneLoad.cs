/*
 * LoadScene advances the shared index and loads that build scene, GameOverLoadScene reloads the
 * recorded index, and SceneFade only fires the Scene Change trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoad : MonoBehaviour
{
    public Animator animator;
    public void LoadScene()
    {
        SceneDetector.scene++;
        SceneManager.LoadScene(SceneDetector.scene);
    }
    public void GameOverLoadScene()
    {
        SceneManager.LoadScene(SceneDetector.scene);
    }
    public void SceneFade()
    {
        animator.SetTrigger("Scene Change");
    }
}
