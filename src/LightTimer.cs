/*
 * Runs the player's light meter: lightTime drains one unit per second, lamps refill it, and hits
 * remove chunks. lightPercent is the whole-number display, stepped each time lightTime crosses the
 * threshold kept in lightTimeMinusOne. While isHit is set, no more damage is taken, until
 * InvFrames clears it. Each hit also starts a camera shake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightTimer : MonoBehaviour
{
    public Text lightText;
    public float lightPercent = 100;
    public float lightTime = 100;
    public float lightTimeMinusOne = 99;
    //takes in damage
    public bool isHit;
    public AudioSource hitSound;
    private CameraShake shake;
    public bool checkpoint1;
    public bool checkpoint2;
    public bool checkpoint3;
    public bool checkpoint4;
    public bool checkpoint5;
    public bool checkpoint6;
    public bool checkpoint7;
    void Start() {
        shake = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake>();
        lightTime = 100;
        lightPercent = 100;
        lightTimeMinusOne = 99;
    }
    void Update()
    {
        lightText.text = lightPercent.ToString() + "%";
        lightTime -= 1f * Time.deltaTime;
        // There is one step per frame: lightTime 99.0 meets threshold 99, so lightPercent becomes
        // 99 and the threshold 98. Damage shifts all three values equally, so they stay aligned.
        if(lightTime <= lightTimeMinusOne)
        {
            lightPercent--;
            lightTimeMinusOne--;
        }
        if(lightTime >= 100)
        {
            lightTime = 100;
            lightPercent = 100;
            lightTimeMinusOne = 99;
        }
        // At 0 all three are clamped together, and GameOverTrans watches for this 0 percent.
        if(lightTime <= 0)
        {
            lightTime = 0;
            lightPercent = 0;
            lightTimeMinusOne = 0;
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Lamp")
        {
            // Inside a lamp the meter gains 20 per second, 19 after the drain, and steps
            // lightPercent up at each whole-number crossing.
            lightTime += 20f * Time.deltaTime;
            if(lightTime >= lightTimeMinusOne + 1)
            {
                lightPercent++;
                lightTimeMinusOne++;
            }
            // Values in (99, 100] are set back to 99, so lamp refills stop short of 100.
            if(lightTime <= 100 && lightTime > 99)
            {
                lightTime = 99;
            }
        }
    }
    public void Damage(float damage)
    {
        lightTime -= damage;
        lightTimeMinusOne -= damage;
        lightPercent -= damage;
        Instantiate(hitSound, transform.position,Quaternion.identity);
    }
    /// <summary>
    /// Spikes cost 5 and enemies 10.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Spike" && isHit == false)
        {
            Damage(5f);
            isHit = true;
            StartCoroutine(shake.Shake(0.5f,0.8f));
        }
        if(collision.gameObject.tag == "Enemy" && isHit == false)
        {
            Damage(10f);
            isHit = true;
            StartCoroutine(shake.Shake(0.5f,0.8f));
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Enemy" && isHit == false)
        {
            Damage(10f);
            isHit = true;
            StartCoroutine(shake.Shake(0.5f,0.8f));
        }
    }
}
