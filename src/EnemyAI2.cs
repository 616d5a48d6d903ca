/*
 * Chases without physics: each frame it moves straight toward the target at speed while within
 * moveRange, and is replaced by enemyPart once the linked LampLight reports isLitUp.
 */
using UnityEngine;

public class EnemyAI2 : MonoBehaviour
{
    public Transform target;
    public float speed;
    public float moveRange;
    public GameObject lamp;
    public GameObject enemyPart;
    void Update() {
        if(Vector2.Distance(transform.position, target.transform.position) < moveRange) {
            transform.position = Vector2.MoveTowards(transform.position, target.position, speed*Time.deltaTime);
       }
        if(lamp.GetComponent<LampLight>().isLitUp) {
            Instantiate(enemyPart, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
