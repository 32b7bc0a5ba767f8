using UnityEngine;

//class to fade image
public class Fading : MonoBehaviour
{
   public Animator imageAnim;

    void Start()
    {
        imageAnim = GetComponent<Animator>();
    }
    /// <summary>
    /// OnEnable runs before Start on the first activation, so that first call uses the imageAnim
    /// assigned in the Inspector.
    /// </summary>
    private void OnEnable()  //call only once at every time it is active
    {
        ChangeCamera();
    }

    void ChangeCamera() //method to change image alpha smoothly
    {
        imageAnim.SetBool("fadeIn", true);
        // Fades in for 0.3 s, fades out, then deactivates itself, so each re-enable replays the
        // fade.
        Invoke("FadeIn", 0.3f);
    }
    void FadeIn() //method to start changing of image alpha
    {
        imageAnim.SetBool("fadeIn", false);
        imageAnim.SetBool("fadeOut", true);
        Invoke("FadeOut", 0);
    }
    void FadeOut() //method to finish changing image alpha
    {
        imageAnim.SetBool("fadeOut", false);
        this.gameObject.SetActive(false);
    }
}
