/*
 * Kills the boar once when a trigger tagged SwordRayon, Z1 or Z2 enters it: it stops the patrol,
 * plays the Hit animation, and destroys the object 0.6 seconds later.
 */
using UnityEngine;

public class DieSanglier : MonoBehaviour
{
    private Animator animator;
    public SanglierPatrol sanglierPatrol;
    private bool isDying = false;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("SwordRayon") || other.CompareTag("Z1") || other.CompareTag("Z2"))
        {
            // Extra hits during the 0.6-second delay are ignored, so only one coroutine runs and
            // only one patrol shutdown happens.
            if (!isDying)
            {
                isDying = true;
                StartCoroutine(DieCoroutine());
                sanglierPatrol.SetActiveFalse();
            }
        }
    }

    private System.Collections.IEnumerator DieCoroutine()
    {
        // Trigger the Hit animation
        if (animator != null)
        {
            animator.SetTrigger("Hit");
            Debug.Log("Hit animation triggered");
        }

        // Wait for 0.6 seconds
        yield return new WaitForSeconds(0.6f);

        // Destroy the boar object
        Destroy(gameObject);
    }
}
