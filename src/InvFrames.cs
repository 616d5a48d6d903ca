/*
 * While the player's LightTimer has isHit set, toggles the sprite every flashTime seconds until
 * the invulnerability countdown ends. That end clears isHit, restarts the countdown and shows the
 * sprite.
 */
using UnityEngine;

public class InvFrames : MonoBehaviour
{
    public float invTime;
    public float flashTime;
    public float flashCount;
    /// <summary>
    /// The first countdown lasts 3 seconds; later ones restart from invTime.
    /// </summary>
    private float invCount = 3f;
    private SpriteRenderer sr;
    public GameObject player;
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(player.GetComponent<LightTimer>().isHit) {
            invCount -= Time.deltaTime;
            if(!sr.enabled) {
                flashCount -= Time.deltaTime;
                if(flashCount <= 0) {
                    sr.enabled = true;
                    flashCount = flashTime;
                }
            }
            // This runs after the block above, so a frame that turns the sprite back on also
            // subtracts from the freshly reset flashCount.
            if(sr.enabled) {
                flashCount -= Time.deltaTime;
                if(flashCount <= 0) {
                    sr.enabled = false;
                    flashCount = flashTime;
                }
            }
            if(invCount <= 0) {
                player.GetComponent<LightTimer>().isHit = false;
                invCount = invTime;
                sr.enabled = true;
            }
        }
    }
}
