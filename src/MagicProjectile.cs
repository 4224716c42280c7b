using UnityEngine;

/// <summary>
/// Needs a Rigidbody2D on the same object and a trigger collider. Any trigger contact, except with
/// the owner tag, ends the projectile.
/// </summary>
public class MagicProjectile : MonoBehaviour
{
    [Header("Stats")]
    public float speed = 7f;
    public int damage = 12;
    public float lifeTime = 3.5f;
    public LayerMask hitLayers;
    public float destroyOnHitDelay = 0.02f; // minor delay

    [Header("Collision")]
    public string ownerTag = "FinalBoss";

    [Header("Effects (optional)")]
    public GameObject hitVfxPrefab;
    public AudioClip hitSfx;
    public float knockback = 0f;

    private Rigidbody2D rb;
    private float spawnTime;
    private Vector2 direction;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void OnEnable()
    {
        spawnTime = Time.time;
        // OnEnable runs inside Instantiate before Initialize, so direction is still zero on first
        // spawn and Initialize sets the velocity.
        if (direction != Vector2.zero)
        {
            rb.linearVelocity = direction.normalized * speed;
        }
    }

    private void Update()
    {
        // Auto-destroy after lifetime
        if (Time.time - spawnTime > lifeTime)
        {
            DestroySelfImmediate();
        }
    }

    // Called by caster right after Instantiate
    public void Initialize(Vector2 dir, float speedOverride = -1f, int damageOverride = -1, string owner = null)
    {
        // A zero dir stays zero, so the projectile sits still until its lifetime ends.
        direction = dir.normalized;
        // Overrides apply only when positive; the -1 defaults and zero keep the inspector values.
        if (speedOverride > 0f) speed = speedOverride;
        if (damageOverride > 0) damage = damageOverride;
        if (!string.IsNullOrEmpty(owner)) ownerTag = owner;

        // Covers Initialize running before Awake.
        if (rb == null) rb = GetComponent<Rigidbody2D>();
        rb.linearVelocity = direction * speed;
        // Lifetime counts from Initialize.
        spawnTime = Time.time;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Ignore owner
        if (!string.IsNullOrEmpty(ownerTag) && other.CompareTag(ownerTag)) return;

        // The first contact ends the projectile: no more contacts during the destroy delay.
        GetComponent<Collider2D>().enabled = false;

        // Check layer mask
        if (((1 << other.gameObject.layer) & hitLayers) == 0) {
            // Not on a hit layer: no damage, just effects and destroy
            PlayHitFX();
            Destroy(gameObject, destroyOnHitDelay);
            return;
        }

        // If it’s the player, damage them
        PlayerHealth health = other.GetComponent<PlayerHealth>();
        if (health != null)
        {
            health.TakeDamage(damage);

            // Optional knockback
            if (knockback > 0f)
            {
                Rigidbody2D otherRb = other.GetComponent<Rigidbody2D>();
                if (otherRb != null)
                {
                    // If both positions coincide this is zero and no push is applied.
                    Vector2 knockDir = (other.transform.position - transform.position).normalized;
                    otherRb.AddForce(knockDir * knockback, ForceMode2D.Impulse);
                }
            }
        }

        PlayHitFX();
        Destroy(gameObject, destroyOnHitDelay);
    }

    private void PlayHitFX()
    {
        if (hitVfxPrefab != null)
            Instantiate(hitVfxPrefab, transform.position, Quaternion.identity);
        if (hitSfx != null)
            AudioSource.PlayClipAtPoint(hitSfx, transform.position);
    }

    private void DestroySelfImmediate()
    {
        PlayHitFX();
        Destroy(gameObject);
    }

    // Animation event hook if you ever want to drive destruction from the anim timeline
    private void DestroyObject() { Destroy(gameObject); }
}
