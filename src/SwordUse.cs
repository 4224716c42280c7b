/*
 * Switches a sword's circular hit area on and off and mirrors it to either side. Awake turns the
 * collider off, Debut and Fin enable and disable it, and Right and Left move its centre
 * horizontally while keeping its height.
 */
using UnityEngine;

public class SwordUse : MonoBehaviour
{
    private CircleCollider2D swordCollider;

    private void Awake()
    {
        swordCollider = GetComponent<CircleCollider2D>();
        // Without the collider the field stays null, so every public method below does nothing.
        if (swordCollider == null)
        {
            Debug.LogError("Aucun CircleCollider2D trouvé sur l'objet Sword.");
            return;
        }

        // Désactiver le collider de l'épée au démarrage
        swordCollider.enabled = false;
    }

    public void Debut()
    {
        if (swordCollider != null)
        {
            swordCollider.enabled = true;
        }
    }

    public void Fin()
    {
        if (swordCollider != null)
        {
            swordCollider.enabled = false;
        }
    }

    public void Right()
    {
        if (swordCollider != null)
        {
            swordCollider.offset = new Vector2(0.2f, swordCollider.offset.y);
        }
    }

    public void Left()
    {
        if (swordCollider != null)
        {
            swordCollider.offset = new Vector2(-0.2f, swordCollider.offset.y);
        }
    }
}
