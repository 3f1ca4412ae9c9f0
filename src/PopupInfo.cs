/*
 * Shows a text popup that holds its colour, then fades its alpha and deactivates itself. Show
 * waits in scaled time and then fades. ShowTimeIndependent starts fading at once in unscaled time,
 * so it still runs while Time.timeScale is 0. Each call stops any running fade first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupInfo : MonoBehaviour
{
    public Text label;
    public float show_time;
    public float flash_time;

    public void Show(string text, Color color)
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        label.text = text;
        StopCoroutine(cr_Show(color));
        StartCoroutine(cr_Show(color));
    }

    public void ShowTimeIndependent(string text)
    {
        gameObject.SetActive(true);
        label.text = text;
        StopAllCoroutines();
        label.text = text;
        StartCoroutine("cr_ShowTimeIndependent");
    }

    IEnumerator cr_ShowTimeIndependent()
    {
        Color col = Color.white;
        float t = show_time;
        label.color = col;
        yield return null;

        while (t > 0)
        {
            yield return null;
            t -= Time.unscaledDeltaTime;
            // Alpha is the remaining time divided by flash_time; with show_time 2 and flash_time
            // 1, alpha stays at 1 or more for the first second, then falls to 0.
            col.a = t / flash_time;
            label.color = col;
        }
        gameObject.SetActive(false);
    }

    IEnumerator cr_Show(Color color)
    {
        Color col = color;
        float t = show_time;
        label.color = col;
        // The fade starts only after a full show_time wait, so the popup lasts about twice
        // show_time in total.
        yield return new WaitForSeconds(show_time);
        while (t > 0)
        {
            yield return null;
            t -= Time.deltaTime;
            col.a = t / flash_time;
            label.color = col;
        }
        gameObject.SetActive(false);
    }
}
