/*
 * Fades a UI Image's alpha toward 1 while GlobalScript.cameraBlur is set and toward 0 otherwise.
 * The flag is forced off when there is no selected container or it has dropped below y = 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;





public class BlurScript : MonoBehaviour
{

    float blurSpeed = 15f;

    Color origColor;
    Color clearColor;

    Color curColor;



    // Use this for initialization
    void Start()
    {

        Debug.Log("f");

        GlobalScript.cameraBlur = false;

        // Both target colors keep the image's starting RGB and differ only in alpha.
        origColor = gameObject.GetComponent<Image>().color; ;
        origColor.a = 1f;

        clearColor = gameObject.GetComponent<Image>().color;
        clearColor.a = 0f;

    }

    // Update is called once per frame
    void Update()
    {

        if (GlobalScript.containerSelectedGO == null)
        {
            GlobalScript.cameraBlur = false;
        }
        else if (GlobalScript.containerSelectedGO.transform.position.y < 0)
        {
            GlobalScript.cameraBlur = false;
        }


        curColor = gameObject.GetComponent<Image>().color;

        if (GlobalScript.cameraBlur)
        {

            // Lerp with 5 * deltaTime moves about 8% of the way per frame at 60 fps and stops
            // updating past 0.95 or 0.05, so alpha settles near, not at, the target.
            if (gameObject.GetComponent<Image>().color.a < .95f)
            {
                gameObject.GetComponent<Image>().color = Color.Lerp(curColor, origColor, 5f * Time.deltaTime);
            }
        }
        else
        {

            if (gameObject.GetComponent<Image>().color.a > .05f)
            {
                gameObject.GetComponent<Image>().color = Color.Lerp(curColor, clearColor, 5f * Time.deltaTime);
            }
        }

        if (GlobalScript.cameraBlur)
        {

            StartCoroutine(blurShake());

        }

    }


    /// <summary>
    /// Yields one frame and ends; Update starts one every frame while blur is on.
    /// </summary>
    public IEnumerator blurShake()
    {
        yield return null;
    }
}
