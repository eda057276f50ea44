/*
 * Animates a reward coin that falls under physics for a second, flies toward a camera point, then
 * toward a score point, and finally plays a bank sound and destroys itself. coinPhase steps from 1
 * to 2 to 3 to 0, and startTime is reset at each step; phases 2 and 3 last 0.25 s each. Start
 * picks the target points for the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FlipCoinScript : MonoBehaviour 
{
	public Vector3 scoreCoinPos;
	public Vector3 mainCameraPos;
	public float startTime;
	public int coinPhase = 1;
	public float soundTime;
	public GameObject mainCamera;
	public GameObject scoreCoin;
	int soundNum, soundNumPrev, soundNum2;
	// Kept across coins, so the next one can avoid the clip this one played.
	static int soundNumPrev2;
	AudioSource audioSource;
	public Rigidbody coinrb;
	// Use this for initialization
	void Start () 
	{
		coinrb = GetComponent<Rigidbody>();
		audioSource = GetComponent<AudioSource>();
		startTime = Time.time;
		soundTime = Time.time;
		mainCamera = GameObject.Find("Main Camera");
		scoreCoin = GameObject.Find("ScoreCoin");
		// Targets are fixed per scene at Start, and any scene not named below falls through to the
		// last pair.
		if(SceneManager.GetActiveScene().name == "getCoins")
		{
			scoreCoinPos = new Vector3(2.30f, 3.10f, -5.30f);
			mainCameraPos = new Vector3(0, 1f, -8f);
		}
		else if(SceneManager.GetActiveScene().name == "menu")
		{
			scoreCoinPos = new Vector3(2.75f, 4.20f, 0.00f);
			mainCameraPos = new Vector3(0, .125f, -3f);
		}
		else if(SceneManager.GetActiveScene().name == "cupwarsAR")
		{
			 // In the AR scene both targets are the AR camera's position at spawn time, and the
			 // later phases skip the position lerp there.
			 mainCamera = GameObject.Find("First Person Camera");
			 scoreCoinPos = mainCamera.transform.position;
			mainCameraPos = mainCamera.transform.position;
		}
		else
		{
			scoreCoinPos = new Vector3(0.45f, 1.55f, -0.025f);
			mainCameraPos = new Vector3(0, 1.15f, -.7f);
		}
		

	}
	
	// Update is called once per frame
	void Update () 
	{
		// In any scene outside this list the coin stays in phase 1 and this script never destroys
		// it.
		if(SceneManager.GetActiveScene().name == "cupwars" || SceneManager.GetActiveScene().name == "getCoins" || SceneManager.GetActiveScene().name == "menu" || SceneManager.GetActiveScene().name == "LivingUnder" || SceneManager.GetActiveScene().name == "SelraTia" || SceneManager.GetActiveScene().name == "cupwarsAR")
		{
			if(coinPhase == 1 && Time.time-startTime > 1)
			{
				coinPhase = 2;
				startTime = Time.time;
				coinrb.isKinematic = true;
			}
			if(coinPhase == 2)
			{
				if(Time.time-startTime < 0.25f)
				{
					if(SceneManager.GetActiveScene().name != "cupwarsAR")
					{
						// Lerp by 5*deltaTime covers a fixed share of the remaining gap each
						// frame, about 8% at 60 fps, so the coin eases in and may stop short when
						// the 0.25 s ends.
						transform.position = Vector3.Lerp(transform.position, mainCameraPos, 5*Time.deltaTime);
					}
				}
				else
				{
					coinPhase = 3;
					startTime = Time.time;
					coinrb.AddTorque(new Vector3(UnityEngine.Random.Range(1, 18), UnityEngine.Random.Range(1, 18), UnityEngine.Random.Range(1, 18)));
				}
			}
			if(coinPhase == 3)
			{
				
				if(Time.time-startTime < 0.25f)
				{
					if(SceneManager.GetActiveScene().name != "cupwarsAR")
					{
						transform.position = Vector3.Lerp(transform.position, scoreCoinPos, 5*Time.deltaTime);
					}
				}
				else
				{
					coinPhase = 0;
					playBankSound();
					Destroy(gameObject);
				}
			}
		}
	}
	void playBankSound()
	{
		audioSource.enabled = true;
		// Int Random.Range excludes the upper bound, so this yields 1 or 2; the two rerolls make a
		// repeat of soundNumPrev2 less likely but still possible.
		soundNum2 = UnityEngine.Random.Range(1, 3);
		audioSource.clip = GameSparksManager.bank1;
		if(soundNumPrev2==soundNum2)
		{
			soundNum2 = UnityEngine.Random.Range(1, 3);
			if(soundNumPrev2==soundNum2)
			{
				soundNum2 = UnityEngine.Random.Range(1, 3);
			}
		}
		if(soundNum2 == 1)
		{
			audioSource.clip = GameSparksManager.bank1;
		}
		if(soundNum2 == 2)
		{
			audioSource.clip = GameSparksManager.bank2;
		}
		if(soundNum2 == 3)
		{
			audioSource.clip = GameSparksManager.bank3;
		}
		soundNumPrev2 = soundNum2;
		// The coin is destroyed this frame, so the clip plays from an object of its own.
		AudioSource.PlayClipAtPoint(audioSource.clip, transform.position, audioSource.volume);
	}
	void OnCollisionEnter(Collision other)
	{
	}
}
