/*
 * Returns a rigidbody to its start position and rotation when it passes local z < -0.15 below y
 * 1.2, after 17 s since the last reset, or when its summed axis speed drops under 0.2.
 */
using UnityEngine;

public class barrel : MonoBehaviour
{

    private float lifetime;
    private Vector3 startPos;
    private Quaternion startRot;

    // Use this for initialization
    void Start()
    {

        startPos = transform.position;
        startRot = transform.rotation;

        lifetime = Time.time;

    }

    // Update is called once per frame
    void Update()
    {

        float vel = Mathf.Abs(gameObject.GetComponent<Rigidbody>().velocity.x) + Mathf.Abs(gameObject.GetComponent<Rigidbody>().velocity.y) + Mathf.Abs(gameObject.GetComponent<Rigidbody>().velocity.z);

        if ((transform.localPosition.z < -0.15f && transform.localPosition.y < 1.2f) || Time.time - lifetime > 17f || vel < .2f)
        {

            lifetime = Time.time;

            transform.rotation = startRot;
            transform.position = startPos;

        }

    }

}
