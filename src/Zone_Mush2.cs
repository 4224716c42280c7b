using UnityEngine;

public class Zone_Mush2 : MonoBehaviour
{
    private Mush_Ennemi_Movements mush_Ennemi_Movements;
    // Start is called before the first frame update
    void Start()
    {
        mush_Ennemi_Movements = GetComponentInParent<Mush_Ennemi_Movements>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
    }
}
