/*
 * Keeps the low-light sound object active only while this object's LightTimer has soundChange or
 * less left and the game is not paused.
 */
using UnityEngine;

public class LightSound : MonoBehaviour
{
    private float lightTime;
    public float soundChange;
    public GameObject lowSound;
    public GameObject pause;
    void Update()
    {
        lightTime = GetComponent<LightTimer>().lightTime;
        if(lightTime <= soundChange && pause.GetComponent<PauseMenu>().gamePaused == false)
        {
            lowSound.SetActive(true);
        }else
        {
            lowSound.SetActive(false);
        }
    }
}
