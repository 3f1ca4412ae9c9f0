/*
 * A world-space bar fills to Value divided by MaxValue and turns to face the scene camera found at
 * Start. It re-aims about every 0.3 seconds rather than every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorIndicator : MonoBehaviour
{
    public Image indicator;
    public Transform target;

    /// <summary>
    /// This is the seconds between LookAt calls; the timer resets to zero once it passes this
    /// value.
    /// </summary>
    private float _updatePeriod = 0.3f;
    private float _updateTimer;

    private float _maxValue;
    private float _value;

    // Use this for initialization
    void Start()
    {
        target = FindObjectOfType<Camera>().transform;
    }

    public float MaxValue
    {
        get
        {
            return _maxValue;
        }

        set
        {
            _maxValue = value;
        }
    }

    public float Value
    {
        get
        {
            return _value;
        }

        set
        {
            // The fill uses whatever MaxValue holds at that moment, so Value 30 with MaxValue 60
            // gives a fill of 0.5.
            indicator.fillAmount = value / MaxValue;
            _value = value;
        }
    }

    /// <summary>
    /// Init takes the starting value as the full bar and sets its colour.
    /// </summary>
    public void Init(float value, Color color)
    {
        Value = value;
        MaxValue = value;
        indicator.color = color;
    }

    // Update is called once per frame
    void Update()
    {
        _updateTimer += Time.deltaTime;
        if (_updateTimer > _updatePeriod)
        {
            if (target != null)
            {
                transform.LookAt(target);
            }           
            _updateTimer = 0;
        }
    }
}
