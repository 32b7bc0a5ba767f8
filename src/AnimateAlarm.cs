/*
 * Blinks an alarm image by switching its alpha between 0 and 0.2 every 0.8 seconds, keeping the
 * red, green and blue of its starting colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimateAlarm : MonoBehaviour
{
    Color imageColor;

    private void Awake()
    {
        // Read once in Awake so every blink reuses the original RGB.
        imageColor = GetComponent<Image>().color;
    }
    void Start()
    {
        AlarmAnimation();
    }

    public void StopAlarmAnimation()
    {
        this.gameObject.SetActive(false);
    }

    public void AlarmAnimation()
    {
        StartCoroutine(Animate());
    }
    IEnumerator Animate() //Method to animate alarm image
    {
        yield return new WaitForSeconds(0.8f);
        GetComponent<Image>().color = new Color(imageColor.r, imageColor.g, imageColor.b, 0);
        yield return new WaitForSeconds(0.8f);
        GetComponent<Image>().color = new Color(imageColor.r, imageColor.g, imageColor.b, 0.2f);
        // Deactivating the object in StopAlarmAnimation ends this endless chain.
        StartCoroutine(Animate()); //call function to iterate again
    }
}
