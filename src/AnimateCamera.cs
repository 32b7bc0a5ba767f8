using UnityEngine;

public class AnimateCamera : MonoBehaviour
{
    public GameObject camer1;
    public GameObject camer2;
    public Animator imageAnim;

    void Start()
    {
        // The first switch comes at 10 s, then one every 10 s.
        InvokeRepeating("ChangeCamera", 10, 10); //change camera every 10 secs
    }

    void ChangeCamera() //call methods to switch camera smoothly
    {
        imageAnim.SetBool("fadeIn", true);
        // The fade image covers the screen for 1 s before the cameras are swapped underneath it.
        Invoke("FadeIn", 1);
    }
    void FadeIn() //call method afeter 1 sec  to do camera switching work
    {
        if (camer1.activeSelf == true)
        {
            camer1.SetActive(false);
            camer2.SetActive(true);
        }
        else
        {
            camer1.SetActive(true);
            camer2.SetActive(false);
        }
        //change camera rotation
        camer2.transform.localEulerAngles = new Vector3(0, 0, 0);

        //change thescreen image colour
        imageAnim.SetBool("fadeIn", false);
        imageAnim.SetBool("fadeOut", true);
        // Clears the fade-out flag through Invoke rather than setting it here.
        Invoke("FadeOut", 0);
    }
    void FadeOut()
    {
        imageAnim.SetBool("fadeOut", false);
    }

    void fadein()
    {
        iTween.CameraFadeAdd(); //fade into camera off
        iTween.CameraFadeFrom(1, .5f);
    }
    void fadeout()
    {
        iTween.CameraFadeAdd(); //fade out camera on
        iTween.CameraFadeTo(0, 1);
    }
}
