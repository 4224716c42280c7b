/*
 * Shows the saved coin total each frame and turns the 100, 250 and 500 tier labels green once they
 * are reached. The 500-tier button can be clicked only from 500 coins. The two reward flags load
 * from prefs in Start, and the Activate methods save them at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinCount : MonoBehaviour
{
    public Text coinText;
    public Text palier100Text;
    public Text palier250Text;
    public Text palier500Text;
    public Button palier500Button;

    private bool armebonusrecue;
    private bool arme500recue;

    void Start()
    {
        // Récupérer l'état depuis PlayerPrefs (0 = false, 1 = true)
        armebonusrecue = PlayerPrefs.GetInt("ArmeBonusRecue", 0) == 1;
        arme500recue = PlayerPrefs.GetInt("Arme500Recue", 0) == 1;
    }

    public void ActivatePalier350()
    {
        armebonusrecue = true;
        PlayerPrefs.SetInt("ArmeBonusRecue", 1);
        // Save writes the pref straight away, so the claim survives a quit.
        PlayerPrefs.Save();
    }

    public void ActivatePalier500()
    {
        arme500recue = true;
        PlayerPrefs.SetInt("Arme500Recue", 1);
        PlayerPrefs.Save();
    }

    void Update()
    {
        int coins = PlayerPrefs.GetInt("Coins", 0);
        coinText.text = coins.ToString();

        // Coloration des textes selon les paliers
        palier100Text.color = (coins >= 100) ? Color.green : Color.white;
        palier250Text.color = (coins >= 250) ? Color.green : Color.white;
        palier500Text.color = (coins >= 500) ? Color.green : Color.white;

        // Bloquer le bouton si < 500
        palier500Button.interactable = (coins >= 500);

        // Forcer la couleur verte si déjà acquis
        if (arme500recue)
        {
            // ColorBlock is a struct, so it is copied, changed, and assigned back; disabledColor
            // is set too because the button is not interactable below 500 coins.
            ColorBlock cb = palier500Button.colors;
            cb.normalColor = Color.green;
            cb.highlightedColor = Color.green;
            cb.pressedColor = Color.green;
            cb.selectedColor = Color.green;
            cb.disabledColor = Color.green;
            palier500Button.colors = cb;
        }
    }
}
