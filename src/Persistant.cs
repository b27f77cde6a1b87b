/*
 * Keeps one object alive across scene loads. In Lvl1 it copies the score and clock time every
 * frame. In GameOver it writes them into the first Text found, with the time rounded to whole
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Persistant : MonoBehaviour
{
    public int finalScore;
    public float finalTime;

    public Text gameOverText;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if ( SceneManager.GetActiveScene().name == "GameOver")
        {
            gameOverText = FindObjectOfType<Text>();
            gameOverText.text = "You have bought " + finalScore.ToString() + " games, and survived " + Mathf.RoundToInt(finalTime).ToString() + " secondes.";
            Debug.Log("Lel");
        }
        if ( SceneManager.GetActiveScene().name == "Lvl1")
        {
            // Copying every frame means the values are already in place when the GameOver scene
            // loads.
            finalScore = FindObjectOfType<Objectives>().score;
            finalTime = FindObjectOfType<Clock>().time;
        }
    }
}
