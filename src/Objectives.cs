/*
 * Runs the shop objectives. On a fixed schedule it picks one of three shops at random and opens a
 * sale with a one-second countdown, which is shown in three timer texts. Buying at a shop with an
 * open sale stops its countdown and adds one to the score. A countdown that reaches zero closes
 * the sale and penalizes the PlayerController. Clock sets the difficulty, which shortens each new
 * countdown, and GameManager and Persistant read the score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Objectives : MonoBehaviour
{
    public float difficulty = 1f;
    /// <summary>
    /// Sets when the first objective fires. Each objective then moves it forward by period seconds,
    /// so with the defaults objectives fire at 2, 62, 122 and so on.
    /// </summary>
    public float nextActionTime = 2f;
    public float period = 60f;
    public int score = 0;
    /// <summary>
    /// When a sale expires, this amount is added to the player's penality and also taken from HP.
    /// </summary>
    public float penality = 10f;
    public AudioClip buySound;

    bool shop1Selling = false;
    bool shop2Selling = false;
    bool shop3Selling = false;
    float time = 0f;
    public Text timer1;
    public Text timer2;
    public Text timer3;
    float shop1TimeLeft = 0f;
    float shop2TimeLeft = 0f;
    float shop3TimeLeft = 0f;

    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // Only one pick is made each time the schedule is crossed. If the picked shop is already
        // selling, that slot is lost rather than retried.
        if (time > nextActionTime )
        {
            nextActionTime += period;
            generateObjective();
        }
        // The texts refresh only when all three are assigned. A remaining time of exactly zero
        // shows as empty text.
        if (timer1 != null && timer2 != null && timer3 != null){
            if (shop1TimeLeft == 0)
            {
                timer1.text = "";
            }
            else
            {
                timer1.text = shop1TimeLeft.ToString();
            }

            if (shop2TimeLeft == 0)
            {
                timer2.text = "";
            }
            else
            {
                timer2.text = shop2TimeLeft.ToString();
            }

            if (shop3TimeLeft == 0)
            {
                timer3.text = "";
            }
            else
            {
                timer3.text = shop3TimeLeft.ToString();
            }
        }
    }

    public void setDifficulty(float diff)
    {
        difficulty = diff;
    }
    /// <summary>
    /// Ids 1 and 2 select their own shop, and any other id, including 0, falls through to shop 3.
    /// Buying where no sale is open gives no sound and no score, and it leaves the flag false.
    /// </summary>
    public void buying(int shopId)
    {
        if (shopId == 1)
        {
            if(shop1Selling)
            {
                audioSource.PlayOneShot(buySound);
                score ++;
                // Zeroing the time after stopping the countdown blanks that shop's timer text on
                // the next Update.
                StopCoroutine("TimerShop1");
                shop1TimeLeft = 0;
            }
            shop1Selling = false;
        }
        else if (shopId == 2) 
        {
            if(shop2Selling)
            {
                audioSource.PlayOneShot(buySound);
                score ++;
                StopCoroutine("TimerShop2");
                shop2TimeLeft = 0;
            }
            shop2Selling = false;
        }
        else
        {
            if(shop3Selling)
            {
                audioSource.PlayOneShot(buySound);
                score ++;
                StopCoroutine("TimerShop3");
                shop3TimeLeft = 0;
            }
            shop3Selling = false;
        }
    }

    void generateObjective()
    {
        // Each id has its own branch below. A shop that is already selling makes the whole call
        // return without opening another sale.
        int shopId = Random.Range(1, 4); // renvoi un nombre entre 1 et 3

        if (shopId == 1)
        {
            if(shop1Selling)
            {
                return;
            }
            else
            {
                shop1Selling = true;
                // The countdown shrinks by 4 seconds per difficulty step: difficulty 1 gives 56
                // and difficulty 3 gives 48. From difficulty 15 the start value is 0 or less, so
                // the first tick expires the sale.
                shop1TimeLeft = 60 - difficulty*4;
                // The coroutine is started by name so that buying can stop it later with
                // StopCoroutine and the same string.
                StartCoroutine("TimerShop1");
            }
        }

        if (shopId == 2)
        {
            if(shop2Selling)
            {
                return;
            }
            else
            {
                shop2Selling = true;
                shop2TimeLeft = 60 - difficulty*4;
                StartCoroutine("TimerShop2");
            }
        }

        if (shopId == 3)
        {
            if(shop3Selling)
            {
                return;
            }
            else
            {
                shop3Selling = true;
                shop3TimeLeft = 60 - difficulty*4;
                StartCoroutine("TimerShop3");
            }
        }
    }

    /// <summary>
    /// Ticks once a second. At zero or below it closes shop 1's sale and resets its time for the
    /// display. It then both raises the player's penality, which lowers the healing cap, and deals
    /// penality damage; TakeDamage ignores that damage while the player is inside a building.
    /// </summary>
    IEnumerator TimerShop1()
    {
        while (true)
        {
        yield return new WaitForSeconds (1);

            shop1TimeLeft --;
            if (shop1TimeLeft <= 0)
            {
                StopCoroutine("TimerShop1");
                shop1Selling = false;
                shop1TimeLeft = 0;
                FindObjectOfType<PlayerController>().penality += penality;
                FindObjectOfType<PlayerController>().TakeDamage(penality);
            }  
        }
    }

    /// <summary>
    /// Works the same way as TimerShop1, but for shop 2's state.
    /// </summary>
    IEnumerator TimerShop2()
    {
        while (true)
        {
        yield return new WaitForSeconds (1);

            shop2TimeLeft --;
            if (shop2TimeLeft <= 0)
            {
                StopCoroutine("TimerShop2");
                shop2Selling = false;
                shop2TimeLeft = 0;
                FindObjectOfType<PlayerController>().penality += penality;
                FindObjectOfType<PlayerController>().TakeDamage(penality);
            }  
        }
    }

    /// <summary>
    /// Works the same way as TimerShop1, but for shop 3's state.
    /// </summary>
    IEnumerator TimerShop3(){

        while (true)
        {
        yield return new WaitForSeconds (1);

            shop3TimeLeft --;
            if (shop3TimeLeft <= 0)
            {
                StopCoroutine("TimerShop3");
                shop3Selling = false;
                shop3TimeLeft = 0;
                FindObjectOfType<PlayerController>().penality += penality;
                FindObjectOfType<PlayerController>().TakeDamage(penality);
            }  
        }
    }
 
}
