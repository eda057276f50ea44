/*
 * Moves the object toward one of four corners at z = -6.9 (x 0.275 or 0.446, y 1.933 or 2.099),
 * closing 2 × deltaTime of the gap per frame. dir cycles 0 to 3 only once the object is within
 * 0.001 units, so each leg ends in a long, slow approach.
 */
using UnityEngine;

public class AffordableTable : MonoBehaviour {

    private int dir;
    private float x;
    private float y;
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        switch (dir) {
            case 0:
                x = 0.446f;
                y = 2.099f;
                break;
            case 1:
                x = 0.446f;
                y = 1.933f;
                break;
            case 2:
                x = 0.275f;
                y = 1.933f;
                break;
            case 3:
                x = 0.275f;
                y = 2.099f;
                break;
        }

        Vector3 newPos = new Vector3 (x, y, -6.9f);
        transform.position = Vector3.Lerp (transform.position, newPos, 2 * Time.deltaTime);
        if (enabled && Vector3.Distance (transform.position, newPos) < .001) {
            dir++;
            if (dir > 3) {
                dir = 0;
            }
        }
    }
}
