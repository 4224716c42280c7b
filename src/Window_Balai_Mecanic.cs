using UnityEngine;

public class Window_Balai_Mecanic : MonoBehaviour

{
    public AudioClip soundOpen;

    // Start is called before the first frame update
    void Start()
    {
        // Runs only on first enable, so the scene object must start active.
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
        AudioManager.instance.PlayClipAt(soundOpen, transform.position);
    }



}
