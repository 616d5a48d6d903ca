/*
 * For about 0.1 seconds, this coroutine sets the player collider's object colliderDistance units
 * left of this object every frame; a negative distance puts it to the right.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlipScript : MonoBehaviour
{
    public BoxCollider2D playerCollider;
    public BoxCollider2D groundDetect;
    public IEnumerator Flip(float colliderDistance)
    {
        float timeElapsed = 0;
        while(timeElapsed < 0.1f)
        {
            playerCollider.transform.position = transform.position - new Vector3(colliderDistance, 0, 0);
            yield return null;
            timeElapsed += Time.deltaTime;
        }
    }
}
