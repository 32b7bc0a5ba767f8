using UnityEngine;

public class DisableThisObject : MonoBehaviour
{
    public AudioSource button;

    void Start()
    {
    }
    /// <summary>
    /// The AudioSource must be on another object, because deactivating this object stops any source
    /// on it.
    /// </summary>
    public void Off() //method to sound and disable the object
    {
        button.Play();
        this.gameObject.SetActive(false);
    }
}
