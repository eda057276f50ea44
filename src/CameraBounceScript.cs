/*
 * Makes a short horizontal camera wobble while GlobalScript.cameraBoucing is set. Timed from
 * GlobalScript.bounceStart, it eases the Main Camera toward x + 0.025, then x - 0.025, then back.
 * After 0.3 s it clears the flag and destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;



public class CameraBounceScript : MonoBehaviour
{
    Vector3 origCameraPos;
    Vector3 newCameraPos1;
    Vector3 newCameraPos2;

    GameObject mainCamera;

    float bounceTime;

    // Use this for initialization
    void Start()
    {

        mainCamera = GameObject.Find("Main Camera");

        origCameraPos = mainCamera.transform.position;

        newCameraPos1 = new Vector3(origCameraPos.x + 0.025f, origCameraPos.y, origCameraPos.z);
        newCameraPos2 = new Vector3(origCameraPos.x - 0.025f, origCameraPos.y, origCameraPos.z);

    }

    // Update is called once per frame
    void Update()
    {

        if (GlobalScript.cameraBoucing)
        {

            bounceTime = Time.time - GlobalScript.bounceStart;

            // With 1 * deltaTime each frame covers under 2% of the gap at 60 fps, and at exactly
            // 0.1 or 0.2 s no branch moves the camera.
            if (bounceTime < 0.1f)
            {
                mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, newCameraPos1, 1 * Time.deltaTime);
            }

            if (bounceTime > 0.1f && bounceTime < 0.2f)
            {
                mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, newCameraPos2, 1 * Time.deltaTime);
            }

            if (bounceTime > 0.2f)
            {
                mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, origCameraPos, 1 * Time.deltaTime);
            }

            if (bounceTime > 0.3f)
            {
                GlobalScript.cameraBoucing = false;
                Destroy(gameObject);
            }

        }


    }

}
