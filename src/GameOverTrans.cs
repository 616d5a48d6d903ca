/*
 * Once the player's LightTimer reaches 0 percent, sets the animator's Game Overed flag every
 * frame; gameOvered is never cleared here. GameOverFade loads the scene named GameOver.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverTrans : MonoBehaviour
{
    public Animator animator;
    public bool gameOvered;
    public GameObject playerCollider;
    // Update is called once per frame
    void Update()
    {
        if(playerCollider.GetComponent<LightTimer>().lightPercent <= 0)  
        {
            gameOvered = true;                
        }
        animator.SetBool("Game Overed", gameOvered);
    }
    public void GameOverFade()
    {
        SceneManager.LoadScene("GameOver");
    }
    
}
