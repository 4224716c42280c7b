using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Boss hit points, hit reactions, health bar updates and ending the arena fight at zero.
/// </summary>
public class BossHealth : MonoBehaviour
{
    public int maxHealth = 10;
    public int currentHealth;

    public static BossHealth instance;

    public Animator animator;
    public Slider slider;
    public BossBar BossBar;
    public DeclenchFight declenchFight;

    public bool isInvincible;

    private void Start()
    {
        currentHealth = maxHealth;
        animator = GetComponent<Animator>();
        BossBar.SetMaxHealth(maxHealth);
    }

    public void TakeDamage(int damage)
    {
        // A dead boss dies only once.
        if (currentHealth <= 0) return;

        // While invincible a hit costs nothing, but the bar is still refreshed and the death check
        // still runs.
        if (!isInvincible)
        {
            currentHealth -= damage;
        }
        
        BossBar.SetHealth(currentHealth);

        if (currentHealth <= 0)
        {
            Die();
            declenchFight.StopFight();
        }
    }

    /// <summary>
    /// Blocks damage for two seconds after a hit.
    /// </summary>
    private IEnumerator InvincibilityFrames()
    {
        isInvincible = true;
        yield return new WaitForSeconds(2f);
        isInvincible = false;
    }

    public void Die()
    {
        // Appel de l'animation du boss
        animator.SetTrigger("Dead");

        StartCoroutine(WaitForAnimationAndDestroy());
    }

    /// <summary>
    /// The 0.71 s wait is assumed to cover the "Dead" animation before the boss is removed.
    /// </summary>
    private IEnumerator WaitForAnimationAndDestroy()
    {
        // Attendre la fin de l'animation
        yield return new WaitForSeconds(0.71f);

        // Détruire le gameObject
        Destroy(gameObject);
    }

    /// <summary>
    /// SwordRayon deals 1 and Z1 or Z2 deal 2. Only a hit taken while not invincible plays the hit
    /// animation and starts an invincibility window, so the windows never overlap.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("SwordRayon"))
        {
            TakeDamage(1);
            if (!isInvincible)
            {
                animator.SetTrigger("TakeDamage");
                StartCoroutine(InvincibilityFrames());
            }
        }
        else if (other.CompareTag("Z1"))
        {
            TakeDamage(2);
            if (!isInvincible)
            {
                animator.SetTrigger("TakeDamage");
                StartCoroutine(InvincibilityFrames());
            }
        }
        else if (other.CompareTag("Z2"))
        {
            TakeDamage(2);
            if (!isInvincible)
            {
                animator.SetTrigger("TakeDamage");
                StartCoroutine(InvincibilityFrames());
            }
        }
    }
}
