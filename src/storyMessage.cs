using UnityEngine;
using UnityEngine.UI;

public class storyMessage : MonoBehaviour {
    public GameObject messHideObj;
    public GameObject messShowObj;

    public static string mess;

    private string messStatus;

    private float showTime;

    private Vector3 messShowPos;
    private Vector3 messHidePos;

	// Use this for initialization
	void Start () {

        messShowPos = messShowObj.transform.localPosition;
        messHidePos = messHideObj.transform.localPosition;

        // OnEnable has already set the status to show, so the banner slides in from the hide
        // position.
        this.transform.localPosition = messHidePos;

        showTime = Time.time;

        // mess is read here, after the scene's scripts have woken, and again each time the banner
        // is enabled.
        this.GetComponentInChildren<Text>().text = mess;
	}
	
	// Update is called once per frame
	void Update () {

        if((Vector3.Distance(this.transform.localPosition, messShowPos) > 0.1f && messStatus == "show") || (Vector3.Distance(this.transform.localPosition, messHidePos) > 0.1f && messStatus == "hide"))
        {
            if(messStatus == "show")
            {
                this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, messShowPos, 3f * Time.deltaTime);
            }

            if(messStatus == "hide")
            {
                this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, messHidePos, 3f * Time.deltaTime);
            }
        }

        if(Vector3.Distance(this.transform.localPosition, messHidePos) < 0.1f && messStatus == "hide")
        {
            this.gameObject.SetActive(false);
        }

        // showTime is set again each time the banner is enabled, so the three seconds count from
        // the latest showing.
        if(Time.time - showTime > 3.0f)
        {
            messStatus = "hide";
        }
	}

    void OnEnable()
    {
        messStatus = "show";
        showTime = Time.time;
        this.GetComponentInChildren<Text>().text = mess;
    }
}
