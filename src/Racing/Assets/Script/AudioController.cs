using UnityEngine;

public class AudioController : MonoBehaviour
{
	//Boolean for is driving
	private bool IsDriving;

	//Cooldown
	public float coolDown;
	
	//Audio Sources and Clips
	public AudioClip engine;
	public AudioSource audio;
	public AudioClip[] BackgroundMusic;
	public AudioSource BGM;
	
	
	void Update()
	{
		// coolDown keeps falling below zero until DrivingForward resets it to 4.
		coolDown -= Time.deltaTime;
		//If the cooldown has fallen below 0, playerIsDriving becomes false
		if (coolDown <=0)
		{
			IsDriving = false;	
		}
		
		//Play background randomly continuously
		if (!GetComponent<AudioSource>().isPlaying)
		{
			// Integer Random.Range excludes the max, so the index stays in range; an empty array
			// throws here.
			GetComponent<AudioSource>().clip = BackgroundMusic[Random.Range(0, BackgroundMusic.Length)];
			GetComponent<AudioSource>().Play();
		}
	}
	

	public void DrivingForward()
	{
		//If player wasn't driving, play engine clip
		if (!IsDriving)
		{	
			audio.PlayOneShot(engine);
			IsDriving = true;
			// The engine clip replays at most once per 4 seconds while accelerating.
			coolDown = 4f;
		}
	}
	
	static void Play (AudioSource source, AudioClip[] clips)
	{
		source.PlayOneShot(clips[Random.Range(0, clips.Length)]);
	}
}
