/*
 * Logs the current Time.timeScale to the console every frame.
 */
using UnityEngine;

public class sampleCube : MonoBehaviour{
    void Start()
    {
        
    }

    void Update()
    {
        Debug.Log("Time.timeScale = " + Time.timeScale);
    }
}
