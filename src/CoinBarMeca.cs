/*
 * Mirrors the saved Coins pref on a slider every frame, capped to the range 0 to maxCoins.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinBarMeca : MonoBehaviour
{
    public Slider coinSlider;
    public int maxCoins = 600;
    public int coins;

    void Start()
    {
        if (coinSlider == null)
        {
            Debug.LogError("Aucun Slider assigné à CoinBarMeca !");
            return;
        }

        coinSlider.maxValue = maxCoins;
        UpdateCoinBar();
    }

    void Update()
    {
        UpdateCoinBar();
    }

    void UpdateCoinBar()
    {
        // The count is read from PlayerPrefs, not held here; for example, 750 saved coins show as
        // a full bar at 600.
        coins = PlayerPrefs.GetInt("Coins", 0);

        coinSlider.value = Mathf.Clamp(coins, 0, maxCoins);
    }
}
