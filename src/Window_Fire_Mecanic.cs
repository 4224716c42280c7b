using UnityEngine;

public class Window_Fire_Mecanic : MonoBehaviour
{
    public AudioClip openSound;
    // Start is called before the first frame update
    void Start()
    {
        // Start runs once, so the window stays visible after later Open calls.
        gameObject.SetActive(false);
    }

    public void Open()
    {
        AudioManager.instance.PlayClipAt(openSound,transform.position);
        gameObject.SetActive(true);
    }
}
