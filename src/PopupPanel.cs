/*
 * Opens and closes a popup panel by toggling its object. Open also shows or hides the next and
 * restart buttons according to its flags, skipping either button when it is not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupPanel : MonoBehaviour
{

    public Button buttonResume, buttonMenu, buttonRestart, buttonNext, buttonFreeGames, buttonRateUs;

    public void Close()
    {
        gameObject.SetActive(false);


    }

    public void Open(bool isNext = true, bool isRestart = true)
    {
        gameObject.SetActive(true);

        if (buttonNext != null)
        {

            buttonNext.gameObject.SetActive(isNext);

        }

        if (buttonRestart != null)
        {

            buttonRestart.gameObject.SetActive(isRestart);



        }

    }

    void Start()
    {

    }

    void Update()
    {

    }

}
