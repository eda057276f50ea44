using UnityEngine;

using UnityEngine.EventSystems;

/// <summary>
/// This component does nothing; attaching it has no effect.
/// </summary>
public class justSpinIt : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
