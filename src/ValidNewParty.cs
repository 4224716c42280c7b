/*
 * Shows a window on request and hides it on close. The window starts hidden, and closing it plays
 * a confirmation sound at this object's position.
 */
using UnityEngine;

public class ValidNewParty : MonoBehaviour
{
    public AudioClip validSound;

    public GameObject fenetre;

    private void Start()
    {
        fenetre.SetActive(false);
    }

    private void Update()
    {
        
    }

    public void OpenWindow()
    {
        fenetre.SetActive(true);
    }

    public void CloseWindow()
    {
        AudioManager.instance.PlayClipAt(validSound, transform.position);

        fenetre.SetActive(false);
    }
}
