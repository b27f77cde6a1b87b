using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public int timeLeft = 5; //Seconds Overall
    public Text countdownText;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("LoseTime");
    }

    // Update is called once per frame
    void Update()
    {
        countdownText.text = ("Time Left = " + timeLeft);
        // At zero the coroutine stops, and this text overwrites the count set just above in the
        // same frame.
        if(timeLeft <= 0)
        {
            StopCoroutine("LoseTime");
            countdownText.text = ("Times Up!");
        }
    }
    IEnumerator LoseTime()
    {
        while (true)
        {
            yield return new WaitForSeconds (1);
            timeLeft --;
        }
    }
}
