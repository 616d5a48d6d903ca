/*
 * When the Player enters this trigger, it starts the scene-change fade and resets the shared
 * respawn point to (0,0) for the next scene's Respawn.
 */
using UnityEngine;

public class NextScene : MonoBehaviour
{
    public SceneLoad sceneLoad;
    public CheckChecker cC;
    void Start() {
        cC = GameObject.FindGameObjectWithTag("CheckChecker").GetComponent<CheckChecker>();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            sceneLoad.SceneFade(); 
            cC.respawnPos = new Vector2(0,0);
        }
    }
}
