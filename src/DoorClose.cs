using UnityEngine;

public class DoorClose : MonoBehaviour
{
    public DoorManager doorManager;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Closes the door on the player's first entry. Destroying this object prevents it from
        // happening again.
        if (other.CompareTag("Player"))
        {
            doorManager.CloseDoor();
            Destroy(gameObject);
        }
    }
}
