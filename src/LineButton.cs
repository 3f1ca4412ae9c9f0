/*
 * Holds an id, an image, closed and open sprites and a free-ride flag for one line button.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineButton : MonoBehaviour
{
    public int id;

    public Image img;

    public Sprite close, open;

    public bool isFreeRide;

    void OnEnable()
    {

    }

    void Open()
    {

    }
}
