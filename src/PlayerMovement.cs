using UnityEngine;

/// <summary>
/// The boss's punches: each one knocks the player back and costs health.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public float punchForce = 8f;
    public int punchDamage = 10;

    private Rigidbody2D rb;
    private PlayerHealth playerHealth;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        playerHealth = GetComponent<PlayerHealth>();
    }

    // Attack 1 pushes the player to the left.
    public void Boss_Punch()
    {
        Punch(-punchForce);
    }

    // Attack 2 pushes the player to the right.
    public void BossPunch2()
    {
        Punch(punchForce);
    }

    private void Punch(float force)
    {
        rb.AddForce(new Vector2(force, 0f), ForceMode2D.Impulse);
        playerHealth.TakeDamage(punchDamage);
    }
}
