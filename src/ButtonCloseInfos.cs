using UnityEngine;

public class ButtonCloseInfos : MonoBehaviour
{
    public GameObject settingsWindow;
    public GameObject infosWindow;

    public void CloseTab()
    {
        settingsWindow.SetActive(false);
        infosWindow.SetActive(false);
        // Game time resumes when the windows close.
        Time.timeScale = 1f;
    }

    private void Update()
    {
        // Checked every frame, so the "InfosWindows" pref decides visibility. It overrides
        // CloseTab for infosWindow on the next frame.
        if (PlayerPrefs.GetInt("InfosWindows") == 1)
        {
            infosWindow.SetActive(false);
        }
        else
        {
            infosWindow.SetActive(true);
        }
    }
}
