using UnityEngine;

/// <summary>
/// Spins a menu letter about its vertical axis with a single torque impulse.
/// </summary>
public class turnLetterScript : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Torque is applied only once. Any later change in spin comes from the Rigidbody's drag
        // settings, not from this script.
        this.GetComponent<Rigidbody> ().AddTorque (new Vector3 (0, -10, 0));
    }

    // Update is called once per frame
    void Update () {

    }
}
