/*
 * Forwards nature values to a UI slider, setting either its maximum or its current value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour
{
    public Slider slider;

    public void SetMaxNature(int nature)
    {
        slider.maxValue = nature;
    }

    public void SetValue(int nature)
    {
        slider.value = nature;
    }
}
