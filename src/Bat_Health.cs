/*
 * Tracks a bat's hit points: a SwordRayon hit costs 1 and updates its health bar, and a Z1 or Z2
 * hit costs 2. At zero it plays the Die animation, tells the patrol script to stop, and destroys
 * the object 0.71 s later.
 */
using UnityEngine;


public class Bat_Health : MonoBehaviour
{
    public HealthBar_Bat healthBarBat;
    public Bat_Patrol batPatrol;
    public int maxHealth = 2;
    public int currentHealth;

    public static Bat_Health instance;

    public Animator animator;

    private void Start()
    {
        currentHealth = maxHealth;
        animator = GetComponent<Animator>();
    }

    public void TakeDamage(int damage)
    {
        // A dead bat dies only once.
        if (currentHealth <= 0) return;

        currentHealth -= damage;

        // With maxHealth 2, either two sword hits or one Z1/Z2 hit bring health to 0 here.
        if (currentHealth <= 0)
        {
            Die();
            batPatrol.SetActiveFalse();
        } 
    }

    public void Die()
    {
        // Appel de l'animation de mort
        animator.SetTrigger("Die");

        StartCoroutine(WaitForAnimationAndDestroy());
    }

    private System.Collections.IEnumerator WaitForAnimationAndDestroy()
    {
        // Attendre la fin de l'animation
        yield return new WaitForSeconds(0.71f);

        // Détruire le gameObject
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("SwordRayon"))
        {
            TakeDamage(1);
            // This still runs after the hit that kills the bat.
            healthBarBat.MidleLife();
        }
        else if (other.CompareTag("Z1"))
        {
            TakeDamage(2);
        }
        else if (other.CompareTag("Z2"))
        {
            TakeDamage(2);
        }
    }
}
