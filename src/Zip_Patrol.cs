using UnityEngine;

public class Zip_Patrol : MonoBehaviour
{
    public float speed;
    public Transform[] waypoints;

    private SpriteRenderer graphics;

    private Transform targetWaypoint;
    private int destPoint = 0;

    // Start is called before the first frame update
    void Start()
    {
        // waypoints needs at least one entry, or this index throws.
        targetWaypoint = waypoints[0];

        graphics = GetComponent<SpriteRenderer>();
        if (graphics == null)
        {
            Debug.LogError("SpriteRenderer component is missing on this GameObject.");
            enabled = false; // Disable the script if SpriteRenderer is not found
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 dir = targetWaypoint.position - transform.position;

        transform.Translate(dir.normalized * speed * Time.deltaTime, Space.World);

        // One frame's step (speed × deltaTime) must stay well under 0.3, or the object can jump
        // past the point and never arrive.
        if (Vector3.Distance(transform.position, targetWaypoint.position) < 0.3f)
        {
            // The index wraps around, so with 3 waypoints the order is 0, 1, 2, 0.
            destPoint = (destPoint + 1) % waypoints.Length;
            targetWaypoint = waypoints[destPoint];
        }
    }
}
