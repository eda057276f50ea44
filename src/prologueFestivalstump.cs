/*
 * Plays a scripted conversation one row at a time. Each tap fades the speech bubble out, loads the
 * next row's text, bubble sprite and bubble position along with every character's mouth and eye
 * sprites, then fades the bubble back in and waits for another tap. Start lays out the bubble, tap
 * button and prompt, and sets nextFrame so the first row appears without a tap. Update runs the
 * fade as two phases switched by the static flags fadeOut and nextFrame, calling moveStory at the
 * invisible point between them. After every row has been shown, moveStory clears thisOne and hands
 * control to prologue.nextChapter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class prologueFestivalstump : MonoBehaviour
{
    Vector3 txtPos;
    Vector3 markerPos;

    public GameObject stumpEyes;
	public GameObject stumpMouth;
	public GameObject cupmouth;

	public GameObject BackToMenu;
	public GameObject teapot;
	public GameObject teapotMouth;
	public GameObject marker;
	public GameObject markereyes;
	public GameObject markermouth;

	public GameObject canvas;

    public GameObject speech;
    public GameObject message;
    public GameObject button;

	/// <summary>
	/// Index of the next row moveStory will load from all five script arrays. It also equals the
	/// number of rows already shown.
	/// </summary>
	public int dialogNum;
	/// <summary>
	/// Must equal the row count of dialog and of each script array. A larger value throws
	/// IndexOutOfRangeException in moveStory, and a smaller one leaves the last rows unseen. All
	/// five arrays have 19 rows.
	/// </summary>
	public const int dialogLength = 19;
    /// <summary>
    /// These flags are static, so they are shared by every instance and keep their values across
    /// scene loads; Start resets those that a play changes.
    /// </summary>
    public static bool nextFrame = false;
    public static bool fadeOut = true;
    public static bool buttonFade = true;
    public static bool thisOne = true;
    public static bool gotoNext = false;

    /// <summary>
    /// Colours of the bubble sprite and its text as set in the scene, captured in Start. Fades keep
    /// their RGB and move only alpha, and the end of each fade-in restores these colours exactly.
    /// </summary>
    public Color tmpSpeechColor;
    public Color tmpSpeechTextColor;

    public string dialogTxt;

	/// <summary>
	/// Rows of stumpscript, teapotscript, markerscript and cupscript are matched to dialog by array
	/// index, not by the first column, so row i of each must belong to the same line of dialog.
	/// Column 1 is a sprite name for Resources.Load.
	/// </summary>
	public string[,] stumpscript = new string [,] {

		{"2","stumpmouthopen"},
		{"3","stumpmouthclosed"},
		{"4","stumpmouthopen"},
		{"5","stumpmouthclosed"},
		{"8","stumpmouthopen"},
		{"10","stumpmouthopen"},
		{"11","stumpmouthclosed"},
		{"15","stumpmouthopen"},
		{"17","stumpmouthopen"},
		{"18","stumpmouthclosed"},
		{"19","stumpmouthopen"},
		{"21","stumpmouthopen"},
		{"22","stumpmouthclosed"},
		{"23","stumpmouthclosed"},
		{"24","stumpmouthclosed"},
		{"25","stumpmouthopen"},
		{"26","stumpmouthclosed"},
		{"27","stumpmouthclosed"},
		{"28","stumpmouthclosed"}

	};

	public string[,] teapotscript = new string [,] {

		{"2","teapotmouthclosed"},
		{"3","teapotmouthyell"},
		{"4","teapotmouthclosed"},
		{"5","teapotmouthclosed"},
		{"8","teapotmouthclosed"},
		{"10","teapotmouthclosed"},
		{"11","teapotmouthclosed"},
		{"15","teapotmouthclosed"},
		{"17","teapotmouthclosed"},
		{"18","teapotmouthclosed"},
		{"19","teapotmouthclosed"},
		{"21","teapotmouthclosed"},
		{"22","teapotmouthclosed"},
		{"23","teapotmouthclosed"},
		{"24","teapotmouthclosed"},
		{"25","teapotmouthclosed"},
		{"26","teapotmouthclosed"},
		{"27","teapotmouthclosed"},
		{"28","teapotmouthclosed"}
	};

	/// <summary>
	/// Columns are: 1 the eyes sprite, 2 the mouth sprite, and 3 to 5 the marker's world x, y, z
	/// target, parsed the same way as dialog's positions.
	/// </summary>
	public string[,] markerscript = new string [,] {
		{"2", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"3", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"4", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"5", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"8", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"10", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"11", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"15", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"17", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"18", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"19", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"21", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"22", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"23", "markereyesleft","markermouthopenleft","0.2826","1.0867","-0.2026"},
		{"24", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"25", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"26", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"27", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"},
		{"28", "markereyesleft","markermouthclosedleft","0.2826","1.0867","-0.2026"}

	};

	public string[,] cupscript = new string [,] {

		{"2","cupmouthdespondent"},
		{"3","cupmouthdespondent"},
		{"4","cupmouthdespondent"},
		{"5","cupmouthnormaltalk"},
		{"8","cupmouthdespondent"},
		{"10","cupmouthdespondent"},
		{"11","cupmouthnormaltalk"},
		{"15","cupmouthdespondent"},
		{"17","cupmouthdespondent"},
		{"18","cupmouthnormaltalk"},
		{"19","cupmouthdespondent"},
		{"21","cupmouthdespondent"},
		{"22","cupmouthnormaltalk"},
		{"23","cupmouthdespondent"},
		{"24","cupmouthnormaltalk"},
		{"25","cupmouthdespondent"},
		{"26","cupmouthnormaltalk"},
		{"27","cupmouthnormaltalk"},
		{"28","cupmouthdespondent"}
	};


    /// <summary>
    /// Each row holds: 0 an id the code never reads, 1 the text shown, 2 the speaker stored in
    /// dialogTxt, 3 the bubble sprite name (also checked against "none" to hide the bubble), and 4
    /// to 6 the bubble's local position.
    /// </summary>
    public string[,] dialog = new string [,] {
		
		{
			"2", "I heard what happened\nat the parade.","stump", "speechRight", "-0.3281","1.3638","-0.2087"
		},
		{
			"3", "We need to\nrescue Discus!","teapot", "speechLeft","0.2639","1.3638","-0.2087"
		},
		{
			"4", "This was all foretold\nby the prophecy.","stump", "speechRight","-0.3281","1.3638","-0.2087"
		},
		{
			"5", "You knew?  Then why take\nthe cube out of it's case?","cup", "speechLeft","-0.0069","1.3638","-0.2087"
		},
		{
			"8", "The prophecy tells of\na cup that has the power to\njoin the MacGuffin cubes . . .","stump", "speechRight","-0.3281","1.3638","-0.2087"
		},
		{
			"10", ". . . and save Containeraria\nfrom a powerful\nevil force.","stump", "speechRight","-0.3281","1.3638","-0.2087"
		},
		{
			"11", "I see where this is going.\nI'm not doing it.","cup", "speechLeft","-0.0069","1.3638","-0.2087"
		},
		{
			"15", "The cubes can only\nbe joined at the . . .","stump", "speechRight","-0.3281","1.3638","-0.2087"
		},
		{
			"17", ". . . big celestial alignment\nthat happens\nevery 1000 years . . .","stump", "speechRight","-0.3281","1.3638","-0.2087"
		},
		{
			"18", "No.","cup", "speechLeft","-0.0069","1.3638","-0.2087"
		},
		{
			"19", ". . . that just happens to be\ncoming up really soon . . ","stump", "speechRight","-0.3281","1.3638","-0.2087"
		},
		{
			"21", ". . . but just enough time\nto get all the cubes.","stump", "speechRight","-0.3281","1.3638","-0.2087"
		},
		{
			"22", "No","cup", "speechLeft","-0.0069","1.3638","-0.2087"
		},
		{
			"23", "You're amazing Cup!\nYou can do it!","marker", "speechRight","-0.1836","1.4134","-0.2087"
		},
		{
			"24", "Prophecy??  Unite them?\nWho makes this stuff up?","cup", "speechLeft","-0.0069","1.3638","-0.2087"
		},
		{
			"25", "Marker here\nwill assist you.", "stump", "speechRight","-0.3281","1.3638","-0.2087"
		},
		{
			"26", "I guess my opinion\ndoesn't matter.","cup", "speechLeft","-0.0069","1.3638","-0.2087"
		},
		{
			"27", "Fine.  If it will get me\naway from you nutjobs.\n I'll do it.","cup", "speechLeft","-0.0069","1.3638","-0.2087"
		},
		{
			"28", "Marker and Cup set off\nto rescue Discus and return\nthe white MacGuffin Cube.", "ribbonframebig", "ribbonframebig","0","1.4134","-0.1168"
		}
    };
	
    
    // Use this for initialization
    void Start()
    {
		dialogNum = 0;

		canvas = GameObject.Find("Canvas");
        
        txtPos = speech.transform.localPosition;

        // Setting nextFrame makes Update start a fade at once, so the first row is loaded and
        // shown without waiting for a tap.
        nextFrame = true;
        // A replay starts as the first play did.
        fadeOut = true;
        thisOne = true;

        tmpSpeechColor = speech.GetComponent<SpriteRenderer>().color;
        tmpSpeechTextColor = speech.GetComponentInChildren<TextMesh>().color;

    

        // Positions are set relative to the canvas while this object is parented to it. The object
        // is then detached and placed at the world origin at unit scale.
        transform.SetParent(canvas.transform);
        transform.localPosition = new Vector3(0f, 0f, -1f);

        button.transform.SetParent(canvas.transform);
        button.transform.localPosition = new Vector3(0f, 0f, -5f);

        message.GetComponentInChildren<Text>().text = "tap to continue";
        message.transform.SetParent(canvas.transform);
        message.transform.localPosition = new Vector3(-230f, -230f, 0f);



        transform.SetParent(null);
        transform.position = new Vector3(0, 0, 0);
        transform.localScale = new Vector3(1, 1, 1);
        transform.SetAsLastSibling();

        // As the canvas's last child, the button is drawn over its earlier siblings and is hit
        // first by UI raycasts, so it catches the taps.
        button.transform.SetAsLastSibling();

        Debug.Log("start dialogNum = " + dialogNum);

		// BackToMenu is moved last after the button, so if both are under the canvas it sits above
		// the tap button.
		BackToMenu = GameObject.Find ("BackToMenu");
		BackToMenu.transform.SetAsLastSibling ();
    }
    // Update is called once per frame
    void Update()
    {
        // Nothing happens until Start or screenTap sets nextFrame. A tap during a fade changes
        // nothing, because nextFrame is already true.
        if (thisOne) {

            if (nextFrame)
            {
                message.SetActive(false);

                if (fadeOut)
                {
                    // Lerp with t = 5 * deltaTime closes a fixed share of the remaining gap each
                    // frame. At 60 fps t is about 0.083, so alpha falls from 1 to below 0.05 in
                    // about 35 frames, roughly 0.6 seconds. The fade-in uses the same rate.
                    speech.GetComponent<SpriteRenderer>().color = Color.Lerp(speech.GetComponent<SpriteRenderer>().color, new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 0f), 5f * Time.deltaTime);
                    speech.GetComponentInChildren<TextMesh>().color = Color.Lerp(speech.GetComponentInChildren<TextMesh>().color, new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 0f), 5f * Time.deltaTime);

                    // Lerp only approaches 0, so this threshold ends the fade. Alpha is snapped to
                    // 0, and the next row is loaded while the bubble is invisible.
                    if (speech.GetComponent<SpriteRenderer>().color.a < 0.05)
                    {
                        speech.GetComponent<SpriteRenderer>().color = new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 0f);
                        speech.GetComponentInChildren<TextMesh>().color = new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 0f);
                        fadeOut = false;
                        moveStory();
                    }
                }
                else
                {
                    speech.GetComponent<SpriteRenderer>().color = Color.Lerp(speech.GetComponent<SpriteRenderer>().color, new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 1f), 5f * Time.deltaTime);
                    speech.GetComponentInChildren<TextMesh>().color = Color.Lerp(speech.GetComponentInChildren<TextMesh>().color, new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 1f), 5f * Time.deltaTime);

                    // The marker eases toward the row's markerPos only during the fade-in, at t =
                    // 6 * deltaTime. When the fade-in ends, it stops wherever it has reached.
                    marker.transform.position = Vector3.Lerp(marker.transform.position, markerPos, 6f * Time.deltaTime);

                    // Past 0.95 the exact captured colours are restored and the prompt is shown.
                    // Clearing nextFrame then makes Update idle until screenTap.
                    if (speech.GetComponent<SpriteRenderer>().color.a > 0.95)
                    {
                        speech.GetComponent<SpriteRenderer>().color = tmpSpeechColor;
                        speech.GetComponentInChildren<TextMesh>().color = tmpSpeechTextColor;

                        message.SetActive(true);
                        fadeOut = true;
                        nextFrame = false;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Called by the tap button. It only raises the static nextFrame flag, which Update then acts
    /// on.
    /// </summary>
    public void screenTap()
    {
        nextFrame = true;
    }

    public void moveStory()
    {
        // After the last row has faded out, the else branch runs. Clearing thisOne stops Update
        // until the chapter starts again, so nextChapter is reached only once a play.
        if (dialogNum < dialogLength)
        {
            // dialogTxt gets the speaker column, not the displayed text.
            dialogTxt = dialog[dialogNum, 2];
            // The position strings have a '.' decimal point, so float.Parse reads them in the
            // invariant culture, whatever the device's.
            speech.transform.localPosition = new Vector3(float.Parse(dialog[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(dialog[dialogNum, 5], CultureInfo.InvariantCulture), float.Parse(dialog[dialogNum, 6], CultureInfo.InvariantCulture));

            // Resources.Load returns null for a name with no matching sprite asset, which leaves
            // the bubble with no sprite.
            speech.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 3]);  
            // Only "none" hides the bubble. Every other name, including "ribbonframebig" in the
            // last row, shows it.
            switch (dialog[dialogNum, 3])
            {
                case "ribbonframe":
                    speech.SetActive(true);
                    break;
                case "none":
                    speech.SetActive(false);
                    break;
                default:
                    speech.SetActive(true);
                    break;
            }





            speech.GetComponentInChildren<TextMesh>().text = dialog[dialogNum, 1];
            // The marker's target is read here, but Update's fade-in applies it gradually rather
            // than at once.
            markerPos = new Vector3(float.Parse(markerscript[dialogNum, 3], CultureInfo.InvariantCulture), float.Parse(markerscript[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(markerscript[dialogNum, 5], CultureInfo.InvariantCulture));


            cupmouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(cupscript[dialogNum, 1]);
			stumpMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(stumpscript[dialogNum, 1]);
			teapotMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(teapotscript[dialogNum, 1]);
			markermouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(markerscript[dialogNum, 2]);
			markereyes.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(markerscript[dialogNum, 1]);



            Debug.Log("movestory dialogNum = " + dialogNum);
            // The index is incremented after use. Once row 18 is shown, dialogNum is 19, so the
            // next fade-out takes the else branch.
            dialogNum++;
        }
        else
        {
            thisOne = false;
            prologue.nextChapter(); 
        }

    }


}
