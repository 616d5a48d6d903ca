using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public GameObject gameOverScreen;
    public GameObject player;
    public GameObject playerCollider;
    public bool gameOvered;
    public GameObject[] quotes;
    private int randomInt;
    private GameObject randomQuote;
    private GameObject[] music;
    private bool quoteSelected;
    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {   
        // Random.Range with ints excludes the upper bound, so any index is valid. An empty quotes
        // array would throw.
        randomQuote = quotes[Random.Range(0,quotes.Length)];
        // Quotes are expected to start inactive; only the chosen one is shown.
        randomQuote.SetActive(true);
        quoteSelected = true;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
