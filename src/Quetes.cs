/*
 * Toggles the quete object's active state each time R is pressed.
 */
using UnityEngine;

public class Quetes : MonoBehaviour
{
    public GameObject quete;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R) && quete != null)
        {
            quete.SetActive(!quete.activeSelf);
        }
    }
}
