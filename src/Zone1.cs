/*
 * Passes the player's entry into this trigger on to the Boss1_Movements found on this object or a
 * parent, by calling its Z1active.
 */
using UnityEngine;

public class Zone1 : MonoBehaviour
{
    private Boss1_Movements boss1Movements;

    void Start()
    {
        // Récupérer le composant Boss1_Movements depuis les objets parents dans la hiérarchie
        boss1Movements = GetComponentInParent<Boss1_Movements>();
        
        // The lookup runs only once. If it fails, the error is logged here and again on every
        // later player entry, and the lookup is not retried.
        if (boss1Movements != null)
        {
            Debug.Log("Boss1_Movements trouvé sur : " + boss1Movements.gameObject.name);
        }
        else
        {
            Debug.LogError("Boss1_Movements n'a pas été trouvé au démarrage dans les parents de Zone1. Vérifie la hiérarchie dans l'éditeur Unity.");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (boss1Movements != null)
            {
                boss1Movements.Z1active();
            }
            else
            {
                Debug.LogError("Boss1_Movements n'a pas été trouvé dans les parents de Zone1. Vérifie la hiérarchie dans l'éditeur Unity.");
            }
        }
    }
}
