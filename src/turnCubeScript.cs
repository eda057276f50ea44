using UnityEngine;

/// <summary>
/// Gives a decorative menu cube a random spin once at start and leaves the physics engine to carry
/// it.
/// </summary>
public class turnCubeScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Random.Range(1, 20) gives 1..19, so each torque axis ends up in -9..9. The spin
        // direction varies from cube to cube.
        this.GetComponent<Rigidbody> ().AddTorque (new Vector3 (Random.Range (1, 20) - 10, Random.Range (1, 20) - 10, Random.Range (1, 20) - 10));
    }

    // Update is called once per frame
    void Update () {
    }
}
