/*
 * Moves an object along its waypoints in a loop. From each frame's displacement it derives a
 * heading angle, which drives the animator and snaps the child object's Z rotation to 0, 90, 180
 * or 270 degrees. Move runs first in Update, so the angle reflects this frame's step.
 */
using UnityEngine;

public class WaypointSystem : MonoBehaviour
{
    public float speed = 2f;
    public Transform[] waypoints;
    public Rigidbody2D rb;

    int waypointIndex = 0;

    public Animator animator;

    public GameObject children;

    public Vector3 direction;

    float angle;

    // Start is called before the first frame update
    void Start()
    {
        // Places the object on the first waypoint. An empty waypoints array throws here.
        transform.position = waypoints[waypointIndex].transform.position;

        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 oldPosition = transform.position;

        Move();

        Vector3 newPosition = transform.position;

        // Old minus new points against the travel: moving right gives 180 degrees and moving left
        // gives 0.
        direction = oldPosition - newPosition;

        angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        

        // Atan2 returns -180 to 180, and this maps the result to 0 to 360; for example, -90
        // becomes 270. With no movement, Atan2(0, 0) gives 0, which counts as facing left.
        if(angle < 0f)
        {
            angle = 360f + angle;
        }

        animator.SetFloat("Angle", angle);
        
        // GetComponentInChildren finds this object's own Transform first, so the child is placed
        // on the parent's position. The ranges share their bounds, so at exactly 45, 135, 225 or
        // 315 degrees the branch checked later sets the rotation.
        if (angle >= 315f && angle <= 360f || angle <= 45f && angle >= 0f) //case pour l'angle 0
        {
            animator.SetBool("IsFacingLeft", true);
            children.transform.SetPositionAndRotation(GetComponentInChildren<Transform>().position, new Quaternion(0, 0, 0, -1));
        }
        else
        {
            animator.SetBool("IsFacingLeft", false);
        }

        if(angle >= 45f && angle <= 135f) //case pour l'angle 90
        {
            children.transform.SetPositionAndRotation(GetComponentInChildren<Transform>().position, new Quaternion(0, 0, 0.7071068f, 0.7071068f));
        }
        if(angle >= 135f && angle <= 225f) //case pour l'angle 180
        {
            children.transform.SetPositionAndRotation(GetComponentInChildren<Transform>().position, new Quaternion(0, 0, 1, 0));
        }
        if(angle >= 225f && angle <= 315f) //case pour l'angle 270
        {
            children.transform.SetPositionAndRotation(GetComponentInChildren<Transform>().position, new Quaternion(0, 0, 0.7071068f, -0.7071068f));
        }
    }

    void Move()
    {
        transform.position = Vector2.MoveTowards(transform.position, waypoints[waypointIndex].transform.position, speed * Time.deltaTime);

        // MoveTowards returns the target once it is within reach, so the exact match is met on
        // arrival. After the last waypoint the index wraps to 0.
        if(transform.position == waypoints[waypointIndex].transform.position)
        {
            waypointIndex +=1;
        }

        if(waypointIndex == waypoints.Length)
        {
            waypointIndex = 0;
        }

    }
}
