using UnityEngine;

public class LampParticles : MonoBehaviour
{
    void Start()
    {
        // The particles must draw on the sorting layer named Lamp, which has to exist in the
        // project.
        GetComponent<ParticleSystemRenderer>().sortingLayerName = "Lamp";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
