using UnityEngine;

/// <summary>
/// While enabled, casts a magic projectile at the player every castInterval seconds.
/// </summary>
public class FinalBoss : MonoBehaviour
{
    public GameObject magicProjectilePrefab;
    public GameObject player;
    public float castInterval = 2f;

    private float nextCastTime;

    void Update()
    {
        if (Time.time >= nextCastTime)
        {
            Cast();
            nextCastTime = Time.time + castInterval;
        }
    }

    void Cast()
    {
        GameObject projectile = Instantiate(magicProjectilePrefab, transform.position, Quaternion.identity);
        projectile.GetComponent<MagicProjectile>().Initialize(player.transform.position - transform.position);
    }
}
