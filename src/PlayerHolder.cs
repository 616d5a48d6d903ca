using UnityEngine;

/// <summary>
/// Stores a player reference and offsets; no behavior is defined.
/// </summary>
public class PlayerHolder : MonoBehaviour
{
    public Transform player;
    private Vector3 offset;
    private Vector3 newOffset;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
