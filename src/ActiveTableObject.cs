/*
 * Rewards the player once this object falls below height zero: it pays coinsReward through
 * GlobalScript, shows a knockoff popup on the Canvas, and destroys itself in the same frame.
 */
using UnityEngine;

public class activeTableObject : MonoBehaviour 
{
	Rigidbody rb;
	public int coinsReward;
	GameObject centerOfCanvas;
	GameObject canvas;
	GameObject knockoff;
	// Use this for initialization
	void Start () 
	{
		rb = GetComponent<Rigidbody>();
		centerOfCanvas = GameObject.Find("centerOfCanvas");
		canvas = GameObject.Find("Canvas");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(rb.position.y < 0)
		{
			GlobalScript.flipCoins += coinsReward;
			GlobalScript.givingCoins = true;
			GlobalScript.rewardCoins(coinsReward);
			knockoff = Instantiate(Resources.Load("knockoff", typeof(GameObject)), centerOfCanvas.transform.position, Quaternion.identity) as GameObject;
			knockoff.transform.SetParent(canvas.transform);
			// Spawns one coin per reward point, so a reward of zero or less spawns none.
			for(int i=1; i<=coinsReward;i++)
			{
				GlobalScript.SpawnCoin();
			}
			Destroy(gameObject);
		}
	}
}
