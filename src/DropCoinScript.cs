using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DropCoinScript : MonoBehaviour 
{
	/// <summary>
	/// Each dropped coin lives one second, then plays a bank clip and destroys itself.
	/// </summary>
	public float startTime;
	AudioClip bank1, bank2, bank3, bank4, bank5, bank6;
	int soundNum, soundNum2;
	// Kept across coins, so the next one can avoid the clip this one played.
	static int soundNumPrev2;
	AudioSource audioSource;
	// Use this for initialization
	void Start () 
	{
		startTime = Time.time;
		audioSource = GetComponent<AudioSource>();
		bank1 = (AudioClip)Resources.Load("Sounds/bank1");
		bank2 = (AudioClip)Resources.Load("Sounds/bank2");
		bank3 = (AudioClip)Resources.Load("Sounds/bank3");
		bank4 = (AudioClip)Resources.Load("Sounds/bank4");
		bank5 = (AudioClip)Resources.Load("Sounds/bank5");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time-startTime > 1)
		{
			playBankSound();
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// Range(1, 6) excludes 6, so picks are 1 to 5.
	/// </summary>
	void playBankSound()
	{
		audioSource.enabled = true;
		soundNum2 = UnityEngine.Random.Range(1, 6);
		audioSource.clip = bank1;
		// Two redraws make repeating the previous clip less likely, though still possible.
		if(soundNumPrev2==soundNum2)
		{
			soundNum2 = UnityEngine.Random.Range(1, 6);
			if(soundNumPrev2==soundNum2)
			{
				soundNum2 = UnityEngine.Random.Range(1, 6);
			}
		}
		if(soundNum2 == 1)
		{
			audioSource.clip = bank1;
		}
		if(soundNum2 == 2)
		{
			audioSource.clip = bank2;
		}
		if(soundNum2 == 3)
		{
			audioSource.clip = bank3;
		}
		if(soundNum2 == 4)
		{
			audioSource.clip = bank4;
		}
		if(soundNum2 == 5)
		{
			audioSource.clip = bank5;
		}
		soundNumPrev2 = soundNum2;
		// The coin is destroyed this frame, so the clip plays from an object of its own.
		AudioSource.PlayClipAtPoint(audioSource.clip, transform.position, audioSource.volume);
	}
}
