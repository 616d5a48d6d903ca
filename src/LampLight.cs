/*
 * Lights the lamp the first time the Player enters its trigger: it plays the sound, shows the
 * particles and, on Lamp-tagged objects, spawns particles2. After that, Update shows the particles
 * only while the player is nearer than turnOff, and raises the Light's intensity until it reaches
 * brightness. Enemies read isLitUp to know when to break apart.
 */
using UnityEngine;

public class LampLight : MonoBehaviour
{
    public Light lighting;
    private float lightUpTime = 1f;
    private bool isLighting;
    public bool isLitUp;
    public float brightness;
    public float range;
    public AudioSource sound;
    public GameObject particles;
    private float distance;
    public GameObject player;
    public float turnOff;
    public GameObject particles2;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player" && isLitUp == false) 
        {
            Instantiate(sound, transform.position, Quaternion.identity);
            isLitUp = true;
            isLighting = true;
            particles.SetActive(true);
            if(gameObject.tag == "Lamp") {
               Instantiate(particles2, transform.position, Quaternion.identity); 
            }
            
        }
    }
    void Update() {
        // At exactly turnOff distance neither branch runs, and the particles keep their last
        // state.
        if(Vector2.Distance(transform.position,player.transform.position) > turnOff && isLitUp == true) {
            particles.SetActive(false);
        }else if (Vector2.Distance(transform.position,player.transform.position) < turnOff && isLitUp == true) {
            particles.SetActive(true);
        }
        if(isLighting == true)
        {
            lighting.range = range;
            lightUpTime -= Time.deltaTime;
            // The intensity rises by 1 per frame, not per second: going from 0 to brightness 5
            // takes five frames.
            lighting.intensity += 1;
            
            if(lighting.intensity >= brightness)
            {
                isLighting = false;
            }
        }
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position,turnOff);
    }
}
