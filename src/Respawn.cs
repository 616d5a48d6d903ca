/*
 * At Start, moves this object to the respawn point held by the persistent CheckChecker.
 */
using UnityEngine;

public class Respawn : MonoBehaviour
{
    CheckChecker cC;
    void Start() {
        cC = GameObject.FindGameObjectWithTag("CheckChecker").GetComponent<CheckChecker>();
        transform.position = cC.respawnPos;
    }
}
