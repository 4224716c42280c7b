using UnityEngine;

/// <summary>
/// Switches the boss's two attack hitboxes, one on at a time, and plays its attacks.
/// </summary>
public class Boss1_Movements : MonoBehaviour
{
    public Collider2D attack1Hitbox;
    public Collider2D attack2Hitbox;

    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void Z1active()
    {
        attack1Hitbox.enabled = true;
        attack2Hitbox.enabled = false;
    }

    public void Z2active()
    {
        attack1Hitbox.enabled = false;
        attack2Hitbox.enabled = true;
    }

    public void A1active()
    {
        animator.SetBool("Attack1", true);
    }

    public void A2active()
    {
        animator.SetBool("Attack2", true);
    }

    // Ends whichever attack is running.
    public void EndAttack1()
    {
        animator.SetBool("Attack1", false);
        animator.SetBool("Attack2", false);
    }
}
