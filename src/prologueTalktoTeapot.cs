/*
 * Plays a scripted conversation between a cup and a teapot, one row of the dialog table at a time.
 * Start moves this object, the speech bubble and the "tap to continue" message under the Canvas
 * and detaches the 3D scene to the world origin. When nextFrame is set, Update fades the bubble
 * out, calls moveStory to load the next row's text, sprites and target positions, then fades it
 * back in while easing the cup and teapot toward those targets. After the last row, moveStory
 * clears thisOne and calls prologue.nextChapter. The flags are static, so they are shared by every
 * instance and survive scene reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class prologueTalktoteapot : MonoBehaviour
{
    Vector3 txtPos;
    // Each Dialog has:  String of Text, "teapot", "cup" or "" for who talks, sprite names for cup eyes and mouth,
    //    x/y/z position for the cup, sprite names for teapot mouth and eyes, x/y/z position for the teapot

    public GameObject cup;
    public GameObject cupEyes;
    public GameObject cupMouth;
    public GameObject teapot;
    public GameObject teapotEyes;
    public GameObject teapotMouth;
    public GameObject message;
    public GameObject thisscene;
    public GameObject speech;
    public GameObject canvas;
    public GameObject BackToMenu;

    public static bool gotoNext = false;
    public static bool nextFrame = false;  // Advance to the next dialog
    public static bool fadeOut = true;     // Toggle between fadeout or fadein mode
    public static bool buttonFade = true;
    /// <summary>
    /// Gates all of Update. moveStory clears it after the last row, which leaves Update doing
    /// nothing.
    /// </summary>
    public static bool thisOne = true;

    /// <summary>
    /// Target world position of the cup. moveStory parses it from columns 4 to 6, and Update's
    /// fade-in branch eases the cup toward it.
    /// </summary>
    private float cupX;
    private float cupY;
    private float cupZ;

    /// <summary>
    /// Target world position of the teapot, parsed from columns 9 to 11 in the same way.
    /// </summary>
    private float teapotX;
    private float teapotY;
    private float teapotZ;

    /// <summary>
    /// Index of the next row to show, zero unless set otherwise. moveStory reads that row and then
    /// increments, so after row 10 the value is 11 and the next call ends the story.
    /// </summary>
    public int dialogNum;

    /// <summary>
    /// Number of dialog rows.
    /// </summary>
    public const int dialogLength = 11;
    /// <summary>
    /// 11 rows by 12 columns, in the order the comment above gives. Numbers are stored as strings
    /// and parsed with the invariant culture. Column 1 must be "teapot", "cup" or "", because any
    /// other value keeps the previous row's bubble position and sprite.
    /// </summary>
    public string[,] dialog = {
                            {"Back so soon?\nWhere's Discus?", "teapot", "cupeyesCuriousLeft", "cupmouthdespondent", "0.1953", "1.1146", "-0.0655", "teapotmouthtalk", "teapoteyesright", "-0.2035", "1.107", "-0.2615"},
                            {"Yea, about that?", "cup", "cupeyesCuriousLeft", "cupmouthnormaltalk", "0.1953", "1.1146", "-0.0655", "teapotmouthclosed", "teapoteyesright", "-0.2035", "1.107", "-0.2615"},
                            {"What happened?  Where's Discus?", "teapot", "cupeyesCuriousLeft", "cupmouthdespondent", "0.1953", "1.1146", "-0.0655", "teapotmouthtalk", "teapoteyesright", "-0.2035", "1.107", "-0.2615"},
                            {"These guys came,\nstole the cube\nand took Discus.", "cup", "cupeyesCuriousLeft", "cupmouthnormaltalk", "0.1953", "1.1146", "-0.0655", "teapotmouthclosed", "teapoteyesright", "-0.2035", "1.107", "-0.2615"},
                            {"The cube AND Discus??\nYou have to go\nget them back!", "teapot", "cupeyesCuriousLeft", "cupmouthdespondent", "0.1953", "1.1146", "-0.0655", "teapotmouthyell", "teapoteyesworried", "-0.2035", "1.107", "-0.2615"},
                            {"Yeeeaaa . . . \ngonna say no.", "cup", "cupeyesCuriousLeft", "cupmouthnormaltalk", "0.2579", "1.1146", "-0.0655", "cupmouthworried", "teapoteyesworried", "-0.3102", "1.107", "-0.2615"},
                            {"He's your father.\nYou have to go!", "teapot", "cupeyesCuriousLeft", "cupmouthdespondent", "0.1953", "1.1146", "-0.0655", "teapotmouthyell", "teapoteyesworried", "-0.2035", "1.107", "-0.2615"},
                            {"I have no memory\nof either of you\nbefore today.", "cup", "cupeyesCuriousLeft", "cupmouthnormaltalk", "0.2579", "1.1146", "-0.0655", "cupmouthworried", "teapoteyesworried", "-0.2035", "1.107", "-0.2615"},
                            {"We'll go see Stump.\nHe'll know what to do.\nHe's at the festival.", "teapot", "cupeyesCuriousLeft", "cupmouthdespondent", "0.2579", "1.1146", "-0.0655", "teapotmouthyell", "teapoteyesworried", "-0.2035", "1.107", "-0.2615"},
                            {"Sure, I guess.\nWhatever.", "cup", "cupeyesCuriousLeft", "cupmouthnormaltalk", "0.2579", "1.1146", "-0.0655", "cupmouthworried", "teapoteyesworried", "-0.2035", "1.107", "-0.2615"},
                            {"Teapot and Cup\nhead to the festival\nto find Stump.", "", "cupeyesCuriousRight", "cupmouthdespondent", "1.183", "1.1146", "-0.0655", "cupmouthworried", "teapoteyesworried", "-1.1616", "1.107", "-0.2615"} };

    /// <summary>
    /// Captured in Start before any fading. The fades lerp toward these RGB values, and the end of
    /// each fade-in restores them exactly.
    /// </summary>
    public Color tmpSpeechColor;
    public Color tmpSpeechTextColor;

    // Use this for initialization
    void Start()
    {
        // Looked up by name, so Start fails with a null reference if no object is named Canvas.
        canvas = GameObject.Find("Canvas");
        txtPos = speech.transform.localPosition; // Store position of dialog

        // Starting with nextFrame true makes the first frame begin a fade-out that calls moveStory
        // for row 0, so the first line appears without a tap.
        nextFrame = true;
        // A replay starts as the first play did.
        fadeOut = true;
        thisOne = true;
        tmpSpeechColor = speech.GetComponent<Image>().color;
        tmpSpeechTextColor = speech.GetComponentInChildren<Text>().color;

        // SetParent keeps the world position by default, so the local position is set after
        // reparenting.
        this.transform.SetParent(canvas.transform);
        this.transform.localPosition = new Vector3(0, 0, -1);

        speech.transform.SetParent(canvas.transform);
        speech.transform.localPosition = new Vector3(0, 150, 0);

        message.GetComponentInChildren<Text>().text = "tap to continue";
        message.transform.SetParent(canvas.transform);
        message.transform.localPosition = new Vector3(200, -215, 0);

        // Make this scene a world object, in 3d world, but not in 2d space stuff
        thisscene.transform.SetParent(null);
        thisscene.transform.position = new Vector3(0, 0, 0);
        thisscene.transform.localScale = new Vector3(1, 1, 1);

        // The last sibling draws on top of the others under the same parent.
        this.transform.SetAsLastSibling(); // Bring to front for UI

        BackToMenu = GameObject.Find("BackToMenu");
        // Moved after this object so the menu button draws above the dialog.
        BackToMenu.transform.SetAsLastSibling();
    }

    // Update is called once per frame
    void Update()
    {
        if (thisOne)
        {
            if (nextFrame)
            {
                // Hide message "tap to continue"
                message.SetActive(false);

                // We have 2 modes going, first is fading out, second is fading in and positioning
                if (fadeOut)
                {
                    // Fading out easy, set alpha to 0f
                    speech.GetComponentInChildren<Image>().color = Color.Lerp(speech.GetComponentInChildren<Image>().color, new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 0f), 5f * Time.deltaTime);
                    // A Lerp factor of 5 * deltaTime removes that fraction of the remaining gap
                    // each frame, so alpha decays geometrically. At 60 fps the factor is about
                    // 0.083, and an alpha of 1 falls below 0.05 after roughly 35 frames, about 0.6
                    // s.
                    speech.GetComponentInChildren<Text>().color = Color.Lerp(speech.GetComponentInChildren<Text>().color, new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 0f), 5f * Time.deltaTime);

                    // Lerp only approaches zero and never reaches it, so a threshold ends the fade
                    // and the next lines snap alpha to exactly 0. Only the Image alpha is tested.
                    if (speech.GetComponentInChildren<Image>().color.a < .05)
                    {
                        speech.GetComponentInChildren<Image>().color = new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 0f);
                        speech.GetComponentInChildren<Text>().color = new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 0f);

                        // Cleared before moveStory so the next frame fades in the new row. If
                        // moveStory ends the story, thisOne is false and that frame never comes.
                        fadeOut = false;
                        moveStory();
                    }
                }
                else
                {
                    // Fading in easy, set alpha to old alpha
                    speech.GetComponentInChildren<Image>().color = Color.Lerp(speech.GetComponentInChildren<Image>().color, new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 1f), 5f * Time.deltaTime);
                    speech.GetComponentInChildren<Text>().color = Color.Lerp(speech.GetComponentInChildren<Text>().color, new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 1f), 5f * Time.deltaTime);

                    // Movement runs only in this branch, so it stops as soon as the fade-in
                    // finishes.
                    cup.transform.position = Vector3.Lerp(cup.transform.position, new Vector3(cupX, cupY, cupZ), 5f * Time.deltaTime);
                    teapot.transform.position = Vector3.Lerp(teapot.transform.position, new Vector3(teapotX, teapotY, teapotZ), 5f * Time.deltaTime);

                    // Finished fading in, set back to normal, and done
                    if (speech.GetComponentInChildren<Image>().color.a > .95)
                    {
                        // Snaps to the stored colors because Lerp never quite reaches the target.
                        speech.GetComponentInChildren<Image>().color = tmpSpeechColor;
                        speech.GetComponentInChildren<Text>().color = tmpSpeechTextColor;

                        message.SetActive(true);

                        fadeOut = true;
                        // With fadeOut true and nextFrame false, Update sits idle until screenTap
                        // sets nextFrame again.
                        nextFrame = false;
                    }
                }

            }
        }

    }

    // This fuction toggles the screen button event
    public void screenTap()
    {
        // A tap during a fade changes nothing, since nextFrame is already true. It is cleared when
        // the fade-in ends, so a tap made during the fade-in is lost.
        nextFrame = true;
    }

    public void moveStory()
    {
        // Rows 0 to 10 are shown. Once dialogNum reaches dialogLength, the code falls through to
        // ending the story.
        if (dialogNum < dialogLength)
        {
            // Always put back to original size
            speech.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 300);
            // Sizes are reset for every row because the "" case enlarges the bubble. Without the
            // reset, a speaker row after a narrator row would keep the large size.
            speech.GetComponentInChildren<Text>().GetComponent<RectTransform>().sizeDelta = new Vector2(500, 250);

            // Position text to match string
            switch (dialog[dialogNum, 1])
            {
                case ("teapot"):
                    {
                        // Teapot lines put the bubble at x = 62 with the speechLeft sprite, while
                        // cup lines use x = -144 with speechRight.
                        speech.transform.localPosition = new Vector3(62, 150, 0);
                        speech.GetComponent<Image>().sprite = Resources.Load<Sprite>("speechLeft");
                        break;
                    }
                case ("cup"):
                    {
                        speech.transform.localPosition = new Vector3(-144, 150, 0);
                        speech.GetComponent<Image>().sprite = Resources.Load<Sprite>("speechRight");
                        break;
                    }
                // A narrator row uses the ribbon frame centred on the canvas, with a 900 by 600
                // frame and an 800 by 200 text box.
                case (""):
                    {
                        // Center Text, make it bigger
                        speech.transform.localPosition = new Vector3(0, 150, 0);
                        speech.GetComponent<Image>().sprite = Resources.Load<Sprite>("ribbonframe");
                        speech.transform.localPosition = new Vector3(0, 0, 0);
                        speech.GetComponent<RectTransform>().sizeDelta = new Vector2(900, 600);
                        speech.GetComponentInChildren<Text>().GetComponent<RectTransform>().sizeDelta = new Vector2(800, 200);

                        break;
                    }
            }
            // set text to match string
            speech.GetComponentInChildren<Text>().text = dialog[dialogNum, 0];
            // Ensures the bubble is active for the new row.
            speech.SetActive(true);

            // Cup eyes
            cupEyes.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 2]);
            // Cup mouth
            cupMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 3]);
            // Cup speak
            cupX = float.Parse(dialog[dialogNum, 4], CultureInfo.InvariantCulture);
            cupY = float.Parse(dialog[dialogNum, 5], CultureInfo.InvariantCulture);
            cupZ = float.Parse(dialog[dialogNum, 6], CultureInfo.InvariantCulture);


            // Teapot mouth
            teapotMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 7]);
            // Teapot eyes
            teapotEyes.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 8]);
            // Teapot speak
            teapotX = float.Parse(dialog[dialogNum, 9], CultureInfo.InvariantCulture);
            teapotY = float.Parse(dialog[dialogNum, 10], CultureInfo.InvariantCulture);
            teapotZ = float.Parse(dialog[dialogNum, 11], CultureInfo.InvariantCulture);
            
            // Incremented only after the row is fully loaded, so the parsed targets and dialogNum
            // stay in step.
            dialogNum++;
            return;
        }

        //   else, storyline has ended
        thisOne = false;
        // thisOne is cleared before the hand-off so Update stops driving the fade for this dialog.
        prologue.nextChapter();
    }
}
