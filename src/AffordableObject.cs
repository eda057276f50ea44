/*
 * Moves the object toward one of four corners of a small rectangle at z = -6.9 (x -0.53 or -0.252,
 * y 1.903 or 2.099). Each frame Lerp closes 2 × deltaTime of the gap, about 3% at 60 fps. Within
 * 0.1 units, dir steps 0→1→2→3→0 and the loop repeats.
 */
using UnityEngine;

public class AffordableObject : MonoBehaviour {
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
                x = -0.252f;
                y = 2.099f;
                break;
            case 1:
                x = -0.252f;
                y = 1.903f;
                break;
            case 2:
                x = -0.53f;
                y = 1.903f;
                break;
            case 3:
                x = -0.53f;
                y = 2.099f;
                break;
        }

        Vector3 newPos = new Vector3 (x, y, -6.9f);
        transform.position = Vector3.Lerp (transform.position, newPos, 2 * Time.deltaTime);
        if (enabled && Vector3.Distance (transform.position, newPos) < .1) {
            dir++;
            if (dir > 3) {
                dir = 0;
            }
        }
    }
}
