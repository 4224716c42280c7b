/*
 * Looks up a Mush_Ennemi_Movements on this object or its parents once at start and logs whether it
 * was found. On player entry it only reports again if the lookup failed.
 */
using UnityEngine;

public class Zone_Mush1 : MonoBehaviour
{
    private Mush_Ennemi_Movements mush_Ennemi_Movements;
    void Start()
    {
        // Récupérer le composant Mush_Ennemi_Movements depuis les objets parents dans la hiérarchie
        mush_Ennemi_Movements = GetComponentInParent<Mush_Ennemi_Movements>();
        
        if (mush_Ennemi_Movements != null)
        {
            Debug.Log("Boss1_Movements trouvé sur : " + mush_Ennemi_Movements.gameObject.name);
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
            // When the component is present, a player entering the trigger triggers no action
            // here.
            if (mush_Ennemi_Movements == null)
            {
                Debug.LogError("Boss1_Movements n'a pas été trouvé dans les parents de Zone1. Vérifie la hiérarchie dans l'éditeur Unity.");
            }
        }
    }
}
