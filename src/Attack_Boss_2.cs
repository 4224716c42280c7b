using UnityEngine;

/// <summary>
/// Boss hitbox for attack 2. Entry starts the attack and punches the player, and exit ends it and
/// hands over to Z1.
/// </summary>
public class Attack_Boss_2 : MonoBehaviour
{
    private Boss1_Movements boss1Movements;
    public PlayerMovement playerMovement;

    void Start()
    {
        boss1Movements = GetComponentInParent<Boss1_Movements>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // On s'assure que playerMovement est bien récupéré dans la scène active
            if (playerMovement == null)
            {
                // Cherche le PlayerMovement dans la scène active
                playerMovement = FindAnyObjectByType<PlayerMovement>();
            }
            
            // Runs even when no PlayerMovement is found.
            boss1Movements.A2active();

            // On appelle BossPunch2 seulement si playerMovement est valide
            if (playerMovement != null)
            {
                playerMovement.BossPunch2();
            }
            else
            {
                Debug.LogWarning("PlayerMovement introuvable dans la scène active !");
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Uses EndAttack1 here as well, then activates Z1, so the two hitboxes alternate.
            boss1Movements.EndAttack1();
            boss1Movements.Z1active();
        }

    }
}
