/*
 * Keeps a table object frozen except while GlobalScript.statusPlanesSide is "Wait". If it falls
 * below y 0 during that time, it shows a knockoff effect on the canvas, rewards coinsReward coins
 * and removes itself.
 */
using UnityEngine;

using GameSparks.Core;
using GameSparks.Api;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

using Facebook.Unity;


using UnityEngine.EventSystems;

public class MiscTableObjectScript : MonoBehaviour
{

    Rigidbody rb;
    public int coinsReward;
    GameObject centerOfCanvas;
    GameObject canvas;
    GameObject knockoff;
    // Use this for initialization
    void Start()
    {

        rb = GetComponent<Rigidbody>();
        // Both lookups run once; the knockoff effect is placed at centerOfCanvas and parented to
        // Canvas.
        centerOfCanvas = GameObject.Find("centerOfCanvas");
        canvas = GameObject.Find("Canvas");
    }

    // Update is called once per frame
    void Update()
    {

        if (GlobalScript.statusPlanesSide == "Wait")
        {

            rb.isKinematic = false;

            if (rb.position.y < 0)
            {
                knockoff = Instantiate(Resources.Load("knockoff", typeof(GameObject)), centerOfCanvas.transform.position, Quaternion.identity) as GameObject;

                knockoff.transform.SetParent(canvas.transform);

                // One SpawnCoin call runs per reward point, so a reward of 3 spawns 3 coins and
                // adds 3 to flipCoins.
                for (int i = 1; i <= coinsReward; i++)
                {
                    GlobalScript.SpawnCoin();
                }

                GlobalScript.flipCoins += coinsReward;
                GlobalScript.givingCoins = true;

                GlobalScript.rewardCoins(coinsReward);

                Destroy(gameObject);
            }
        }
        else
        {
            rb.isKinematic = true;
        }
    }
}
