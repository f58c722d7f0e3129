/*
 * Wraps a UI slider with a name label and a value label that shows one decimal. Initialize sets
 * the range and a single callback. SetValue and user drags both refresh the label and, through the
 * slider's change event, reach the callback. GetValue returns the value rounded to one decimal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_ValueSlider : MonoBehaviour
{
    public Slider sliderBar;
    public Text txtName;
    public Text txtValue;

    Action<float> current_callback;

    /// <summary>
    /// The callback is replaced on every call, and the slider keeps one listener.
    /// </summary>
    public void Initialize(float min = 0, float max = 3, Action<float> callback = null)
    {
        current_callback = callback;
        sliderBar.minValue = min;
        sliderBar.maxValue = max;
        sliderBar.onValueChanged.RemoveListener(OnSliderValueChange);
        sliderBar.onValueChanged.AddListener(OnSliderValueChange);
    }

    public void SetValue(float value)
    {
        // Unity's Slider clamps this to the min and max range and raises onValueChanged when the
        // value changes, so the callback can run here too.
        sliderBar.value = value;
        txtValue.text = sliderBar.value.ToString("F1");
    }

    /// <summary>
    /// Shows the slider's own value in the label but passes the event argument on to the callback.
    /// </summary>
    void OnSliderValueChange(float values)
    {
        txtValue.text = sliderBar.value.ToString("F1");
        if (current_callback != null) current_callback(values);
    }

    /// <summary>
    /// Rounds by formatting and parsing: 1.26 becomes "1.3" and returns 1.3.
    /// </summary>
    public float GetValue
    {
        get
        {
            string r_value = sliderBar.value.ToString("F1");
            return float.Parse(r_value);
        }
    }
}
