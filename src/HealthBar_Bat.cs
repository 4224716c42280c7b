using UnityEngine;
using UnityEngine.UI;

public class HealthBar_Bat : MonoBehaviour
{
    public Slider slider;

    public void MidleLife()
    {
        slider.value = slider.maxValue / 2f;
    }
}
