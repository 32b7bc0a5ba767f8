/*
 * Keeps thunder playing by starting a random clip whenever the AudioSource falls silent. While a
 * clip plays, the light's intensity eases up toward 2.6 and back down toward 0 in turn.
 */
using UnityEngine;

public class PlayRandomThunderSound : MonoBehaviour {
	public AudioClip[] thunderClip;
	public Light light;
	bool reached;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!GetComponent<AudioSource>().isPlaying)
		{
			// The int overload excludes its maximum, so only indices 0 to 2 are picked.
			int rand = Random.Range(0,3);
			GetComponent<AudioSource>().PlayOneShot(thunderClip[rand]);
		}
		if(GetComponent<AudioSource>().isPlaying && light != null)
		{
			if(reached == false)
				light.intensity = Mathf.Lerp(light.intensity, 2.6f, Time.deltaTime );
			else
				light.intensity = Mathf.Lerp(light.intensity, 0f, Time.deltaTime );
			// The direction flips past 2.5 and below 0.2, which gives the rise-and-fall cycle.
			if(light.intensity < 0.2f)
				reached = false;
			else if(light.intensity > 2.5)
				reached = true;
			
		}
	}
}
