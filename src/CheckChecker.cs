/*
 * Keeps one respawn-position holder alive across scene loads: the first instance is kept, and any
 * later one destroys its own GameObject.
 */
using UnityEngine;

public class CheckChecker : MonoBehaviour
{
    public Vector2 respawnPos;
    static CheckChecker checkpoint;
    void Awake()
    {
        if(checkpoint == null)
        {
            checkpoint = this;
            DontDestroyOnLoad(checkpoint);
        }else
        {
            Destroy(gameObject);
        }
    }
}
