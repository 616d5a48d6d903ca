/*
 * When a Player-tagged collider enters this trigger, this object's position becomes the respawn
 * point in the CheckChecker found at Start, with z dropped.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    CheckChecker cC;
    void Start() {
        cC = GameObject.FindGameObjectWithTag("CheckChecker").GetComponent<CheckChecker>();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            cC.respawnPos = transform.position;
        }
    }
}
