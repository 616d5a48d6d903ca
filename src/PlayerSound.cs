/*
 * Plays the hit sound when the player collides with an Enemy or Spike or enters an Enemy trigger,
 * unless LightTimer already has isHit set.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour
{
    public AudioSource hitSound;
    private bool alreadyLanded;
    // Update is called once per frame
    void Update()
    {
    }
    void OnCollisionEnter2D(Collision2D collision) 
    {
        // Contact is checked here only on enter, while LightTimer applies damage on stay.
        if(collision.gameObject.tag == "Enemy" && !GetComponent<LightTimer>().isHit) {
            Instantiate(hitSound,transform.position,Quaternion.identity);   
        }
        if(collision.gameObject.tag == "Spike" && !GetComponent<LightTimer>().isHit)
        {
            Instantiate(hitSound,transform.position,Quaternion.identity);
        }
    }
    void OnTriggerEnter2D(Collider2D collision) 
    {
        if (collision.gameObject.tag == "Enemy" && !GetComponent<LightTimer>().isHit)
        {
            Instantiate(hitSound,transform.position,Quaternion.identity);
        }
    }
}
