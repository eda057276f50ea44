/*
 * Plays a scripted prologue conversation between three characters, one line per tap. Start parents
 * the speech bubble, the prompt and this object under the Canvas and caches the bubble's colors.
 * While nextFrame is set, Update runs a two-phase cycle: it fades the bubble out, calls moveStory
 * to load the next row of the dialog table, then fades the bubble back in while moving the
 * characters toward that row's positions. When the fade-in ends it shows the prompt and clears
 * nextFrame until screenTap sets it again. After the last row, moveStory clears thisOne and calls
 * prologue.nextChapter.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Globalization;

public class prologueMeetthefamily : MonoBehaviour
{
    Vector3 txtPos;
    /// <summary>
    /// Being static, these flags keep their values across scene loads; Start resets those that a
    /// play changes.
    /// </summary>
    public static bool gotoNext = false;
    /// <summary>
    /// Set by Start and screenTap to run one fade-out, load and fade-in cycle. Update clears it
    /// once the fade-in completes.
    /// </summary>
    public static bool nextFrame = false;
    /// <summary>
    /// Chooses the phase of that cycle: true fades the bubble out and false fades it in. Update
    /// flips it at each alpha threshold.
    /// </summary>
    public static bool fadeOut = true;
    public static bool buttonFade = true;
    /// <summary>
    /// Gates all of Update. moveStory clears it after the last row, so no further cycle runs.
    /// </summary>
    public static bool thisOne = true;

    public GameObject cup;
    public GameObject cupEyes;
    public GameObject cupMouth;

    public GameObject teapot;
    public GameObject teapotEyes;
    public GameObject teapotMouth;

    public GameObject discus;
    public GameObject discusEyes;
    public GameObject discusMouth;

    public GameObject message;
    public GameObject basement;
    public GameObject speech;

    public GameObject canvas;

    public GameObject BackToMenu;

    /// <summary>
    /// Target world position for the cup. moveStory parses it from the current row and Update moves
    /// the cup toward it during the fade-in. The teapot and discus fields below work the same way.
    /// </summary>
    private float cupX;
    private float cupY;
    private float cupZ;

    private float teapotX;
    private float teapotY;
    private float teapotZ;

    private float discusX;
    private float discusY;
    private float discusZ;

    /// <summary>
    /// Rest local z of the discus eyes and mouth. A 180 degree turn about y mirrors local z, so
    /// Update aims at the negated value while the discus is turned, and the features stay on the
    /// side they showed before.
    /// </summary>
    private float discusEyesZ;
    private float discusMouthZ;

    /// <summary>
    /// Row of dialog that moveStory loads next. After a load it points one past the row on screen,
    /// which is why Update reads dialogNum - 1.
    /// </summary>
    public int dialogNum;
    /// <summary>
    /// Each row has 17 columns: 0 text, 1 speaker, 2 and 3 cup eyes and mouth sprite names, 4 to 6
    /// cup x, y, z, 7 and 8 teapot mouth and eyes, 9 to 11 teapot x, y, z, 12 and 13 discus mouth
    /// and eyes, 14 to 16 discus x, y, z.
    /// </summary>
    public string[,] dialog = new string[,] { { "The parade\nwill be starting soon,\nyou need to hurry.", "teapot",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.1953","1.1146","-0.0655",    "teapotmouthtalk",          "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-1.1616","1.1564","-0.0655"},
    { "Parade?",                                        "cup",      "cupeyesCuriousLeft",   "cupmouthnormaltalk",       "0.1953","1.1146","-0.0655",    "teapotmouthclosed",        "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-1.1616","1.1564","-0.0655"},
    { "The parade that starts\nthe annual Plot Device\nFestival of Containaria!", "teapot",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.1953","1.1146","-0.0655",    "teapotmouthtalk",          "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-1.1616","1.1564","-0.0655"},
    { "You silly little cup!\nYou've been waiting\nfor it all year.", "teapot",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.1953","1.1146","-0.0655",    "teapotmouthtalk",          "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-1.1616","1.1564","-0.0655"},
    { "They will be\ntaking the white\nMacGuffin Cube . . .", "discus",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.2579","1.1146","-0.0655",    "teapotmouthclosed",        "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-0.0691","1.1564","-0.0655"},
    { " . . . out of it's protective case and showing it off today.", "discus",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.2579","1.1146","-0.0655",    "teapotmouthclosed",        "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-0.0691","1.1564","-0.0655"},
    { "Whoa!\nWho are you?",                            "cup",      "cupeyesCuriousLeft",   "cupmouthnormaltalk",       "0.2579","1.1146","-0.0655",    "teapotmouthclosed",        "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-0.0691","1.1564","-0.0655"},
    { "Ha ha.  Who am I?\nI'm your father and\nTeapot is your mom.", "discus",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.2579","1.1146","-0.0655",    "teapotmouthclosed",        "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-0.0691","1.1564","-0.0655"},
    { "You must have fallen\noff the table too many\ntimes last night.", "discus",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.2579","1.1146","-0.0655",    "teapotmouthclosed",        "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-0.0691","1.1564","-0.0655"},
    { "Hurry up you two, you don't want to miss it!",   "teapot",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.2579","1.1146","-0.0655",    "teapotmouthtalk",          "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-0.0691","1.1564","-0.0655"},
    { "Alright sweetie,\nCup and I will be\nback after the parade.",    "discus",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.2579","1.1146","-0.0655",    "teapotmouthclosed",        "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-0.0691","1.1564","-0.0655"},
    { "I'll see you\ntwo later.\nHave fun!",            "teapot",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.2579","1.1146","-0.0655",    "teapotmouthtalk",          "teapoteyesright",  "-0.3102","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-0.0691","1.1564","-0.0655"},
    { "We need to hurry,\nit's already started.\nCome on, lets go.", "discus",   "cupeyesCuriousLeft",   "cupmouthdespondent",       "0.1953","1.1146","-0.0655",    "teapotmouthclosed",        "teapoteyesright",  "-1.1616","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-0.0691","1.1564","-0.0655"},
    { "I guess I'm going to the parade then.",          "cup",      "cupeyesCuriousLeft",   "cupmouthnormaltalk",       "0.1953","1.1146","-0.0655",    "teapotmouthclosed",        "teapoteyesright",  "-1.1616","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "-0.0691","1.1564","-0.0655"},
    { "A reluctant Cup\nand his \"father\"\nhead to the parade.", "",         "cupeyesCuriousRight",  "cupmouthdespondent",       "1.183","1.1146","-0.0655",     "teapotmouthclosed",        "teapoteyesright",  "-1.1616","1.107","-0.123",     "discusclosedright",    "discuseyesright",      "1.183","1.1564","-0.0655"}
    };

    /// <summary>
    /// Number of rows moveStory plays. It must not exceed dialog.GetLength(0), here 15, or the row
    /// lookups throw IndexOutOfRangeException.
    /// </summary>
    public const int dialogLength = 15;


    /// <summary>
    /// Full-opacity bubble and text colors captured in Start. The fades reuse their r, g and b and
    /// change only alpha, and the fade-in ends by restoring them exactly.
    /// </summary>
    public Color tmpSpeechColor;
    public Color tmpSpeechTextColor;

    // Use this for initialization
    void Start()
    {
        canvas = GameObject.Find("Canvas");
        txtPos = speech.transform.localPosition;
        // Starts the first fade cycle without a tap, so the opening line appears on its own; a
        // replay starts as the first play did.
        nextFrame = true;
        fadeOut = true;
        thisOne = true;

        tmpSpeechColor = speech.GetComponent<Image>().color;
        tmpSpeechTextColor = speech.GetComponentInChildren<Text>().color;


        // Parenting to the Canvas makes the localPosition values below canvas coordinates; for
        // example, the bubble sits 150 units above the centre and the prompt 210 below it.
        transform.SetParent(canvas.transform);
        transform.localPosition = new Vector3(0, 0, -1);

        speech.transform.SetParent(canvas.transform);
        speech.transform.localPosition = new Vector3(0, 150, 0);

        message.GetComponentInChildren<Text>().text = "tap to continue";
        message.transform.SetParent(canvas.transform);
        message.transform.localPosition = new Vector3(0, -210, 0);

        // The basement is detached to the scene root and placed at the world origin at unit scale.
        basement.transform.SetParent(null);
        basement.transform.position = new Vector3(0, 0, 0);
        basement.transform.localScale = new Vector3(1, 1, 1);

        // Draws this object after its Canvas siblings. BackToMenu is moved last afterwards, so it
        // stays above this object.
        transform.SetAsLastSibling();


        // These must be read before Update first turns the discus, because later reads could
        // return the flipped value.
        discusEyesZ = discusEyes.transform.localPosition.z;
        discusMouthZ = discusMouth.transform.localPosition.z;


        BackToMenu = GameObject.Find("BackToMenu");
        BackToMenu.transform.SetAsLastSibling();
    }

    // Update is called once per frame
    void Update()
    {
        if (thisOne)
        {
            if (nextFrame)
            {
                message.SetActive(false);

                // Fade-out closes 5 * deltaTime of the remaining alpha gap each frame. At 60 fps
                // that is 1/12 per frame, so alpha drops from 1 to below 0.05 after about 35
                // frames, roughly 0.6 seconds, since (11/12)^35 is about 0.048.
                if (fadeOut)
                {
                    speech.GetComponentInChildren<Image>().color = Color.Lerp(speech.GetComponentInChildren<Image>().color, new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 0), 5 * Time.deltaTime);
                    speech.GetComponentInChildren<Text>().color = Color.Lerp(speech.GetComponentInChildren<Text>().color, new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 0), 5 * Time.deltaTime);

                    // Lerp never reaches zero exactly, so below 0.05 the alpha is snapped to 0,
                    // the phase flips, and moveStory swaps in the next line while the bubble is
                    // invisible.
                    if (speech.GetComponentInChildren<Image>().color.a < .05)
                    {
                        speech.GetComponentInChildren<Image>().color = new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 0);
                        speech.GetComponentInChildren<Text>().color = new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 0); ;
                        fadeOut = false;

                        moveStory();
                    }
                }
                else
                {
                    // Column 7 of the row just loaded is the teapot's mouth sprite. Whenever it is
                    // not the closed one, the discus turns toward 180 degrees about y; otherwise
                    // it turns back to 0. Its eyes' and mouth's z follow the turn.
                    if (dialog[dialogNum - 1, 7] != "teapotmouthclosed")
                    {
                        discus.transform.localEulerAngles = Vector3.Lerp(discus.transform.localEulerAngles, new Vector3(discus.transform.localEulerAngles.x, 180, discus.transform.localEulerAngles.z), 10 * Time.deltaTime);
                        discusEyes.transform.localPosition = Vector3.Lerp(discusEyes.transform.localPosition, new Vector3(discusEyes.transform.localPosition.x, discusEyes.transform.localPosition.y, -discusEyesZ), 10 * Time.deltaTime);
                        discusMouth.transform.localPosition = Vector3.Lerp(discusMouth.transform.localPosition, new Vector3(discusMouth.transform.localPosition.x, discusMouth.transform.localPosition.y, -discusMouthZ), 10 * Time.deltaTime);
                    }
                    else
                    {
                        discus.transform.localEulerAngles = Vector3.Lerp(discus.transform.localEulerAngles, new Vector3(discus.transform.localEulerAngles.x, 0, discus.transform.localEulerAngles.z), 10 * Time.deltaTime);
                        discusEyes.transform.localPosition = Vector3.Lerp(discusEyes.transform.localPosition, new Vector3(discusEyes.transform.localPosition.x, discusEyes.transform.localPosition.y, discusEyesZ), 10 * Time.deltaTime);
                        discusMouth.transform.localPosition = Vector3.Lerp(discusMouth.transform.localPosition, new Vector3(discusMouth.transform.localPosition.x, discusMouth.transform.localPosition.y, discusMouthZ), 10 * Time.deltaTime);
                    }

                    // Fade-in uses the same per-frame rate as the fade-out, so it takes about as
                    // long.
                    speech.GetComponentInChildren<Image>().color = Color.Lerp(speech.GetComponentInChildren<Image>().color, new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 1), 5 * Time.deltaTime);
                    speech.GetComponentInChildren<Text>().color = Color.Lerp(speech.GetComponentInChildren<Text>().color, new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 1), 5 * Time.deltaTime);

                    // Characters move only in this phase and at the same rate as the alpha. When
                    // the alpha passes 0.95, they have also covered about 95 percent of the gap
                    // they had when the phase began.
                    cup.transform.position = Vector3.Lerp(cup.transform.position, new Vector3(cupX, cupY, cupZ), 5 * Time.deltaTime);
                    teapot.transform.position = Vector3.Lerp(teapot.transform.position, new Vector3(teapotX, teapotY, teapotZ), 5 * Time.deltaTime);
                    discus.transform.position = Vector3.Lerp(discus.transform.position, new Vector3(discusX, discusY, discusZ), 5 * Time.deltaTime);

                   


                    // Once the bubble is nearly opaque, its colors are snapped to the cached ones,
                    // the prompt shows, and nextFrame is cleared, so Update idles until the next
                    // tap.
                    if (speech.GetComponentInChildren<Image>().color.a > .95)
                    {
                        speech.GetComponentInChildren<Image>().color = tmpSpeechColor;
                        speech.GetComponentInChildren<Text>().color = tmpSpeechTextColor;

                        message.SetActive(true);

                        fadeOut = true;
                        nextFrame = false;
                    }



                }
            }
        }

    }

    /// <summary>
    /// Setting nextFrame starts the next cycle. While a cycle runs the flag is already true, so a
    /// tap then has no effect.
    /// </summary>
    public void screenTap()
    {
        nextFrame = true;
        

    }

    /// <summary>
    /// Update calls this at the moment the bubble is fully transparent. It applies row dialogNum to
    /// the bubble, the face sprites and the target positions, then advances dialogNum; past the
    /// last row it ends the scene instead.
    /// </summary>
    public void moveStory()
    {



        if (dialogNum < dialogLength)
        {

            // Sizes are reset for every line because the narration case below enlarges them.
            speech.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 350);
            speech.GetComponentInChildren<Text>().GetComponent<RectTransform>().sizeDelta = new Vector2(500, 250); 

            // The discus and teapot use the left bubble sprite, the cup uses the right one, and an
            // empty speaker marks narration. A speaker with no matching case keeps the previous
            // bubble position and sprite.
            switch (dialog[dialogNum, 1])
            {
                case "discus":
                    speech.transform.localPosition = new Vector3(222, 150, 0);
                    speech.GetComponent<Image>().sprite = Resources.Load<Sprite>("speechLeft");
                    break;
                case "teapot":
                    speech.transform.localPosition = new Vector3(62, 150, 0);
                    speech.GetComponent<Image>().sprite = Resources.Load<Sprite>("speechLeft");
                    break;
                case "cup":
                    speech.transform.localPosition = new Vector3(-144, 150, 0);
                    speech.GetComponent<Image>().sprite = Resources.Load<Sprite>("speechRight");
                    break;
                // Narration centres a ribbon frame on the canvas at 900 by 600 and moves the
                // prompt up to -125. Only the last row uses this case.
                case "":
                    speech.transform.localPosition = new Vector3(0, 150, 0);
                    speech.GetComponent<Image>().sprite = Resources.Load<Sprite>("ribbonframe");
                    
                    speech.transform.localPosition = new Vector3(0, 0, 0);
                    speech.GetComponent<RectTransform>().sizeDelta = new Vector2(900, 600);
                    speech.GetComponentInChildren<Text>().GetComponent<RectTransform>().sizeDelta = new Vector2(800, 300);

                    message.transform.localPosition = new Vector3(0, -125, 0);
                    break;
            }

            // The text changes while the bubble is fully transparent, so the new line first
            // appears during the fade-in.
            speech.GetComponentInChildren<Text>().text = dialog[dialogNum, 0];
            speech.SetActive(true);


           // Sprites are loaded from a Resources folder by the names in the row. Resources.Load
           // returns null for a missing name, which leaves the renderer with no sprite.
           cupEyes.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 2]);
           cupMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 3]);

           // The invariant culture keeps the dot as the decimal separator on devices whose locale
           // uses a comma, so "0.1953" gives 0.1953f on every device. A malformed entry throws
           // FormatException.
           cupX = float.Parse(dialog[dialogNum, 4], CultureInfo.InvariantCulture);
           cupY = float.Parse(dialog[dialogNum, 5], CultureInfo.InvariantCulture);
           cupZ = float.Parse(dialog[dialogNum, 6], CultureInfo.InvariantCulture);



           teapotMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 7]);
           teapotEyes.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 8]);

           teapotX = float.Parse(dialog[dialogNum, 9], CultureInfo.InvariantCulture);
           teapotY = float.Parse(dialog[dialogNum, 10], CultureInfo.InvariantCulture);
           teapotZ = float.Parse(dialog[dialogNum, 11], CultureInfo.InvariantCulture);


           discusMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 12]);
           discusEyes.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum, 13]);


           discusX = float.Parse(dialog[dialogNum, 14], CultureInfo.InvariantCulture);
           discusY = float.Parse(dialog[dialogNum, 15], CultureInfo.InvariantCulture);
           discusZ = float.Parse(dialog[dialogNum, 16], CultureInfo.InvariantCulture);

           



            // Advancing here makes Update's dialogNum - 1 refer to the row just shown. After row
            // 14, dialogNum reaches 15 and the next call takes the else branch.
            dialogNum++;
        }
        else
        {
            // Reached on the tap after the last row, when the bubble has already faded out.
            // Clearing thisOne keeps Update from running any further cycle before
            // prologue.nextChapter is called.
            thisOne = false;
            prologue.nextChapter();

        }
    }

}
