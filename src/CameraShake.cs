/*
 * Coroutine started by LightTimer on a hit. For duration seconds it places this object at a random
 * x/y offset of up to magnitude around cameraHolder each frame. It then puts the object back where
 * it was when the shake began.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform cameraHolder;

    public IEnumerator Shake(float duration, float magnitude)
    {
        Vector3 originalPos = transform.position;

        float elapsed = 0.0f;

        while(elapsed < duration)
        {
            float x = cameraHolder.position.x + Random.Range(-1f, 1f) * magnitude;
            float y = cameraHolder.position.y + Random.Range(-1f, 1f) * magnitude;

            transform.position = new Vector3(x, y, cameraHolder.position.z);

            elapsed += Time.deltaTime;
            yield return null;
        }

        transform.position = originalPos;
    }
}
