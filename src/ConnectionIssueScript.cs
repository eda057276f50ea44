/*
 * Runs a connection-problem pop-up. It plays a random failure sound on start, stays still for 2
 * seconds, then turns non-kinematic so physics drops it, and destroys itself 1 second later. A
 * pop-up tagged InsuffFunds also sets GlobalScript.spinGetCoins when removed, which starts the
 * coin spin in the menu. Clicking it selects the getCoins container, saves that choice and loads
 * scene 5 once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConnectionIssueScript : MonoBehaviour {

	public int connectionPhase = 1;
	public float startTime;
	public Rigidbody connectionrb;
	AudioClip fail1;
	AudioClip fail2;
	AudioClip fail3;
	AudioClip fail4;
	AudioClip fail5;
	AudioClip fail6;
	int soundNum;
	int soundNumPrev;
	int soundNum2;
	// Kept across pop-ups, so the next one can avoid the sound this one played.
	static int soundNumPrev2;
	AudioSource audioSource;
	bool loading;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
		connectionrb = GetComponent<Rigidbody>();
		audioSource = GetComponent<AudioSource>();

		fail1 = (AudioClip)Resources.Load("Sounds/fail8");
		fail2 = (AudioClip)Resources.Load("Sounds/fail15");
		fail3 = (AudioClip)Resources.Load("Sounds/fail23");


		playfailSound();
	}
	
	// Update is called once per frame
	void Update () {
		if(connectionPhase == 1 && Time.time - startTime > 2)
		{
			connectionPhase = 2;
			startTime = Time.time;
			connectionrb.isKinematic = false;
		}
		if(connectionPhase == 2 && Time.time - startTime > 1)
		{
			connectionPhase = 0;
			print ("name = " + this.name);
			if(this.tag.Equals("InsuffFunds"))
			{
				GlobalScript.spinGetCoins = true;
			}
			Destroy (this.gameObject);
		}
	}

	void playfailSound()
	{
		audioSource.enabled = true;

		// Random.Range with ints excludes the upper bound, so this picks 1, 2 or 3. Up to two
		// rerolls make it less likely to repeat the previous pop-up's sound, but a repeat is still
		// possible.
		soundNum2 = Random.Range(1, 4);

		audioSource.clip = fail1;
		if(soundNumPrev2 == soundNum2)
		{
			soundNum2 = Random.Range(1, 4);
			if(soundNumPrev2 == soundNum2)
			{
				soundNum2 = Random.Range(1, 4);
			}
		}

		if(soundNum2 == 1) 
		{
			audioSource.clip = fail1;
		} 
		else if(soundNum2 == 2) 
		{
			audioSource.clip = fail2;
		}
		else if(soundNum2 == 3) 
		{
			audioSource.clip = fail3;
		}
		soundNumPrev2 = soundNum2;
		audioSource.Play();
	}

	void OnMouseDown()
	{
		GlobalScript.comingFromScene = SceneManager.GetActiveScene().name;
		GlobalScript.menuViewing = "Flippable";
		GlobalScript.containerSelected = "getCoins";
		PlayerPrefs.SetString ("containerSelected", GlobalScript.containerSelected);
		// The loading flag keeps repeated clicks from starting more than one scene load.
		if(loading == false)
		{
			loading = true;
			GlobalScript.LoadScene(5);
		}
	}
}
