using UnityEngine;

public class Mush_Ennemi_Movements : MonoBehaviour
{
    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void EndAttack1()
    {
        animator.SetBool("Attack1", false);
    }
}
