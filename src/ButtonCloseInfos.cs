using UnityEngine;

public class ButtonCloseInfos : MonoBehaviour
{
    public GameObject settingsWindow;
    public GameObject infosWindow;

    public void CloseTab()
    {
        settingsWindow.SetActive(false);
        infosWindow.SetActive(false);
        PlayerPrefs.SetInt("InfosWindows", 1);
        // Game time resumes when the windows close.
        Time.timeScale = 1f;
    }

    private void Update()
    {
        // Checked every frame, so the "InfosWindows" pref decides visibility. CloseTab sets it,
        // so infosWindow stays closed afterwards.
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
