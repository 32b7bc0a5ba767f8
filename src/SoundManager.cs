using UnityEngine;

//this class plays the game's sounds
public class SoundManager : MonoBehaviour
{
    public AudioSource ringSound;
    public AudioSource buttonSound;

    public void playRingSound() //sound of passing a ring
    {
        // Play restarts the clip from its start if it is already playing.
        ringSound.Play();
    }
    public void playButtonSound() //sound of a button click
    {
        buttonSound.Play();
    }
}
