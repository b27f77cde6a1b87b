/*
 * Drives the player. Axis input becomes a normalized velocity that FixedUpdate applies. Trigger
 * callbacks record which enter zone the player stands in, and the Interract button toggles being
 * inside. Entering a shop zone raises the matching Shop event. While inside, the sprite is hidden,
 * movement and damage are blocked, and house zones regenerate HP. When HP reaches zero,
 * GameManager.GameOver is called.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerController : MonoBehaviour
{
    public float speed = 40f;
    public float HP = 100f;
    public float HPGain = 10f;
    /// <summary>
    /// Objectives raises this on each expired sale. Houses only heal while HP is at most 100 minus
    /// this, so after two 10-point penalties healing stops above 80.
    /// </summary>
    public float penality = 0f;

    public Rigidbody2D rb;

    public LineRenderer HPBar;
    public AudioClip regenSound;
    public AudioClip deathSound;
    public AudioClip damageSound;
    public SceneLoader gm;

    [Header ("Events")]
    [Space]
    public UnityEvent Shop1;
    public UnityEvent Shop2;
    public UnityEvent Shop3;

    SpriteRenderer sr;
    AudioSource audioSource;

    Vector2 moveVelocity;

    bool canEnter = false;
    bool isInside = false;

    Vector2 insideVector;

    Collider2D buildingType;
    int shopId;

    Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        audioSource.loop = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("Cancel"))
        {
            gm.LevelLoader("MainMenu");
        }

        Vector2 moveInput = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

        // Normalizing keeps diagonal speed equal to straight speed. With no input the velocity is
        // zero.
        moveVelocity = moveInput.normalized * speed;

        animator.SetFloat("x_axis", moveInput.x);
        animator.SetFloat("y_axis", moveInput.y);

        // The bar's end point sits HP/14 units to the right, so 100 HP draws about 7.14 units.
        HPBar.SetPosition(1, Vector3.right * HP / 14);

        // When the player is inside, a press always leaves first, so the same press cannot
        // re-enter. Entering needs canEnter, which OnTriggerStay2D sets.
        if (Input.GetButtonDown("Interract") && isInside)
            {
                isInside = false;
            }
        else if (Input.GetButtonDown("Interract") && canEnter)
        {
            isInside = true;

            // The shop id is the zone's layer: layers 8, 9 and 10 raise Shop1, Shop2 and Shop3.
            // House zones do not set shopId.
            if (shopId == 8)
            {
                Shop1.Invoke();
            }

            if (shopId == 9)
            {
                Shop2.Invoke();
            }

            if (shopId == 10)
            {
                Shop3.Invoke();
            }
        }        

        if (isInside == true)
        {
            Color tmp = gameObject.GetComponent<SpriteRenderer>().color;
            tmp.a = 0f;
            gameObject.GetComponent<SpriteRenderer>().color = tmp;
            if (buildingType.tag == "EnterZoneHouse")
            {
                if(HP <= 100-penality)
                {
                    // Healing is HPGain per second, scaled by frame time.
                    GainHP(HPGain * Time.deltaTime);
                }
            }
        }
        else
        {
            Color tmp = gameObject.GetComponent<SpriteRenderer>().color;
            tmp.a = 1f;
            gameObject.GetComponent<SpriteRenderer>().color = tmp;
        }

        // This runs again every frame while HP stays at or below zero.
        if (HP <= 0)
        {
            audioSource.PlayOneShot(deathSound);
            FindObjectOfType<GameManager>().GameOver();
        } 
    }

    public void TakeDamage(float damage)
    {
        // All damage is ignored while inside a building.
        if (isInside == false)
        {
            HP -= damage;
            audioSource.PlayOneShot(damageSound);
        }
    }

    public void GainHP(float regen)
    {
        HP+=regen;
        audioSource.PlayOneShot(regenSound);
    }

    void FixedUpdate()
    {
        if (isInside == false)
        {
            // Moves by velocity times the fixed physics step. Nothing moves while inside.
            rb.MovePosition(rb.position + moveVelocity * Time.fixedDeltaTime);
        }
    }

    void OnTriggerStay2D(Collider2D hitInfo)
    {
        if (hitInfo.tag == "EnterZone" || hitInfo.tag == "EnterZoneHouse")
        {
            canEnter = true;
            // Records the building in reach. House healing reads its tag.
            buildingType = hitInfo;
        }
        if (hitInfo.tag == "EnterZone")
        {
            // The zone object's layer number becomes the shop id that Update reads.
            shopId = hitInfo.gameObject.layer;
        }
    }

    void OnTriggerExit2D(Collider2D hitInfo)
    {
        if (hitInfo.tag == "EnterZone" || hitInfo.tag == "EnterZoneHouse")
        {
            // Leaving any enter zone clears it, so Interract cannot enter or open a shop from
            // outside.
            canEnter = false;
            buildingType = null;
            shopId = 0;
        }
    }
}
