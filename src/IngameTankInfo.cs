/*
 * Draws a value bar with a color band and a percentage label. Awake builds three color bands and
 * sets the starting color. Init records the maximum and then assigns Value, whose setter updates
 * the fill, color and label together.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameTankInfo : MonoBehaviour
{
    public Image avatar;
    public Image avatarDead;
    public Image indicator;
    public Color[] sliderColor;
    public Text valueLabel;
    public Text playerName;

    float[,] ColorRange;


    float _maxValue;
    float _value;
    public float MaxValue { get { return _maxValue; } set { _maxValue = value; } }

    public float Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;

            // MaxValue must be non-zero before Value is set, which is why Init assigns it first.
            // For example, 45 of 100 gives a fill of 0.45, which falls in the middle band, so the
            // bar uses sliderColor[1] and the label reads "45".
            indicator.fillAmount = value / MaxValue;
            indicator.color = GetColor(value / MaxValue);
            // The cast truncates, so a fill of 0.456 is shown as 45.
            valueLabel.text = ((int)(indicator.fillAmount * 100)).ToString();
        }
    }

    public void Init(float value)
    {
        MaxValue = value;
        Value = value;
    }

    void Awake()
    {
        // The rows hold upper and lower bounds for the high, middle and low bands. The matching
        // sliderColor needs at least three entries.
        ColorRange = new float[3, 2] { { 1.0f, 0.7f }, { 0.69f, 0.35f }, { 0.34f, 0 } };
        transform.localScale = Vector3.one;
        indicator.color = sliderColor[0];
    }

    Color GetColor(float hpValue)
    {
        if (hpValue <= ColorRange[0, 0] && hpValue >= ColorRange[0, 1])
        {
            return sliderColor[0];
        }

        if (hpValue <= ColorRange[1, 0] && hpValue >= ColorRange[1, 1])
        {
            return sliderColor[1];
        }

        if (hpValue <= ColorRange[2, 0] && hpValue >= ColorRange[2, 1])
        {
            return sliderColor[2];
        }

        //If not found
        return sliderColor[0];
    }

    // Use this for initialization
    void Start()
    {

    }

}
