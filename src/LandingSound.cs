/*
 * Plays the landing sound each time this trigger enters a Ground-tagged collider.
 */
using UnityEngine;

public class LandingSound : MonoBehaviour
{
    public AudioSource landingSound;
    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Ground") {
            Instantiate(landingSound, transform.position, Quaternion.identity);
        }
    }
}
