/*
 * Plays a cutscene that advances one step per tap. Each step fades the speech bubble out, loads
 * the next row of the parallel string tables (bubble text, placement and sprite, faces, target
 * positions and rotations, visibility and physics switches), then fades the bubble back in while
 * scene objects glide toward the new targets. Update is the state machine, driven by the static
 * flags nextFrame and fadeOut: a finished fade-out calls moveStory, a finished fade-in shows the
 * tap prompt and clears nextFrame, and screenTap sets nextFrame again. moveStory reads row
 * dialogNum and then increments it, so Update, getToTheChoppa and screenTap read one row ahead of
 * the text on screen. When dialogNum reaches the final row, control passes to
 * prologue.nextChapter.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System.Globalization;

/// <summary>
/// Most GameObject fields are assigned in the Inspector, but Start overwrites canvas, camera and
/// BackToMenu with GameObject.Find results. The component's own object, the tap button, the bubble
/// and the prompt are arranged on the canvas before the first step runs.
/// </summary>
public class prologueParade : MonoBehaviour
{
    Vector3 txtPos;
    /// <summary>
    /// moveStory fills these from the current row, and only Update's fade-in branch lerps toward
    /// them. That branch always runs after a moveStory call, so the initial zero vectors are never
    /// used as targets. cubetruckRot holds Euler angles in degrees.
    /// </summary>
    Vector3 cupPos, discusPos, pitcherPos, greenbottlePos, firstpairPos, secondpairPos, thirdpairPos, frontkatanaPos, cubetruckPos, cubetruckRot;
    /// <summary>
    /// choppaStart, choppaLand and choppaLeave are read only for their positions, as markers for
    /// getToTheChoppa. The Rigidbodies of car1, car3, car5 and katana1 decide whether Update keeps
    /// lerping their group.
    /// </summary>
    public GameObject cup, cupEyes, cupMouth, pitcher, greenbottle, backkatana, frontkatana, firstpair, secondpair, thirdpair, choppa, cubetruck, canvas, discus, discusEyes, discusMouth, speech, choppaStart, choppaLand, choppaLeave, message, camera, button, car1, car2, car3, car4, car5, car6, cube, katana1, katana2, katana3, katana4, katana5, katana6, explosion;
    /// <summary>
    /// Public, but Start replaces it with GameObject.Find, so the scene needs an active object with
    /// exactly this name or Start throws.
    /// </summary>
    public GameObject BackToMenu;
    /// <summary>
    /// expStart stays 0 until moveStory spawns the explosion and then holds its spawn time. The 0
    /// doubles as the not-yet-spawned mark, so at most one explosion is created per component.
    /// </summary>
    float cupX, cupY, cupZ, pitcherX, pitcherY, pitcherZ, discusX, discusY, discusZ, expStart;
    /// <summary>
    /// These flags are static, so they keep their values across scene loads and are shared by every
    /// instance. Start resets nextFrame, fadeOut and thisOne.
    /// </summary>
    public static bool gotoNext = false;
    /// <summary>
    /// True while a transition is running. Cleared when the fade-in finishes and set again by
    /// screenTap.
    /// </summary>
    public static bool nextFrame = false;
    /// <summary>
    /// Selects the phase. True fades the bubble out and ends in moveStory; false fades it in, moves
    /// the scene, and ends at the tap prompt.
    /// </summary>
    public static bool fadeOut = true;
    public static bool buttonFade = true;
    /// <summary>
    /// thisOne goes false after the last row. From then on Update only handles explosion cleanup,
    /// and the story is not advanced again until the chapter starts again.
    /// </summary>
    public static bool thisOne = true;
    /// <summary>
    /// Index of the next row to load. Start does not reset it, so an Inspector value other than 0
    /// skips rows. It must lie from 0 to dialogLength - 1; at dialogLength - 1 the first moveStory
    /// call ends the chapter without showing any text.
    /// </summary>
    public int dialogNum;
    /// <summary>
    /// Every script table is indexed by dialogNum, so each one must have at least this many rows.
    /// The tables declared with [dialogLength, n] fail to compile if their row count differs.
    /// </summary>
    public const int dialogLength = 29;
    /// <summary>
    /// Start overwrites these from the bubble's Image and Text. The fades keep their RGB and change
    /// only alpha, and a finished fade-in snaps back to these exact colors, alpha included.
    /// </summary>
    public Color tmpSpeechColor, tmpSpeechTextColor;
    // Use this for initialization
    void Start()
    {
        // GameObject.Find matches active objects by exact name and returns null otherwise. The
        // camera result is dereferenced two lines down, so a missing Main Camera throws a
        // NullReferenceException there.
        canvas = GameObject.Find("Canvas");
        camera = GameObject.Find("Main Camera");
        // A fixed pose for the whole cutscene; nothing in this class moves the camera afterwards.
        camera.transform.position = new Vector3(3.123f, 0.315f, 0.284f);
        camera.transform.localEulerAngles = new Vector3(5.157f, -61.441f, -2.448f);
        txtPos = speech.transform.localPosition;
        // With nextFrame and fadeOut both true, the first Update frames run the fade-out branch,
        // which ends in moveStory and loads row dialogNum without waiting for a tap.
        nextFrame = true;
        // A replay starts as the first play did.
        fadeOut = true;
        thisOne = true;
        // Cached before any fade touches alpha, so later fades can return the bubble to its
        // authored colors.
        tmpSpeechColor = speech.GetComponent<Image>().color;
        tmpSpeechTextColor = speech.GetComponentInChildren<Text>().color;
        // Parenting to the canvas before setting localPosition makes these offsets canvas units.
        // The bubble starts 150 above centre, and the prompt sits at (340, -35), the same spot
        // moveStory restores for every non-ribbon row.
        this.transform.SetParent(canvas.transform);
        this.transform.localPosition = new Vector3(0f, 0f, -1f);
        button.transform.SetParent(canvas.transform);
        button.transform.localPosition = new Vector3(0f, 0f, -5f);
        speech.transform.SetParent(canvas.transform);
        speech.transform.localPosition = new Vector3(0f, 150f, 0f);
        message.GetComponentInChildren<Text>().text = "tap to continue";
        message.transform.SetParent(canvas.transform);
        message.transform.localPosition = new Vector3(340f, -35f, 0f);
        // Detaching returns this object to the scene root (world position kept), so the canvas
        // offset set above is replaced by the world origin and unit scale below, and its sibling
        // index is taken among root objects.
        this.transform.SetParent(null);
        this.transform.position = new Vector3(0f, 0f, 0f);
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        this.transform.SetAsLastSibling();
        //move backbutton to bottom
        button.transform.SetAsLastSibling();
        // If BackToMenu shares the button's parent, setting it last afterwards puts it above the
        // button, since later siblings under a Canvas draw on top.
        BackToMenu = GameObject.Find("BackToMenu");
        BackToMenu.transform.SetAsLastSibling();
    }

    // Update is called once per frame
    void Update()
    {
        // Placed before the thisOne check, so cleanup still happens after the chapter ends.
        // Destroy takes effect at the end of the frame, and Unity's overloaded null check then
        // treats the object as null, so Destroy is issued once. Example: an explosion spawned at
        // Time.time 12.0 is removed on the first frame after 12.5.
        if (expStart > 0 && (Time.time - expStart) > 0.5f && explosion != null)
        {
            Destroy(explosion);
        }
        if (thisOne == true)
        {
            if (nextFrame == true)
            {
                // The tap prompt stays hidden for the whole transition and comes back only when
                // the fade-in finishes.
                message.SetActive(false);
                if (fadeOut == false)
                {
                    // Color.Lerp with t = 5 * deltaTime closes a fixed share of the remaining gap
                    // each frame. At 60 fps t is about 0.083, so alpha goes 0, 0.083, 0.160, … and
                    // passes 0.95 after about 35 frames (roughly 0.6 s). Lerp clamps t to 1, so a
                    // frame of 0.2 s or longer jumps straight to the target.
                    speech.GetComponentInChildren<Image>().color = Color.Lerp(speech.GetComponentInChildren<Image>().color, new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 1f), 5f * Time.deltaTime);
                    speech.GetComponentInChildren<Text>().color = Color.Lerp(speech.GetComponentInChildren<Text>().color, new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 1f), 5f * Time.deltaTime);
                    // Objects move only during the fade-in, so they stop when it ends. At rate 6
                    // against the bubble's 5, about 0.05^(6/5), or 2.7 percent, of each object's
                    // distance remains when the bubble reaches 0.95. The next fade-in starts from
                    // wherever the object stopped.
                    cup.transform.position = Vector3.Lerp(cup.transform.position, cupPos, 6f * Time.deltaTime);
                    discus.transform.position = Vector3.Lerp(discus.transform.position, discusPos, 6f * Time.deltaTime);
                    pitcher.transform.position = Vector3.Lerp(pitcher.transform.position, pitcherPos, 6f * Time.deltaTime);
                    greenbottle.transform.position = Vector3.Lerp(greenbottle.transform.position, greenbottlePos, 6f * Time.deltaTime);
                    cubetruck.transform.position = Vector3.Lerp(cubetruck.transform.position, cubetruckPos, 6f * Time.deltaTime);
                    cubetruck.transform.localEulerAngles = Vector3.Lerp(cubetruck.transform.localEulerAngles, cubetruckRot, 6f * Time.deltaTime);
                    // Each car pair follows its table only while its lead car is kinematic. Once
                    // the end of a fade-in releases the pair, physics owns it, and the zero
                    // positions in its later rows are never approached.
                    if (car1.GetComponent<Rigidbody>().isKinematic == true)
                    {
                        firstpair.transform.position = Vector3.Lerp(firstpair.transform.position, firstpairPos, 6f * Time.deltaTime);
                    }
                    if (car3.GetComponent<Rigidbody>().isKinematic == true)
                    {
                        secondpair.transform.position = Vector3.Lerp(secondpair.transform.position, secondpairPos, 6f * Time.deltaTime);
                    }
                    if (car5.GetComponent<Rigidbody>().isKinematic == true)
                    {
                        thirdpair.transform.position = Vector3.Lerp(thirdpair.transform.position, thirdpairPos, 6f * Time.deltaTime);
                    }
                    // katana1 is the only katana whose Rigidbody is checked. moveStory releases
                    // all six in the same call that loads row 9, before that row's fade-in, so the
                    // front katana is never lerped toward the zero targets in rows 9 onward.
                    if (katana1.GetComponent<Rigidbody>().isKinematic == true)
                    {
                        frontkatana.transform.position = Vector3.Lerp(frontkatana.transform.position, frontkatanaPos, 6f * Time.deltaTime);
                    }
                    // The helicopter eases at rate 3, half the objects' rate. In a 0.6 s fade-in
                    // it covers about 1 - e^-1.8, roughly 83 percent, of its gap, so reaching a
                    // marker can take more than one step.
                    getToTheChoppa();
                    // 0.95 is used rather than 1 because the exponential lerp only approaches 1,
                    // with no fixed arrival frame; the threshold ends the fade at a predictable
                    // point.
                    if (speech.GetComponentInChildren<Image>().color.a > 0.95)
                    {
                        // dialogNum already names the row after the one on screen, so a pair is
                        // released when the upcoming row marks it not alive. Example: after row 2
                        // loads, dialogNum is 3, firstpairscript[3, 7] is "false", and car1 and
                        // car2 drop into physics while row 2's text is still up. Only the exact
                        // string "false" releases a pair.
                        if (firstpairscript[dialogNum, 7] == "false")
                        {
                            car1.GetComponent<Rigidbody>().isKinematic = false;
                            car2.GetComponent<Rigidbody>().isKinematic = false;
                        }
                        if (secondpairscript[dialogNum, 7] == "false")
                        {
                            car3.GetComponent<Rigidbody>().isKinematic = false;
                            car4.GetComponent<Rigidbody>().isKinematic = false;
                        }
                        if (thirdpairscript[dialogNum, 7] == "false")
                        {
                            car5.GetComponent<Rigidbody>().isKinematic = false;
                            car6.GetComponent<Rigidbody>().isKinematic = false;
                        }
                        // Snapping to the cached colors removes the last few percent of the
                        // fade-in.
                        speech.GetComponentInChildren<Image>().color = tmpSpeechColor;
                        speech.GetComponentInChildren<Text>().color = tmpSpeechTextColor;
                        message.SetActive(true);
                        // The next transition will start by fading out, and clearing nextFrame
                        // makes Update skip all story work until screenTap sets it again.
                        fadeOut = true;
                        nextFrame = false;
                    }
                }
                else
                {
                    // Same rate as the fade-in, but aimed at alpha 0. From alpha 1 it drops below
                    // 0.05 in roughly the same 35 frames at 60 fps.
                    speech.GetComponentInChildren<Image>().color = Color.Lerp(speech.GetComponentInChildren<Image>().color, new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 0f), 5f * Time.deltaTime);
                    speech.GetComponentInChildren<Text>().color = Color.Lerp(speech.GetComponentInChildren<Text>().color, new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 0f), 5f * Time.deltaTime);
                    // Clearing fadeOut inside this block makes it run once per transition, so
                    // moveStory is called exactly once for each fade-out. The new text and sprites
                    // are swapped in while the bubble is fully transparent.
                    if (speech.GetComponentInChildren<Image>().color.a < 0.05)
                    {
                        speech.GetComponentInChildren<Image>().color = new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 0);
                        speech.GetComponentInChildren<Text>().color = new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 0);
                        fadeOut = false;
                        moveStory();
                    }
                }
            }
        }
    }


    /// <summary>
    /// Entry point that starts the next transition. It reads the row moveStory will load next, so
    /// visibility changes happen before the fade-out. Example: a tap after row 10 uses row 11,
    /// which shows the pitcher and greenbottle near their row 10 spot; row 11's fade-in then slides
    /// them to their new targets. A tap during a running transition only reapplies these flags,
    /// because nextFrame is already true.
    /// </summary>
    public void screenTap()
    {
        nextFrame = true;
        // Only the exact string "true" activates the object. Any other value, including "True",
        // deactivates it.
        if (pitcherscript[dialogNum, 5] == "true")
        {
            pitcher.SetActive(true);
        }
        else
        {
            pitcher.SetActive(false);
        }
        if (greenbottlescript[dialogNum, 5] == "true")
        {
            greenbottle.SetActive(true);
        }
        else
        {
            greenbottle.SetActive(false);
        }
        // The threshold uses the look-ahead row. dialogNum is 20 on the tap after row 19, so the
        // discus is deactivated before row 20 loads, and nothing in this class activates it again.
        if (dialogNum >= 20)
        {
            discus.SetActive(false);
        }
    }

    /// <summary>
    /// Eases the helicopter toward one of three marker objects, chosen by the look-ahead row of
    /// choppascript. It is called only from the fade-in branch, so the helicopter moves in bursts
    /// alongside the other objects. An unmatched string leaves it in place. Row 9 is the first
    /// "land" row, so the descent begins while row 8 is on screen.
    /// </summary>
    public void getToTheChoppa()
    {
        // moveStory stops incrementing at dialogLength - 1, so this bound only matters for an
        // out-of-range Inspector value. It checks the upper end alone; a negative dialogNum still
        // fails inside the switch.
        if (dialogNum < dialogLength)
        {
            switch (choppascript[dialogNum, 1])
            {
                case "start":
                    choppa.transform.position = Vector3.Lerp(choppa.transform.position, choppaStart.transform.position, 3f * Time.deltaTime);
                    break;
                case "land":
                    choppa.transform.position = Vector3.Lerp(choppa.transform.position, choppaLand.transform.position, 3f * Time.deltaTime);
                    break;
                case "leave":
                    choppa.transform.position = Vector3.Lerp(choppa.transform.position, choppaLeave.transform.position, 3f * Time.deltaTime);
                    break;
            }
        }
    }

    /// <summary>
    /// Loads row dialogNum into the scene, then increments it; the visible motion happens during
    /// the fade-in that follows. The bound is dialogNum + 1, so with 29 rows only rows 0 to 27 are
    /// shown. Row 28 serves only as the final look-ahead row for screenTap, getToTheChoppa and the
    /// release checks.
    /// </summary>
    public void moveStory()
    {
        if (dialogNum + 1 < dialogLength)
        {
            // Dialog columns 4 to 6 set the bubble position in canvas units. InvariantCulture
            // makes values like "0.0505" parse with a dot decimal even when the device locale uses
            // a comma. float.Parse throws FormatException on any cell that is not a number.
            speech.transform.localPosition = new Vector3(float.Parse(dialog[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(dialog[dialogNum, 5], CultureInfo.InvariantCulture), float.Parse(dialog[dialogNum, 6], CultureInfo.InvariantCulture));
            // Default bubble sizes and the prompt's spot are reset for every row so the larger
            // ribbon size and lower prompt from the "" case do not carry over.
            speech.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 300f);
            speech.GetComponentInChildren<Text>().GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 250f);
            message.transform.localPosition = new Vector3(340f, -35f, 0f);
            // Column 3 picks the bubble style. "left" and "right" use tail sprites at the row's
            // position. "" uses a centred 900 by 600 ribbon and moves the prompt to (0, -305);
            // rows 10 and 23 use it. "none" deactivates the bubble. Any other value keeps the
            // previous sprite and the default size.
            switch (dialog[dialogNum, 3])
            {
                case "left":
                    speech.SetActive(true);
                    // Resources.Load looks the name up in a Resources folder and returns null if
                    // nothing matches, which leaves the Image without a sprite.
                    speech.GetComponent<Image>().sprite = Resources.Load<Sprite>("speechLeft");
                    break;
                case "right":
                    speech.SetActive(true);
                    speech.GetComponent<Image>().sprite = Resources.Load<Sprite>("speechRight");
                    break;
                case "":
                    speech.SetActive(true);
                    speech.GetComponent<Image>().sprite = Resources.Load<Sprite>("ribbonframe");
                    // Overrides the position set from columns 4 to 6 above, so those cells have no
                    // effect on ribbon rows.
                    speech.transform.localPosition = new Vector3(0f, 0f, 0f);
                    speech.GetComponent<RectTransform>().sizeDelta = new Vector2(900f, 600f);
                    speech.GetComponentInChildren<Text>().GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 300f);
                    message.transform.localPosition = new Vector3(0f, -305f, 0f);
                    break;
                case "none":
                    speech.SetActive(false);
                    break;
            }
            // Column 1 is the bubble text; its \n escapes become line breaks in the Text
            // component.
            speech.GetComponentInChildren<Text>().text = dialog[dialogNum, 1];
            // The eyes and mouth come from columns 1 and 2 of the cup and discus tables. A name
            // that Resources.Load cannot find gives a null sprite, so that part of the face shows
            // nothing.
            cupEyes.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(cupscript[dialogNum, 1]);
            cupMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(cupscript[dialogNum, 2]);
            discusMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(discusscript[dialogNum, 2]);
            discusEyes.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(discusscript[dialogNum, 1]);
            // These are targets only; the objects reach them through Update's fade-in lerps. The
            // columns differ per table: cup and discus use 3 to 5, pitcher and greenbottle 2 to 4,
            // the car pairs and truck 4 to 6, and the front katana 1 to 3.
            cupPos = new Vector3(float.Parse(cupscript[dialogNum, 3], CultureInfo.InvariantCulture), float.Parse(cupscript[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(cupscript[dialogNum, 5], CultureInfo.InvariantCulture));
            discusPos = new Vector3(float.Parse(discusscript[dialogNum, 3], CultureInfo.InvariantCulture), float.Parse(discusscript[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(discusscript[dialogNum, 5], CultureInfo.InvariantCulture));
            pitcherPos = new Vector3(float.Parse(pitcherscript[dialogNum, 2], CultureInfo.InvariantCulture), float.Parse(pitcherscript[dialogNum, 3], CultureInfo.InvariantCulture), float.Parse(pitcherscript[dialogNum, 4], CultureInfo.InvariantCulture));
            greenbottlePos = new Vector3(float.Parse(greenbottlescript[dialogNum, 2], CultureInfo.InvariantCulture), float.Parse(greenbottlescript[dialogNum, 3], CultureInfo.InvariantCulture), float.Parse(greenbottlescript[dialogNum, 4], CultureInfo.InvariantCulture));
            firstpairPos = new Vector3(float.Parse(firstpairscript[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(firstpairscript[dialogNum, 5], CultureInfo.InvariantCulture), float.Parse(firstpairscript[dialogNum, 6], CultureInfo.InvariantCulture));
            secondpairPos = new Vector3(float.Parse(secondpairscript[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(secondpairscript[dialogNum, 5], CultureInfo.InvariantCulture), float.Parse(secondpairscript[dialogNum, 6], CultureInfo.InvariantCulture));
            thirdpairPos = new Vector3(float.Parse(thirdpairscript[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(thirdpairscript[dialogNum, 5], CultureInfo.InvariantCulture), float.Parse(thirdpairscript[dialogNum, 6], CultureInfo.InvariantCulture));
            frontkatanaPos = new Vector3(float.Parse(frontkatanascript[dialogNum, 1], CultureInfo.InvariantCulture), float.Parse(frontkatanascript[dialogNum, 2], CultureInfo.InvariantCulture), float.Parse(frontkatanascript[dialogNum, 3], CultureInfo.InvariantCulture));
            cubetruckPos = new Vector3(float.Parse(cubetruckscript[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(cubetruckscript[dialogNum, 5], CultureInfo.InvariantCulture), float.Parse(cubetruckscript[dialogNum, 6], CultureInfo.InvariantCulture));
            // The rotation comes from cubetruckscript columns 1 to 3. Its x angle is 270 in rows 0
            // to 2, 281 in row 3 and 293 from row 4. These values stay within the 0 to 360 range
            // that localEulerAngles reports, so the componentwise lerp turns the short way, 12
            // degrees from 281 to 293.
            cubetruckRot = new Vector3(float.Parse(cubetruckscript[dialogNum, 1], CultureInfo.InvariantCulture), float.Parse(cubetruckscript[dialogNum, 2], CultureInfo.InvariantCulture), float.Parse(cubetruckscript[dialogNum, 3], CultureInfo.InvariantCulture));
            // Row 9 is the first row whose column 4 is "false". It spawns one explosion at the
            // front katana's current position and makes all six katanas non-kinematic. Each later
            // false row repeats the release, which changes nothing, and the expStart check blocks
            // a second explosion.
            if (frontkatanascript[dialogNum, 4] == "false")
            {
                if (expStart == 0)
                {
                    // The as-cast yields null if the loaded asset is missing or not a GameObject,
                    // and Instantiate throws on a null original. The UnlockExplosion prefab must
                    // therefore exist under Resources.
                    explosion = Instantiate(Resources.Load("UnlockExplosion", typeof(GameObject)), frontkatana.transform.position, Quaternion.identity) as GameObject;
                    // Update destroys the explosion once 0.5 s have passed since this time.
                    expStart = Time.time;
                }
                katana1.GetComponent<Rigidbody>().isKinematic = false;
                katana2.GetComponent<Rigidbody>().isKinematic = false;
                katana3.GetComponent<Rigidbody>().isKinematic = false;
                katana4.GetComponent<Rigidbody>().isKinematic = false;
                katana5.GetComponent<Rigidbody>().isKinematic = false;
                katana6.GetComponent<Rigidbody>().isKinematic = false;
            }
            // This compares the row being loaded, not the look-ahead row, so the cube disappears
            // as row 15 loads. Nothing in this class activates it again.
            if (dialogNum >= 15)
            {
                cube.SetActive(false);
            }
            // Logged before the increment, so the printed number is the row just loaded.
            Debug.Log("dialogNum = " + dialogNum +" cubetruckPos = " + cubetruckPos + " cubetruckRot = " + cubetruckRot);
            // From here on, dialogNum names the next row; Update, getToTheChoppa and screenTap
            // read that row until the next call.
            dialogNum++;
        }
        else
        {
            // With thisOne false, Update skips the story branch, so later taps only toggle the
            // pitcher and greenbottle using row 28, which hides both. What happens next is up to
            // prologue.nextChapter.
            thisOne = false;
            prologue.nextChapter();
        }
    }

    /// <summary>
    /// Cup's face and position per row: column 1 is the eyes sprite, column 2 the mouth sprite, and
    /// columns 3 to 5 the world position. Its size is taken from the initializer rather than
    /// dialogLength, so a missing row is not caught at compile time and shows up as an
    /// IndexOutOfRangeException when dialogNum reaches it.
    /// </summary>
    public string[,] cupscript = new string[,]{
        //picture,         eye,                                    mouth,                           x,     y,      z
        { "0",            "cupeyesCuriousLeft",                  "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "1",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "2",            "cupeyesCuriousLeft",                   "cupmouthnormaltalk",              "1.776", "0.0505",  "1.374" },
        { "3",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "4",            "cupeyesCuriousLeft",                   "cupmouthnormaltalk",              "1.776", "0.0505",  "1.374" },
        { "5",            "cupeyesCuriousRightUp",                "cupmouthnormaltalk",              "1.776", "0.0505",  "1.374" },
        { "6",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "7",            "cupeyesCuriousLeft",                   "cupmouthdespondent",               "1.776", "0.0505",  "1.374" },
        { "8",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "9",            "cupeyesCuriousLeft",                   "cupmouthdespondent",               "1.776", "0.0505",  "1.374" },
        { "10",            "cupeyesCuriousLeft",                   "cupmouthdespondent",               "1.776", "0.0505",  "1.374" },
        { "11",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "12",           "cupeyesCuriousLeft",                   "cupmouthnormaltalk",              "1.776", "0.0505",  "1.374" },
        { "13",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "14",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "15",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "16",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "17",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "18",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "19",            "cupeyesCuriousLeft",                   "cupmouthdespondent",              "1.776", "0.0505",  "1.374" },
        { "20",            "cupeyesCuriousRight",                  "cupmouthnormaltalk",              "1.776", "0.0505",  "1.374" },
        { "21",            "cupeyesCuriousLeft",                   "cupmouthnormaltalk",              "1.776", "0.0505",  "1.374" },
        { "22",            "cupeyesCuriousRightUp",                "cupmouthnormaltalk",              "1.776", "0.0505",  "1.374" },
        { "23","cupeyesCuriousLeft", "cupmouthdespondent", "1.776", "0.0505",  "1.374" },
        { "24","cupeyesCuriousRight", "cupmouthnormaltalk", "1.776", "0.0505",  "1.374" },
        { "25","cupeyesCuriousLeft", "cupmouthnormaltalk", "1.776", "0.0505",  "1.374" },
        { "26","cupeyesCuriousRight", "cupmouthnormaltalk", "1.776", "0.0505",  "1.374" },
        { "27","cupeyestherock", "cupmouthnormaltalk", "1.776", "0.0505",  "1.374" },
        { "28","cupeyestherock", "cupmouthnormaltalk", "1.776", "0.0505",  "1.374" },
    };

    /// <summary>
    /// Same layout as cupscript. The position holds still through row 18, changes at rows 19 and
    /// 20, and from row 22 equals the pitcher's position in its hidden rows, (2.844, 4.698, 2.441).
    /// By then screenTap has already deactivated the discus.
    /// </summary>
    public string[,] discusscript = new string[dialogLength, 6]{
        //picture,         eye,                                    mouth,               x,     y,      z
        { "0",             "cupeyesCuriousLeft",               "cupmouthdespondent",        "1.618", "0.0899", "1.216" },
        { "1",            "cupeyesCuriousLeft",                   "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "2",            "cupeyesCuriousLeft",                   "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "3",            "cupeyesCuriousLeft",                   "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "4",            "cupeyesCuriousLeft",                   "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "5",            "cupeyesCuriousLeft",                   "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "6",             "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "7",             "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "8",             "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "9",             "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "10",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "11",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "12",             "cupeyesCuriousLeft",               "cupmouthdespondent",        "1.618", "0.0899", "1.216" },
        { "13",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "14",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "15",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "16",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "17",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.618", "0.0899", "1.216" },
        { "18",             "cupeyesCuriousLeft",               "cupmouthdespondent",        "1.618", "0.0899", "1.216" },
        { "19",             "cupeyesCuriousLeft",               "cupmouthdespondent",        "2.3134",  "-0.0466",  "1.0294" },
        { "20",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.943",  "0.126",  "0.57" },
        { "21",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "1.943",  "0.126",  "0.57" },
        { "22",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "2.844", "4.698", "2.441" },
        { "23",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "2.844", "4.698", "2.441" },
        { "24",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "2.844", "4.698", "2.441" },
        { "25",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "2.844", "4.698", "2.441" },
        { "26",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "2.844", "4.698", "2.441" },
        { "27",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "2.844", "4.698", "2.441" },
        { "28",            "cupeyesCuriousLeft",                "cupmouthdespondent",         "2.844", "4.698", "2.441" },

    };


    /// <summary>
    /// Columns 2 to 4 give the target position, and column 5 the visibility that screenTap applies
    /// one row ahead. Rows 8 to 10 place the pitcher at (1.943, 0.126, 0.57) while it is hidden, so
    /// it appears there when the tap before row 11 activates it, then slides to (2.486, -0.0421,
    /// 1.127).
    /// </summary>
    public string[,] pitcherscript = new string[dialogLength, 6]{
        //picture,         unused,          x,     y,      z, visible
        { "0",             "",               "2.844", "4.698", "2.441", "false" },
        { "1",            "",                   "2.844", "4.698", "2.441", "false" },
        { "2",            "",                   "2.844", "4.698", "2.441", "false" },
        { "3",            "",                   "2.844", "4.698", "2.441", "false" },
        { "4",            "",                   "2.844", "4.698", "2.441", "false" },
        { "5",            "",                   "2.844", "4.698", "2.441", "false" },
        { "6",            "",                "2.844", "4.698", "2.441", "false" },
        { "7",            "",                "2.844", "4.698", "2.441", "false" },
        { "8",            "",                "1.943", "0.126", "0.57", "false" },
        { "9",            "",                "1.943", "0.126", "0.57", "false" },
        { "10",            "",                "1.943", "0.126", "0.57", "false" },
        { "11",            "",                "2.486", "-0.0421", "1.127", "true" },
        { "12",             "",               "2.486", "-0.0421", "1.127", "true" },
        { "13",            "",                "2.486", "-0.0421", "1.127", "true" },
        { "14",            "",                "2.486", "-0.0421", "1.127", "true" },
        { "15",            "",                "2.486", "-0.0421", "1.127", "true" },
        { "16",            "",                "2.486", "-0.0421", "1.127", "true" },
        { "17",            "",                "2.486", "-0.0421", "1.127", "true" },
        { "18",             "",               "2.486", "-0.0421", "1.127", "true" },
        { "19",             "",               "2.486", "-0.0421", "1.127", "true" },
        { "20",            "",                "1.943", "0.126", "0.57", "false" },
        { "21",            "",                "2.844",  "4.698", "2.441", "false" },
        { "22",            "",                "2.844", "4.698", "2.441", "false" },
        { "23",            "",                "2.844", "4.698", "2.441", "false" },
        { "24",            "",                "2.844", "4.698", "2.441", "false" },
        { "25",            "",                "2.844", "4.698", "2.441", "false" },
        { "26",            "",                "2.844", "4.698", "2.441", "false" },
        { "27",            "",                "2.844", "4.698", "2.441", "false" },
        { "28",            "",                "2.844", "4.698", "2.441", "false" },
    };

    /// <summary>
    /// Same layout as pitcherscript. Within the visible rows 11 to 19, rows 14 and 18 hold
    /// different positions, so the bottle moves away during those rows and returns to (2.238,
    /// -0.057, 0.9118) in the next row.
    /// </summary>
    public string[,] greenbottlescript = new string[dialogLength, 6]{
        //picture,         unused,          x,     y,      z, visible
        { "0",             "",               "2.61", "4.698", "2.207", "false" },
        { "1",            "",                   "2.61", "4.698", "2.207", "false" },
        { "2",            "",                   "2.61", "4.698", "2.207", "false" },
        { "3",            "",                   "2.61", "4.698", "2.207", "false" },
        { "4",            "",                   "2.61", "4.698", "2.207", "false" },
        { "5",            "",                   "2.61", "4.698", "2.207", "false" },
        { "6",            "",                   "2.61", "4.698", "2.207", "false" },
        { "7",            "",                   "2.61", "4.698", "2.207", "false" },
        { "8",            "",                   "1.943", "0.126", "0.57", "false" },
        { "9",            "",                   "1.943", "0.126", "0.57", "false" },
        { "10",            "",                   "1.943", "0.126", "0.57", "false" },
        { "11",            "",                   "2.238", "-0.057", "0.9118", "true" },
        { "12",            "",                   "2.238", "-0.057", "0.9118", "true" },
        { "13",            "",                   "2.238", "-0.057", "0.9118", "true" },
        { "14",            "",                   "2.480", "-0.042", "0.9088", "true" },
        { "15",            "",                   "2.238", "-0.057", "0.9118", "true" },
        { "16",            "",                   "2.238", "-0.057", "0.9118", "true" },
        { "17",            "",                   "2.238", "-0.057", "0.9118", "true" },
        { "18",            "",                   "1.7492", "0.0926", "1.2378", "true" },
        { "19",            "",                   "2.238", "-0.057", "0.9118", "true" },
        { "20",            "",                   "1.943", "0.126", "0.57", "false" },
        { "21",            "",                   "2.61",  "4.698", "2.207", "false" },
        { "22",            "",                   "2.61", "4.698", "2.207", "false" },
        { "23",            "",                   "2.61", "4.698", "2.207", "false" },
        { "24",            "",                   "2.61", "4.698", "2.207", "false" },
        { "25",            "",                   "2.61", "4.698", "2.207", "false" },
        { "26",            "",                   "2.61", "4.698", "2.207", "false" },
        { "27",            "",                   "2.61", "4.698", "2.207", "false" },
        { "28",            "",                   "2.61", "4.698", "2.207", "false" },

    };

    /// <summary>
    /// One row per bubble: column 1 holds the text, column 3 the style handled in moveStory, and
    /// columns 4 to 6 the bubble's local position in canvas units. Row 28 is never displayed,
    /// because moveStory ends the chapter when dialogNum reaches it.
    /// </summary>
    public string[,] dialog = new string[dialogLength, 7]{
        //picture,         words,                                    option,               direction,      x,     y,      z
        { "0",             "Guess we missed\nmost of the parade.",     "discus",    "left", "266", "150", "0" },
        { "1",            "At least we get to see the white MacGuffin Cube.",  "discus",          "left","266", "150", "0" },
        { "2",            "So I'm guessing\nthat is the cube\non that truck.",   "cup",    "right","-150", "132", "0" },
        { "3",            "The cube has\nprotected this city for generations.",    "discus",         "left","266", "150", "0" },
        { "4",            "Well then that\nmakes TOTAL sense\nto just . . .",    "cup",    "right","-150", "132", "0" },
        { "5",            ". . . leave it out in the\nopen for someone to\nattack and steal it.",   "cup",    "right","-150", "132", "0" },
        { "6",            "sigh",   "cup",    "right","-150", "132", "0" },
        { "7",            "You are just being paranoid. No one has\nattacked us for . . .",    "discus",    "left","266", "150", "0" },
        { "8",            ". . . years. . . .",    "discus",    "left","266", "150", "0" },
        { "9",            ". . . This can't be good. . . .",   "discus",    "left","266", "150", "0" },
        { "10",            "(dramatic pause)",           "",          "", "0", "150", "0" },
        { "11",            "Who are those two?\nWhat do they want?",    "discus",    "left","266", "150", "0"},
        { "12",             "Um . . . the cube maybe?",   "cup",    "right", "-150", "132", "0"},
        { "13",            "rrrrrr rrr grr!",    "greenbottle",    "right", "-175", "70", "0"},
        { "14",            "Fools!  Now we take the\nwhite MacGuffin Cube\nfor ourselves!",    "pitcher",    "right", "-28", "80", "0"},
        { "15",            "rrrrr, grrr, rr rrrr.",    "greenbottle",    "right", "-175", "70", "0"},
        { "16",            "Good idea, we need to\ntake a hostage to\nguarantee our safe exit.",    "pitcher",    "right", "-28", "80", "0"},
        { "17",            "Grab that moron\nover there.",    "pitcher",    "right", "-28", "80", "0"},
        { "18",            "GGRR MMR RRR RRRR!\n(translation :\nGET TO DA CHOPPA!!)",    "greenbottle",    "right", "-204", "148", "0"},
        { "19",            "Let's get out of here\nbefore the\nkatana's recover.",    "pitcher",    "right", "-28", "80", "0"},
        { "20",            "Um . . . ok . . . ",   "cup",    "right", "-150", "132", "0"},
        { "21",            "What just happened?",   "cup",    "right", "-150", "132", "0"},
        { "22",            "I guess I have\nto go tell\nTeaPot about this.",    "cup",    "right", "-150", "132", "0"},
        { "23",            "Cup heads back \"home\"\nto break the news to TeaPot.",    "",    "", "0", "150", "0"},
        { "24",            "I hope they don't think\nI'm supposed to fix this.",    "cup",    "right", "-150", "132", "0"},
        { "25",            "Now I have to make\nmy way back\nup the shelves . . .",    "cup",    "right", "-150", "132", "0"},
        { "26",            ". . . like some\nkind of reused\nstage by . . .",    "cup",    "right", "-150", "132", "0"},
        { "27",            ". . . a lazy developer\nwho didn't want to\nmake another level.",    "cup",    "right", "-150", "132", "0"},
        { "28",            "",    "cup",    "right", "-150", "132", "0"},






    };

    /// <summary>
    /// Columns 1 to 3 are the front katana's glide targets over rows 0 to 8; column 4 is its alive
    /// flag. The first "false", in row 9, triggers the explosion and release in moveStory, after
    /// which Update no longer lerps the katana.
    /// </summary>
    public string[,] frontkatanascript = new string[dialogLength, 5]{
        //picture,         x,     y,      z, alive
        { "0",             "2.7927", "-0.1881", "0.976", "true" },
        { "1",             "2.736", "-0.1881", "0.9219", "true" },
        { "2",             "2.6631", "-0.1881", "0.8632", "true" },
        { "3",             "2.6307", "-0.1881", "0.8153", "true" },
        { "4",             "2.4677", "-0.1881", "0.7054", "true" },
        { "5",             "2.370", "-0.1881", "0.6271", "true" },
        { "6",             "2.3022", "-0.1881", "0.5724", "true" },
        { "7",             "2.3022", "-0.1881", "0.5724", "true" },
        { "8",             "2.0488", "-0.1881", "0.3682", "true" },
        { "9",             "0", "0", "0", "false" },
        { "10",             "0", "0", "0", "false" },
        { "11",             "0", "0", "0", "false" },
        { "12",             "0", "0", "0", "false" },
        { "13",             "0", "0", "0", "false" },
        { "14",             "0", "0", "0", "false" },
        { "15",             "0", "0", "0", "false" },
        { "16",             "0", "0", "0", "false" },
        { "17",             "0", "0", "0", "false" },
        { "18",             "0", "0", "0", "false" },
        { "19",             "0", "0", "0", "false" },
        { "20",             "0", "0", "0", "false" },
        { "21",             "0", "0", "0", "false" },
        { "22",             "0", "0", "0", "false" },
        { "23",             "0", "0", "0", "false" },
        { "24",             "0", "0", "0", "false" },
        { "25",             "0", "0", "0", "false" },
        { "26",             "0", "0", "0", "false" },
        { "27",             "0", "0", "0", "false" },
        { "28", "0", "0", "0", "false" },

    };


    /// <summary>
    /// The three car pair tables share one layout. This class reads columns 4 to 6 as the pair's
    /// position and column 7 as its alive flag. Rows are indexed by their place in the array, not
    /// by column 0. Column 7 is read one row ahead in Update, so this pair, alive through row 2, is
    /// released at the end of row 2's fade-in.
    /// </summary>
    public string[,] firstpairscript = new string[dialogLength, 8]{
        //picture,         x,     y,      z, backx, backy, backz, alive car 
        { "0",             "0", "0", "0","2.106", "-0.192", "0.3329", "true" },
        { "1",             "0", "0", "0","1.944", "-0.192899", "0.1974", "true" },
        { "2",             "0", "0", "0","1.6572",  "-0.3097",  "-0.0451", "true" },
        { "3",             "0", "0", "0","0", "0", "0", "false" },
        { "4",             "0", "0", "0","0", "0", "0", "false" },
        { "5",             "0", "0", "0","0", "0", "0", "false" },
        { "6",             "0", "0", "0","0", "0", "0", "false" },
        { "7",             "0", "0", "0","0", "0", "0", "false" },
        { "8",             "0", "0", "0","0", "0", "0", "false" },
        { "9",             "0", "0", "0","0", "0", "0", "false" },
        { "10",             "0", "0", "0","0", "0", "0", "false" },
        { "11",             "0", "0", "0","0", "0", "0", "false" },
        { "12",            "0", "0", "0","0", "0", "0", "false" },
        { "13",             "0", "0", "0","0", "0", "0", "false" },
        { "14",             "0", "0", "0","0", "0", "0", "false" },
        { "15",             "0", "0", "0","0", "0", "0", "false" },
        { "16",             "0", "0", "0","0", "0", "0", "false"},
        { "17",             "0", "0", "0","0", "0", "0", "false" },
        { "18",             "0", "0", "0","0", "0", "0", "false" },
        { "19",             "0", "0", "0","0", "0", "0", "false" },
        { "20",             "0", "0", "0","0", "0", "0", "false" },
        { "21",             "0", "0", "0","0", "0", "0", "false" },
        { "22",             "0", "0", "0","0", "0", "0", "false" },
        { "23",             "0", "0", "0","0", "0", "0", "false" },
        { "24",             "0", "0", "0","0", "0", "0", "false" },
        { "25",             "0", "0", "0","0", "0", "0", "false" },
        { "26",             "0", "0", "0","0", "0", "0", "false" },
        { "28",             "0", "0", "0","0", "0", "0", "false" },
        { "27",             "0", "0", "0","0", "0", "0", "false" },
    };
    /// <summary>
    /// Alive through row 3, so car3 and car4 are released at the end of row 3's fade-in, one step
    /// after the first pair. Its rows 1 and 2 reuse the x and z of the first pair's rows 0 and 1,
    /// so this pair follows the same path a row later.
    /// </summary>
    public string[,] secondpairscript = new string[dialogLength, 8]{
        //picture,         x,     y,      z, backx, backy, backz, alive car 
        { "0",             "0", "0", "0","2.344", "-0.216", "0.4909", "true" },
        { "1",             "0", "0", "0","2.106", "-0.216", "0.3329", "true" },
        { "2",             "0", "0", "0","1.944", "-0.216", "0.1974", "true" },
        { "3",             "0", "0", "0","1.757", "-0.2829",  "0.0408", "true" },
        { "4",             "0", "0", "0","0", "0", "0", "false" },
        { "5",             "0", "0", "0","0", "0", "0", "false" },
        { "6",             "0", "0", "0","0", "0", "0", "false" },
        { "7",             "0", "0", "0","0", "0", "0", "false" },
        { "8",             "0", "0", "0","0", "0", "0", "false" },
        { "9",             "0", "0", "0","0", "0", "0", "false" },
        { "10",             "0", "0", "0","0", "0", "0", "false" },
        { "11",             "0", "0", "0","0", "0", "0", "false" },
        { "12",             "0", "0", "0","0", "0", "0", "false" },
        { "13",             "0", "0", "0","0", "0", "0", "false" },
        { "14",             "0", "0", "0","0", "0", "0", "false" },
        { "15",             "0", "0", "0","0", "0", "0", "false" },
        { "16",             "0", "0", "0","0", "0", "0", "false"},
        { "17",             "0", "0", "0","0", "0", "0", "false" },
        { "18",             "0", "0", "0","0", "0", "0", "false" },
        { "19",             "0", "0", "0","0", "0", "0", "false" },
        { "20",             "0", "0", "0","0", "0", "0", "false" },
        { "21",             "0", "0", "0","0", "0", "0", "false" },
        { "22",             "0", "0", "0","0", "0", "0", "false" },
        { "23",             "0", "0", "0","0", "0", "0", "false" },
        { "24",             "0", "0", "0","0", "0", "0", "false" },
        { "25",             "0", "0", "0","0", "0", "0", "false" },
        { "26",             "0", "0", "0","0", "0", "0", "false" },
        { "27",             "0", "0", "0","0", "0", "0", "false" },
        { "28", "0", "0", "0", "0", "0", "0", "false" },
    };
    /// <summary>
    /// Alive through row 4, so car5 and car6 are released at the end of row 4's fade-in. Its rows 3
    /// and 4 equal the first pair's rows 1 and 2, so this pair follows the same path two rows
    /// later.
    /// </summary>
    public string[,] thirdpairscript = new string[dialogLength, 8] {
        //picture,         x,     y,      z, backx, backy, backz, alive car 
        { "0",             "0", "0", "0","2.496", "-0.192", "0.6652", "true" },
        { "1",             "0", "0", "0","2.344", "-0.192", "0.4909", "true" },
        { "2",             "0", "0", "0","2.106", "-0.192", "0.3329", "true" },
        { "3",             "0", "0", "0","1.944", "-0.192899", "0.1974", "true" },
        { "4",             "0", "0", "0","1.6572", "-0.3097", "-0.0451", "true" },
        { "5",             "0", "0", "0","0", "0", "0", "false" },
        { "6",             "0", "0", "0","0", "0", "0", "false" },
        { "7",             "0", "0", "0","0", "0", "0", "false" },
        { "8",             "0", "0", "0","0", "0", "0", "false" },
        { "9",             "0", "0", "0","0", "0", "0", "false" },
        { "10",             "0", "0", "0","0", "0", "0", "false" },
        { "11",             "0", "0", "0","0", "0", "0", "false" },
        { "12",             "0", "0", "0","0", "0", "0", "false" },
        { "13",             "0", "0", "0","0", "0", "0", "false" },
        { "14",             "0", "0", "0","0", "0", "0", "false" },
        { "15",             "0", "0", "0","0", "0", "0", "false" },
        { "16",             "0", "0", "0","0", "0", "0", "false"},
        { "17",             "0", "0", "0","0", "0", "0", "false" },
        { "18",             "0", "0", "0","0", "0", "0", "false" },
        { "19",             "0", "0", "0","0", "0", "0", "false" },
        { "20",             "0", "0", "0","0", "0", "0", "false" },
        { "21",             "0", "0", "0","0", "0", "0", "false" },
        { "22",             "0", "0", "0","0", "0", "0", "false" },
        { "23",             "0", "0", "0","0", "0", "0", "false" },
        { "24",             "0", "0", "0","0", "0", "0", "false" },
        { "25",             "0", "0", "0","0", "0", "0", "false" },
        { "26",             "0", "0", "0","0", "0", "0", "false" },
        { "27",             "0", "0", "0","0", "0", "0", "false" },
        { "28", "0", "0", "0", "0", "0", "0", "false" },
    };

    /// <summary>
    /// Column 1 names the marker getToTheChoppa heads for: "start" for rows 0 to 8, "land" for 9 to
    /// 21, and "leave" from 22. Because the table is read one row ahead, landing begins during row
    /// 8 and leaving during row 21.
    /// </summary>
    public string[,] choppascript = new string[dialogLength, 2] {
        //picture,         start/land/leave
        { "0",             "start" },
        { "1",             "start" },
        { "2",             "start" },
        { "3",             "start" },
        { "4",             "start" },
        { "5",             "start" },
        { "6",             "start" },
        { "7",             "start" },
        { "8",             "start" },
        { "9",             "land" },
        { "10",             "land" },
        { "11",             "land" },
        { "12",             "land" },
        { "13",             "land" },
        { "14",             "land" },
        { "15",             "land" },
        { "16",             "land" },
        { "17",             "land" },
        { "18",             "land" },
        { "19",             "land" },
        { "20",             "land" },
        { "21",             "land" },
        { "22",            "leave" },
        { "23",            "leave" },
        { "24",            "leave" },
        { "25",            "leave" },
        { "26",            "leave" },
        { "27",            "leave" },
        { "28",            "leave" },
    };

    /// <summary>
    /// Columns 1 to 3 are the truck's rotation and columns 4 to 6 its position; this class reads
    /// only those six. The truck advances over rows 0 to 8, and every later row repeats row 8's
    /// targets, so it stays where row 8 left it.
    /// </summary>
    public string[,] cubetruckscript = new string[dialogLength, 8]{
        //picture,         rotx,     roty,      rotz,  x,     y,      z, alive
        { "0",             "270", "50.061", "0","3.152", "-0.0572", "1.2492", "false" },
        { "1",            "270", "50.061", "0","3.0857", "-0.0954", "1.1937", "false" },
        { "2",             "270", "50.061", "0","3.0124", "-0.1377", "1.1323", "false" },
        { "3",             "281", "50.061", "0","2.8602", "-0.193", "1.0048", "false" },
        { "4",             "293", "50.061", "0","2.7362", "-0.1923", "0.9011", "false" },
        { "5",             "293", "50.061", "0","2.6786", "-0.2178", "0.8526", "false" },
        { "6",            "293", "50.061", "0","2.6229", "-0.2178", "0.806", "false" },
        { "7",             "293", "50.061", "0","2.5798", "-0.2178", "0.7699", "false" },
        { "8",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "9",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "10",            "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "11",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "12",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "13",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "14",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "15",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "16",            "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "17",            "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "18",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "19",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "20",            "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "21",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "22",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "23",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "24",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "25",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "26",             "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "27",            "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
        { "28", "293", "50.061", "0","2.4723", "-0.2178", "0.6799", "false" },
    };






}
