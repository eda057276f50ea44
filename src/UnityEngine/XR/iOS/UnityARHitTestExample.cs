/*
 * Turns a screen touch into a one-time placement of the selected container object on a detected AR
 * plane. Update reads the first touch, converts it to viewport coordinates and hit-tests against
 * existing plane extents. On the first hit while nothing is placed, it moves m_HitTransform to the
 * hit, swaps the UI objects, picks a rotation for the selected container, requests a leaderboard,
 * creates the prefab from Resources and writes spawn data into static fields on GameSparksManager
 * and GlobalScript. The static flag GameSparksManager.objectPlaced blocks further placement until
 * removeFlipObject destroys the object and clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.XR.iOS
{    
    public class UnityARHitTestExample : MonoBehaviour {
        public float maxRayDistance = 30.0f;
        /// <summary>
        /// Bit mask with only layer 10 set (1 &lt;&lt; 10 = 1024).
        /// </summary>
        public LayerMask collisionLayer = 1 << 10;  //ARKitPlane layer

        public Transform m_HitTransform;
        public GameObject flipObject;
        public GameObject tapToDrop;
        public GameObject redrop;

        /// <summary>
        /// Returns true only when this call placed an object. Only the first hit result is used,
        /// because the loop body always returns.
        /// </summary>
        bool HitTestWithResultType (ARPoint point, ARHitTestResultType resultTypes)
        {

            // Once an object is placed, touches do nothing until removeFlipObject or Start resets
            // this flag.
            if (!GameSparksManager.objectPlaced) {
                List<ARHitTestResult> hitResults = UnityARSessionNativeInterface.GetARSessionNativeInterface ().HitTest (point, resultTypes);
                if (hitResults.Count > 0) {
                    foreach (var hitResult in hitResults) {
                        m_HitTransform.position = UnityARMatrixOps.GetPosition (hitResult.worldTransform);
                        m_HitTransform.rotation = UnityARMatrixOps.GetRotation (hitResult.worldTransform);
                        Debug.Log (string.Format ("FLIPIT nul  at x:{0:0.######} y:{1:0.######} z:{2:0.######}", m_HitTransform.position.x, m_HitTransform.position.y, m_HitTransform.position.z));
                        tapToDrop.SetActive (false);
                        redrop.SetActive (true);
                        GameSparksManager.objectPlaced = true;
                        // The hit's rotation as Euler degrees in x, y and z, as the offsets below
                        // and the Instantiate call read them.
                        Quaternion startRot = new Quaternion (m_HitTransform.eulerAngles.x, m_HitTransform.eulerAngles.y, m_HitTransform.eulerAngles.z, 0);
                        Debug.Log("FLIPIT nul - pre startRot settting");
                        // Per-container offsets in degrees are added to the hit's Euler angles.
                        // For example, a hit at (0, 30, 0) with "TrafficCone" gives (90, 75, 0).
                        // Names not listed keep the hit rotation unchanged.
                        if (GlobalScript.containerSelected == "WaterJug") {
                            startRot = new Quaternion (startRot.x - 90f, startRot.y - 0f, startRot.z, 0);
                        } else if (GlobalScript.containerSelected == "stump") {
                            startRot = new Quaternion (startRot.x - 90f, startRot.y - 0f, startRot.z, 0);
                        } else if (GlobalScript.containerSelected == "Battery" || GlobalScript.containerSelected == "dumptruck" || GlobalScript.containerSelected == "cerealbox") {
                            startRot = new Quaternion (startRot.x - 90f, startRot.y, startRot.z, 0);
                        } else if (GlobalScript.containerSelected == "TrafficCone" || GlobalScript.containerSelected == "stool") {
                            startRot = new Quaternion (startRot.x + 90f, startRot.y + 45f, startRot.z, 0);
                        } else if (GlobalScript.containerSelected == "discus") {
                            startRot = new Quaternion (startRot.x + 180f, startRot.y, startRot.z, 0);
                        } else if (GlobalScript.containerSelected == "flashlight" || GlobalScript.containerSelected == "marker") {
                            startRot = new Quaternion (startRot.x, startRot.y, startRot.z + 90f, 0);
                        } else if (GlobalScript.containerSelected == "ketchup") {
                            startRot = new Quaternion (startRot.x, startRot.y + 180f, startRot.z, 0);
                        } else if (GlobalScript.containerSelected == "mailbox") {
                            startRot = new Quaternion (startRot.x + 180f, startRot.y + 25f, startRot.z, 0);
                        }
                        Debug.Log("FLIPIT nul - pre pull leaderboard");
                        // The leaderboard name is picked by the objectSelected index, so that
                        // index must be in range for leaderboardNames.
                        GameSparksManager.pullUserLeaderboard (GameSparksManager.leaderboardNames[GameSparksManager.objectSelected],"");
                        Debug.Log("FLIPIT nul - pre object instantiate");
                        // Loads the prefab whose Resources name equals containerSelected and
                        // places it at the hit position. Quaternion.Euler turns the degree triple
                        // held in startRot's x, y and z back into a real rotation.
                        flipObject = Instantiate(Resources.Load(GlobalScript.containerSelected, typeof(GameObject)), new Vector3(m_HitTransform.position.x, m_HitTransform.position.y, m_HitTransform.position.z), Quaternion.Euler(startRot.x, startRot.y, startRot.z)) as GameObject;
                        // Turning off kinematic mode lets physics move the new object, so it can
                        // fall and tumble.
                        flipObject.GetComponent<Rigidbody>().isKinematic = false;
                        flipObject.name = GlobalScript.containerSelected;
                        // The stored instance is what removeFlipObject later destroys.
                        GlobalScript.containerSelectedGO = flipObject;
                        GlobalScript.containerSelectedAS = GlobalScript.containerSelectedGO.GetComponent<AudioSource>();
                        // Only these names get a scale override; every other container keeps its
                        // prefab scale.
                        if (GlobalScript.containerSelected == "ketchup" || GlobalScript.containerSelected == "flashlight") {
                            flipObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        } else if (GlobalScript.containerSelected == "mailbox") {
                            flipObject.transform.localScale = new Vector3(0.21f, 0.21f, 0.21f);
                        }
                        GameSparksManager.spawnObjRot = new Vector3(startRot.x, startRot.y, startRot.z);
                        // The coin spawns dropY + 2 units above the object. For example, an object
                        // at y 0.5 with dropY 1 gives a coin y of 3.5.
                        GameSparksManager.spawnCoinPos = new Vector3(flipObject.transform.position.x, flipObject.transform.position.y + GlobalScript.dropY + 2f, flipObject.transform.position.z);
                        Debug.Log ("FLIPIT nul - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -  dropping GlobalScript.containerSelected =  " + GlobalScript.containerSelected + " position = " + flipObject.transform.position + " rotation = " + flipObject.transform.rotation + " dropY = " + GlobalScript.dropY);
                        GlobalScript.dropObjectStart = flipObject.transform.position;
                        return true;
                    }
                }
            }
            // Reached when an object is already placed or the hit test returned no results.
            return false;
        }

        public void planeDetectionOFF() {
        }

        /// <summary>
        /// Removes the placed object, clears the placed flag and hides the redrop UI, so the next
        /// touch that hits a plane places a new object.
        /// </summary>
        public void removeFlipObject() {
            Destroy(GlobalScript.containerSelectedGO);
            GameSparksManager.objectPlaced = false;
            redrop.SetActive(false);
            planeDetectionON();
        }

        public void planeDetectionON() {
        }

        // Use this for initialization
        void Start () {
            // Starts each run of this component with nothing placed, so the first plane hit can
            // place an object.
            GameSparksManager.objectPlaced = false;
        }
            
        // Update is called once per frame
        void Update () {
            // Only the first touch is read, and nothing happens without a target transform.
            if (Input.touchCount > 0 && m_HitTransform != null)
            {
                var touch = Input.GetTouch(0);
                // Both Began and Moved are accepted, so dragging a finger keeps hit-testing until
                // a placement succeeds.
                if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                {
                    // Viewport coordinates run from 0 to 1. For example, a touch at (540, 960) on
                    // a 1080x1920 screen gives (0.5, 0.5).
                    var screenPosition = Camera.main.ScreenToViewportPoint(touch.position);
                    ARPoint point = new ARPoint {
                        x = screenPosition.x,
                        y = screenPosition.y
                    };

                    // prioritize reults types
                    ARHitTestResultType[] resultTypes = {
                        ARHitTestResultType.ARHitTestResultTypeExistingPlaneUsingExtent, 
                    };

                    // Result types are tried in array order, and the loop stops at the first
                    // successful placement.
                    foreach (ARHitTestResultType resultType in resultTypes)
                    {
                        if (HitTestWithResultType (point, resultType))
                        {
                            return;
                        }
                    }
                }
            }
        }
    }
}
