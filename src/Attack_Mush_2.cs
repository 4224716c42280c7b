/*
 * A second trigger under the mushroom enemy: the player leaving it calls EndAttack1 on the parent
 * movement script, while entering does nothing.
 */
using UnityEngine;

public class Attack_Mush_2 : MonoBehaviour
{
    private Mush_Ennemi_Movements mush_Ennemi_Movements;
    public PlayerMovement playerMovement;

    void Start()
    {
        // This searches this object and its parents, so the collider must sit under the mushroom's
        // movement object.
        mush_Ennemi_Movements = GetComponentInParent<Mush_Ennemi_Movements>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {

        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            mush_Ennemi_Movements.EndAttack1();
        }

    }
}
