/*
 * Runs the prologue's opening slideshow: a row table of text, frame sprite, character face parts
 * and two light flags, shown one row per tap. The static nextFrame and fadeOut flags drive the
 * cycle. Update fades the text panel out, calls moveStory to load the next row, fades the panel
 * back in, then shows the tap prompt and waits. screenTap starts the next cycle. When every row
 * has been shown, moveStory destroys the basement backdrop and hands over to prologue.nextChapter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class prologueIntro : MonoBehaviour
{
    /// <summary>
    /// Panel position as placed in the scene, read once in Start. Framed rows move the panel to the
    /// centre, and bubble rows put it back here.
    /// </summary>
    Vector3 txtPos;
    //text Pane graphic. the border thing
    public GameObject textGraphic;
    //UI character
    public GameObject charLeft;
    public GameObject charLeftEyes;
    public GameObject charLeftMouth;
    //Click to continue button
    public GameObject message;
    //Background for the basement image. we unparent it from all UI stuff and keep it where it should be.
    //we disable it upon level transition
    public GameObject basement;
    //the light shining down the staircase
    public GameObject upstairsLight;
    public GameObject BackToMenu;

    public GameObject button;

    
    /// <summary>
    /// Index of the row moveStory will show next. It starts at 0 and rises by one per shown row, so
    /// at the end of a cycle it points one past the row on screen. Reaching dialogLength ends the
    /// chapter.
    /// </summary>
    public int dialogNum;
    /// <summary>
    /// Must equal the row count of dialog, which is 20. A larger value would index past the table,
    /// and a smaller one would drop the last rows.
    /// </summary>
    public const int dialogLength = 20;
    public static bool gotoNext = false;

    /// <summary>
    /// Static, so all instances share these flags and they keep their values across scene loads,
    /// which is why Start sets both again. nextFrame true means a fade cycle is running, and
    /// fadeOut picks its phase.
    /// </summary>
    public static bool nextFrame = false;
    public static bool fadeOut = true;

    /// <summary>
    /// Panel image and text colours as authored, captured once. The fades change only alpha, and
    /// the end of each fade-in restores these exact colours, so any authored alpha comes back.
    /// </summary>
    public Color tmpTextGraphicColor;
    public Color tmpTextGraphicTextColor;

    void Start()
    {
        // Must be read before the first moveStory call, because framed rows overwrite the panel
        // position.
        txtPos = textGraphic.transform.localPosition;
        nextFrame = true;
        // A replay starts as the first play did, with the fade that shows the first row.
        fadeOut = true;
        // GetComponentInChildren returns the first match on the object or its active children, so
        // the panel's own Image or Text wins over deeper ones.
        tmpTextGraphicColor = textGraphic.GetComponentInChildren<Image>().color;
        tmpTextGraphicTextColor = textGraphic.GetComponentInChildren<Text>().color;
        message.GetComponentInChildren<Text>().text = "tap to continue";
        //unparent the basement, set pos to 0 so it renders in right place
        basement.transform.SetParent(null);
        basement.transform.position = new Vector3(0, 0, 0); ;
        basement.transform.localScale = new Vector3(1, 1, 1);
        // Stays hidden until a row with "true" in column 5 (row 9 onward).
        basement.SetActive(false);
        // The last sibling is drawn on top, so the tap button and then BackToMenu render above the
        // panel. A scene object named BackToMenu must exist, or Find returns null and the next
        // line throws.
        button.transform.SetAsLastSibling();
        BackToMenu = GameObject.Find("BackToMenu");
        BackToMenu.transform.SetAsLastSibling();
    }

    void Update()
    {
        // Example at 60 fps: the fade-out lowers alpha by about 8% of what remains each frame (5 ×
        // 0.0167 ≈ 0.083). Alpha falls from 1 below 0.05 after about 35 frames, or roughly 0.6 s.
        // The row then changes and the same curve fades it back in.
        if (nextFrame == true)
        {
            message.SetActive(false);
            if (fadeOut == true)
            {
                /// Will use image graphic for all
                textGraphic.GetComponentInChildren<Image>().color = Color.Lerp(textGraphic.GetComponentInChildren<Image>().color, new Color(tmpTextGraphicColor.r, tmpTextGraphicColor.g, tmpTextGraphicColor.b, 0), 5 * Time.deltaTime);
                textGraphic.GetComponentInChildren<Text>().color = Color.Lerp(textGraphic.GetComponentInChildren<Text>().color, new Color(tmpTextGraphicTextColor.r, tmpTextGraphicTextColor.g, tmpTextGraphicTextColor.b, 0), 5 * Time.deltaTime);
                // Lerp only approaches its target, so a threshold is needed to end the phase. The
                // snap to exactly zero that follows keeps later fades starting from a known value.
                if (textGraphic.GetComponentInChildren<Image>().color.a < .05)
                {
                    textGraphic.GetComponentInChildren<Image>().color = new Color(tmpTextGraphicColor.r, tmpTextGraphicColor.g, tmpTextGraphicColor.b, 0);
                    textGraphic.GetComponentInChildren<Text>().color = new Color(tmpTextGraphicTextColor.r, tmpTextGraphicTextColor.g, tmpTextGraphicTextColor.b, 0);
                    // The phase flips before moveStory runs, so the very next frame starts fading
                    // the new row in.
                    fadeOut = false;
                    //Animate story text and characters
                    moveStory();
                }
            }
            else
            {
                /// Will use image graphic for all
                textGraphic.GetComponentInChildren<Image>().color = Color.Lerp(textGraphic.GetComponentInChildren<Image>().color, new Color(tmpTextGraphicColor.r, tmpTextGraphicColor.g, tmpTextGraphicColor.b, 1), 5 * Time.deltaTime);
                textGraphic.GetComponentInChildren<Text>().color = Color.Lerp(textGraphic.GetComponentInChildren<Text>().color, new Color(tmpTextGraphicTextColor.r, tmpTextGraphicTextColor.g, tmpTextGraphicTextColor.b, 1), 5 * Time.deltaTime);
                // Same threshold idea as the fade-out. Snapping to the stored colours restores the
                // authored alpha instead of leaving it near 0.95.
                if (textGraphic.GetComponentInChildren<Image>().color.a > .95)
                {
                    textGraphic.GetComponentInChildren<Image>().color = tmpTextGraphicColor;
                    textGraphic.GetComponentInChildren<Text>().color = tmpTextGraphicTextColor;
                    message.SetActive(true);
                    fadeOut = true;
                    // Clearing nextFrame freezes the panel until screenTap sets it again.
                    nextFrame = false;
                }
            }
        }
            
    }
    

    /// <summary>
    /// Calls during a running cycle change nothing, because nextFrame is already true, so extra
    /// taps cannot skip rows.
    /// </summary>
    public void screenTap()
    {
        nextFrame = true;
    }

    /// <summary>
    /// Columns 1 to 4 are sprite names loaded from Resources. Column 1 also picks the layout in
    /// moveStory. Columns 5 and 6 switch the basement and upstairs light, and only the exact string
    /// "true" turns one on.
    /// </summary>
    public string[,]
        dialog = new [,] {
        // text, border, charLeft, charLeftEyes, charLeftMouth, basement, upstairslight  = 7 total now
        { " - Disclaimer - \nThis is a work of fiction.\nNames, characters, places,\n locales and incidents . . ", "ribbonframe","clear","clear","clear","false","false"},
        { ". . are either the products\nof the author’s imagination\nor used in a fictitious manner. ", "ribbonframe","clear","clear","clear","false","false"},
        { "Any resemblance to\nactual persons or events\nis purely coincidental.", "ribbonframe","clear","clear","clear","false","false"},
        { ". . . .", "ribbonframe","clear","clear","clear","false","false"},
        { "Except where it's not.", "ribbonframe","clear","clear","clear","false","false"},
        { "But we talked to them\nand they're cool with it.", "ribbonframe","clear","clear","clear","false","false"},
        { "And so we now begin . . .", "ribbonframe","clear","clear","clear","false","false"},
        { "", "storymodetitle","clear","clear","clear","false","false"},

        { "Our tale begins\nwith Cup, our hero\nsleeping soundly.", "ribbonframe","clear","clear","clear","false","false"},
        { " . . .Zzzzz . . .", "speechLeft", "iconcup", "cupeyesclosed", "cupmouthdespondent","true","false"},
        { "Time to\nwake up!", "speechUpRight", "iconcup", "cupeyesCuriousRightUp", "cupmouthdespondent","true","true"},
        { "Where am I?", "thoughtLeft", "iconcup", "cupeyesCuriousLeft", "cupmouthworried","true","true"},
        { "Are you up\nhoney?", "speechUpRight", "iconcup", "cupeyesCuriousRightUp", "cupmouthdespondent","true","true"},
        { "Um . . . Yea?", "speechLeft", "iconcup", "cupeyesCuriousRightUp", "cupmouthnormaltalk","true","true"},
        { "Well get ready.\nYou don't want\nto be late!", "speechUpRight", "iconcup", "cupeyesCuriousRightUp", "cupmouthdespondent","true","true"},
        { "Uh . . . Ok?\nBe right there?\n(late for what?)", "speechLeft", "iconcup", "cupeyesCuriousRightUp", "cupmouthnormaltalk","true","true"},
        { "Who was that?\nBetter yet . . .", "thoughtLeft", "iconcup", "cupeyesCuriousRight", "cupmouthdespondent","true","true"},
        { ". . . . . .", "thoughtLeft", "iconcup", "cupeyesCuriousLeft", "cupmouthdespondent","true","true"},
        { "Who am I?", "thoughtLeft", "iconcup", "cupeyesworried", "cupmouthworried","true","true"},
        {"A confused Cup\nheads upstairs to find out\nwhat is going on.", "ribbonframe","clear","clear","clear","false","false"},


    };
    
    /// <summary>
    /// Called only from Update, at the end of a fade-out, so the panel is fully transparent while
    /// its contents change. Each call shows row dialogNum, or ends the chapter once all rows are
    /// used.
    /// </summary>
    public void moveStory()
    {
        if (dialogNum < dialogLength)
        {
            if (dialogNum >= 0)
            {
                //since we allow elements to fade out. I need to disable it after fade
                //and before enable. the text won't load when the gameObject its on is loaded.
                textGraphic.SetActive(false);
            }
            // Framed rows (disclaimer, title, narration) get a large centred 900×600 panel with
            // the prompt low at -305. All other frames are bubbles at the scene position, sized
            // 600×350, with the prompt at -220.
            if (dialog[dialogNum, 1] == "ribbonframe" || dialog[dialogNum, 1] == "storymodetitle")
            {
                textGraphic.transform.localPosition = new Vector3(0, 0, 0);
                textGraphic.GetComponent<RectTransform>().sizeDelta = new Vector2(900f, 600f);
                textGraphic.GetComponentInChildren<Text>().GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 300f);
                textGraphic.GetComponentInChildren<Text>().GetComponent<RectTransform>().localPosition = new Vector3 (0, 10f, 0);
                message.transform.localPosition = new Vector3(0, -305f, 0);
            }
            else
            {
                textGraphic.transform.localPosition = txtPos;
                textGraphic.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 350f);
                textGraphic.GetComponentInChildren<Text>().GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 250f);
                // Thought and upward-speech bubble sprites take the text 13 units below centre,
                // and other bubbles take it 18 above.
                if (dialog[dialogNum, 1] == "thoughtLeft" || dialog[dialogNum, 1] == "thoughtRight" || dialog[dialogNum, 1] == "speechUpLeft" || dialog[dialogNum, 1] == "speechUpRight")
                {
                    textGraphic.GetComponentInChildren<Text>().GetComponent<RectTransform>().localPosition = new Vector3(0, -13f, 0);
                }
                else
                {
                    textGraphic.GetComponentInChildren<Text>().GetComponent<RectTransform>().localPosition = new Vector3(0, 18f, 0);
                }
                message.transform.localPosition = new Vector3(0, -220f, 0); ;
            }
            // Graphic, Image, Then text
            textGraphic.GetComponentInChildren<Text>().text = dialog[dialogNum, 0];
            // Resources.Load returns null when no sprite has that name, which leaves the Image
            // without a sprite.
            textGraphic.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 1]);
            textGraphic.SetActive(true);

            //characters
            charLeft.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 2]);
            charLeftEyes.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 3]);
            charLeftMouth.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 4]);
            //basement light
            if (dialog[dialogNum, 5] == "true")
            {
                basement.SetActive(true);
            }
            else
            {
                basement.SetActive(false);
            }
            //upstairs light
            if (dialog[dialogNum, 6] == "true")
            {
                upstairsLight.SetActive(true);
            }
            else
            {
                upstairsLight.SetActive(false);
            }
            // Advances after the row is applied. Row 19 is the last shown, after which dialogNum
            // equals 20.
            dialogNum++;
        }
        else
        {
            // The basement was unparented in Start, so it has to be destroyed on its own here.
            Destroy(basement);
            prologue.nextChapter();
        }
    }
}
