/*
 * Destroys the wagon when a Player-tagged object collides with it. Every collision is logged, with
 * the other object's name when it is not the player.
 */
using UnityEngine;

public class Wagon_Mecanic : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("OnCollisionEnter2D called");

        if (collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("Collision detected with Player");
            Destroy(gameObject);
            Debug.Log("Wagon destroyed");
        }
        else
        {
            Debug.Log("Collision detected with: " + collision.gameObject.name);
        }
    }
}
