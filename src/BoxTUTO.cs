/*
 * Shows a tutorial box when the player enters the trigger, unless the FlameUnlocked pref equals 1,
 * and hides it on any right mouse click.
 */
using UnityEngine;

public class BoxTUTO : MonoBehaviour
{
    public GameObject tutoBox;

    private void Start()
    {
        tutoBox.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && (PlayerPrefs.GetInt("FlameUnlocked") != 1))
        {
            tutoBox.SetActive(true);
        }
    }
    
    private void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            tutoBox.SetActive(false);
        }
    }
}
