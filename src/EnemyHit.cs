/*
 * Plays the hit sound when this trigger touches an Enemy or Spike, unless the player's LightTimer
 * already has isHit set.
 */
using UnityEngine;

public class EnemyHit : MonoBehaviour
{
    public AudioSource hitSound;
    private bool hit;
    void OnTriggerEnter2D(Collider2D collision) {
        // The Player is looked up by tag on every contact.
        hit = GameObject.FindGameObjectWithTag("Player").GetComponent<LightTimer>().isHit;
        if(collision.gameObject.tag == "Enemy" && !hit) {
            Instantiate(hitSound,transform.position,Quaternion.identity);
        }
        if(collision.gameObject.tag == "Spike" && !hit) {
            Instantiate(hitSound,transform.position,Quaternion.identity);
        }
    }
}
