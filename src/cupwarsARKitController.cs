/*
 * Switches the AR placement UI by the static plane count: with at least one plane the redrop and
 * tap-to-drop controls show and the snack bar hides, and with none the reverse.
 */
using UnityEngine;

public class cupwarsARKitController : MonoBehaviour {

    public static int numPlanes = 0;
    public GameObject redrop;
    public GameObject SnackBar;
    public GameObject tapToDrop;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // activeSelf makes each switch happen once per change.
        if (numPlanes > 0 && !redrop.activeSelf) {
            redrop.SetActive(true);
            SnackBar.SetActive(false);
            tapToDrop.SetActive(true);
        }
        if (numPlanes <= 0 && redrop.activeSelf) {
            redrop.SetActive(false);
            SnackBar.SetActive(true);
            tapToDrop.SetActive(false);
        }
	}
}
