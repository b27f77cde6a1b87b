/*
 * While the player stays inside this trigger, it deals damage per second, scaled by frame time,
 * through PlayerController.TakeDamage. Entering records the player and leaving stops the damage.
 * With a damage of 2, ten seconds in view costs 20 HP.
 */
using UnityEngine;

public class PnjVision : MonoBehaviour
{
    public float damage = 2f;
    PlayerController player;

    bool isTakingDamage = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isTakingDamage == true)
        {
            player.TakeDamage(damage*Time.deltaTime);
        }
        
    }

    void OnTriggerEnter2D(Collider2D hitInfo)
    {
        PlayerController hit = hitInfo.GetComponent<PlayerController>();
        if (hit != null)
        {
            player = hit;
            isTakingDamage = true;
        }
    }

    void OnTriggerExit2D(Collider2D hitInfo)
    {
        if (hitInfo.GetComponent<PlayerController>() != null)
        {
            isTakingDamage = false;
        }
    }
}
