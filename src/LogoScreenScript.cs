/*
 * Behaviour with an empty Start, so attaching it has no effect.
 */
using UnityEngine;

public class LogoScreenScript : MonoBehaviour {

    void Start () {
    }
}
