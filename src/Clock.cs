/*
 * Adds frame time to a running total each frame and shows it as a zero-padded minutes:seconds
 * label on each GUI pass; for example, 75.4 seconds shows as "01:15". It also pushes the whole
 * minutes plus one to Objectives as the difficulty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour
{
    public float time = 0f;
    public Text text;
    string minute;
    string seconde;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
    }

    void OnGUI()
    {
        float minutes = Mathf.Floor(time / 60f);
        float seconds = Mathf.FloorToInt(time % 60f);

        minute = minutes.ToString();
        seconde = seconds.ToString();

        if (minutes < 10)
        {
            minute = "0" + minutes.ToString();
        }

        if (seconds < 10)
        {
            seconde = "0" + Mathf.RoundToInt(seconds).ToString();
        }

        text.text = minute + ":" + seconde;  

        // At 150 seconds, minutes is 2, so the difficulty becomes 3.
        FindObjectOfType<Objectives>().setDifficulty(minutes + 1);
    }
}
