/*
 * Plays a short band scene in world space: speech-bubble lines, sprite swaps on two characters,
 * and scripted physics where signs and a candle fall and knock one character over. It uses the
 * same tap-driven cycle as the intro. Update fades the bubble out, moveStory loads the next row
 * from three parallel tables indexed by dialogNum, the bubble fades back in, and the prompt waits
 * for screenTap. Update also runs timed effects set up by moveStory: a delayed push half a second
 * after the sign falls, and an up-down bob for the speaker when their line finishes appearing. The
 * static flags thisOne, nextFrame and fadeOut gate the cycle, and Start resets them.
 */
using UnityEngine;
using System.Globalization;
using UnityEngine.UI;

public class prologueLivingunder : MonoBehaviour
{
    Vector3 txtPos;
    /// <summary>
    /// World position of vuz captured in Start; the bob moves around this point.
    /// </summary>
    Vector3 vuzPos;
    Vector3 mikePos;
    //characters
    public GameObject mike;
    public GameObject mikeEyes;
    public GameObject mikeMouth;
    public GameObject horn;
    public GameObject black;
    public GameObject purple;
    public GameObject drum;
    public GameObject BackToMenu;

    //signs
    public GameObject theSign;
    public GameObject bridgeSign;

    //vuz
    public GameObject vuz;
    public GameObject vuzEyes;
    public GameObject vuzMouth;
    /// <summary>
    /// Direction of the bob: true while rising toward the top, false while settling back.
    /// </summary>
    public bool vuzup = true;

    public GameObject fallingCandle;
    public GameObject fallingCandleLight;

    public GameObject canvas;
    public GameObject speech;
    public GameObject message;

    public GameObject button;
    public GameObject explosion;

    float expStart;
    /// <summary>
    /// Set when a line whose column 2 is "vuz" finishes fading in, and cleared when the signs fall
    /// at row 3.
    /// </summary>
    public bool vuzthump;

    /// <summary>
    /// signFall together with signFallingTime schedules one delayed push. moveStory records the
    /// time, and Update acts half a second later.
    /// </summary>
    public bool signFall;
    float signFallingTime;

    public int dialogNum;
    /// <summary>
    /// moveStory tests dialogNum + 1 &lt; 7, so rows 0 to 5 are shown, and the call made with
    /// dialogNum at 6 ends the chapter.
    /// </summary>
    public const int dialogLength = 7; //considering first number = 0

    //text color for fade in/out
    public Color tmpSpeechColor;
    public Color tmpSpeechTextColor;

    //for music
    public string dialogTxt;

    /// <summary>
    /// Static and shared across scene loads. thisOne gates the whole fade cycle, and buttonFade and
    /// gotoNext are not read in this file.
    /// </summary>
    public static bool nextFrame = false;
    public static bool fadeOut = true;
    public static bool buttonFade = true;
    /// <summary>
    /// thisOne turns off the fade loop once the chapter ends; being static, it stays false until
    /// Start sets it again.
    /// </summary>
    public static bool thisOne = true;
    public static bool gotoNext = false;

    /// <summary>
    /// Row i is applied together with dialog row i. Column 0 is not read here. Columns 1 and 2 are
    /// Resources sprite names, and columns 3 to 5 are parsed into mikePos.
    /// </summary>
    public string[,] mikescript = new[,]
    {
        //time, mikeeyes, mikemouth, pos x,y,z
        {"0","mikeeyes","cupmouthdespondent","-0.106","0.7432","0.2493"},
        {"1","mikeeyes","cupmouthdespondent","-0.106","0.7432","0.2493"},
        {"2","mikeeyes","cupmouthdespondent","-0.106","0.7432","0.2493"},
        {"3","mikeeyes","cupmouthdespondent","-0.106","0.7432","0.2493"},
        {"4","mikeeyes","cupmouthdespondent","-0.106","0.7432","0.2493"},
        {"5","mikeeyes","mikemouthopen","-0.106","0.7432","0.2493"},
        {"6","mikeeyes","mikemouthclosed","-0.106","0.7432","0.2493"},
    };

    #region ScriptArrays
    /// <summary>
    /// Column 6 is read by screenTap, not moveStory, and decides whether vuz and the horn are
    /// visible for the row about to be shown.
    /// </summary>
    public string[,]
        vuzscript = new[,] {
        {"0","vuzeyes","vuzmouthopen","0.03", "0.8535" ,"0.25","true"},
        {"1","vuzeyes","vuzmouthopen","0.03", "0.8535" ,"0.25","true"},
        {"2","vuzeyes","vuzmouthopen","0.03", "0.8535" ,"0.25","true"},
        {"3","vuzeyes","vuzmouthclosed","0.03", "0.8535" ,"0.25","true"},
        {"4","vuzeyes","vuzmouthclosed","0.03", "0.8535" ,"0.25","true"},
        {"5","vuzeyes","vuzmouthclosed","0.03", "0.8535" ,"0.25","true"},
        {"6","vuzeyes","vuzmouthclosed","0.03", "0.8535" ,"0.25","false"},

    };


    /// <summary>
    /// Column 0 is not read. Column 1 is the bubble text, column 2 the speaker, and column 3 the
    /// bubble sprite or "none" to hide it. Columns 4 to 6 are the bubble's local position. Only the
    /// speaker "vuz" starts the bob.
    /// </summary>
    public string[,]
        dialog = new[,] {
        {"0","I am the leader\nof this band","vuz","speechLeft","0.383", "1.364" ,"-0.2087"},
        {"1","The band name is\ngonna stay.","vuz","speechLeft","0.383", "1.364" ,"-0.2087"},
        {"5","It will be changed\nover my\nflipped body!","vuz","speechLeft","0.383", "1.364" ,"-0.2087"},
        {"3","","","none","-0.506", "1.402" ,"0.385"},
        {"4","","","none","-0.506", "1.402" ,"0.385"},
        {"5","Sounds good\nto me.","Mike","speechLeft","0.1344", "1.299" ,"-0.2238"},
        {"6","","","none","-0.506", "1.402" ,"0.385"},
    };
    #endregion


    // Use this for initialization
    void Start()
    {
        // Overrides any inspector value, so the scene always starts at row 0.
        dialogNum = 0;
        canvas = GameObject.Find("Canvas");
        txtPos = speech.transform.localPosition;
        nextFrame = true;
        // A replay starts as the first play did.
        fadeOut = true;
        thisOne = true;
        tmpSpeechColor = speech.GetComponent<SpriteRenderer>().color;
        tmpSpeechTextColor = speech.GetComponentInChildren<TextMesh>().color;
        // The button and message stay children of the Canvas. This object is parented only long
        // enough to set its local position, then detached and moved to the world origin at unit
        // scale.
        transform.SetParent(canvas.transform);
        transform.localPosition = new Vector3(0, 0, -1);
        button.transform.SetParent(canvas.transform);
        button.transform.localPosition = new Vector3 (0, 0, -5);
        message.GetComponentInChildren<Text>().text = "tap to continue";
        message.transform.SetParent(canvas.transform);
        message.transform.localPosition = new Vector3(225f, -210f, 0);
        transform.SetParent(null);
        transform.position = new Vector3(0, 0, 0); ;
        transform.localScale = new Vector3(1, 1, 1);
        transform.SetAsLastSibling();
        button.transform.SetAsLastSibling();
        // Read before any bob runs, so it is the rest position.
        vuzPos = vuz.transform.position;
        BackToMenu = GameObject.Find("BackToMenu");
        BackToMenu.transform.SetAsLastSibling();

    }//start

    // Update is called once per frame
    void Update()
    {
        // Example: the row-3 call at Time.time 12.0 sets signFallingTime to 12.0. The first frame
        // past 12.5 pushes the candle, hands horn and vuz to physics, and clears signFall so this
        // runs once.
        if (Time.time - (signFallingTime) > .5 && signFall == true)
        {
            Debug.Log("apply force sign");
            fallingCandle.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(0f, 0f, -50), new Vector3(.109f, 1.2f, .731f));
            horn.GetComponent<Rigidbody>().isKinematic = false;
            vuz.GetComponent<Rigidbody>().isKinematic = false;
            signFall = false;
        }

        if (vuzthump)
        {
            // Rises at rate 10 toward 0.1 above rest and turns at 0.05 above. It then settles at
            // rate 12 and turns again within 0.001 of rest. The thresholds are needed because Lerp
            // never reaches its target.
            if (vuzup == true)
            {
                vuz.transform.position = Vector3.Lerp(vuz.transform.position, new Vector3(vuzPos.x, vuzPos.y + .1f, vuzPos.z), 10 * Time.deltaTime);
                if (vuz.transform.position.y > vuzPos.y + .05f)
                {
                    vuzup = false;
                }
            }
            else
            {
                vuz.transform.position = Vector3.Lerp(vuz.transform.position, vuzPos, 12 * Time.deltaTime);
                if (vuz.transform.position.y < vuzPos.y + .001f)
                {
                    vuzup = true;
                }
            }
        }//thump

        if (expStart > 0)
        {
            if (Time.time - expStart > .5f && explosion != null)
            {
                Destroy(explosion);
            }
        }

        // Once thisOne is false the cycle stops, so moveStory is not called again after the
        // chapter ends.
        if (thisOne == true && nextFrame == true)
        {
            message.SetActive(false);
            if (fadeOut == true)
            {
                speech.GetComponent<SpriteRenderer>().color = Color.Lerp(speech.GetComponent<SpriteRenderer>().color, new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 0), 5 * Time.deltaTime);
                speech.GetComponentInChildren<TextMesh>().color = Color.Lerp(speech.GetComponentInChildren<TextMesh>().color, new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 0), 5 * Time.deltaTime);
                // Same fade-out as the intro panel: alpha drops by a frame-rate-scaled fraction
                // until below 0.05, snaps to zero, then the next row loads.
                if (speech.GetComponent<SpriteRenderer>().color.a < .05)
                {
                    speech.GetComponent<SpriteRenderer>().color = new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 0);
                    speech.GetComponentInChildren<TextMesh>().color = new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 0);
                    fadeOut = false;
                    //Animate story text and characters
                    moveStory();
                }
            }
            else
            {
                speech.GetComponent<SpriteRenderer>().color = Color.Lerp(speech.GetComponent<SpriteRenderer>().color, new Color(tmpSpeechColor.r, tmpSpeechColor.g, tmpSpeechColor.b, 1), 5 * Time.deltaTime);
                speech.GetComponentInChildren<TextMesh>().color = Color.Lerp(speech.GetComponentInChildren<TextMesh>().color, new Color(tmpSpeechTextColor.r, tmpSpeechTextColor.g, tmpSpeechTextColor.b, 1), 5 * Time.deltaTime);
                if (speech.GetComponent<SpriteRenderer>().color.a > .95)
                {
                    // dialogTxt was set by moveStory for this row. The bob starts only once the
                    // bubble is fully visible, and the "Mike" row never starts it.
                    if (dialogTxt == "vuz")
                    {
                        vuzthump = true;
                        vuzup = true;
                    }
                    speech.GetComponent<SpriteRenderer>().color = tmpSpeechColor;
                    speech.GetComponentInChildren<TextMesh>().color = tmpSpeechTextColor;
                    message.SetActive(true);
                    fadeOut = true;
                    nextFrame = false;
                }
            }
        }
            
    }//update

    /// <summary>
    /// dialogNum already points at the row about to load. Example: after row 5 is shown it is 6,
    /// and vuzscript row 6 says "false", so vuz and the horn disappear before the final fade.
    /// </summary>
    public void screenTap()
    {
        nextFrame = true;
        // The visibility change happens at tap time, before the fade-out starts, not when the new
        // row appears.
        if (vuzscript[dialogNum, 6] == "true")
        {
            vuz.SetActive(true);
            horn.SetActive(true);
        }
        else
        {
            horn.SetActive(false);
            vuz.SetActive(false);
        }
    }

    public void moveStory()
    {
        // Rows 0 to 5 are applied. When dialogNum has reached 6 the chapter ends.
        if (dialogNum+1 < dialogLength)
        {
            //reset vuz dialogtxt for music
            dialogTxt = dialog[dialogNum, 2];
            //Text and Speech bubble
            speech.transform.localPosition = new Vector3(float.Parse(dialog[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(dialog[dialogNum, 5], CultureInfo.InvariantCulture), float.Parse(dialog[dialogNum, 6], CultureInfo.InvariantCulture));
            speech.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dialog[dialogNum,3]);
            // "none" rows hide the bubble entirely. Every other sprite name shows it.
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
            //Mike
            mikeEyes.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(mikescript[dialogNum, 1]);
            mikeMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(mikescript[dialogNum, 2]);
            //Vuz
            vuzMouth.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(vuzscript[dialogNum, 2]);
            vuzEyes.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(vuzscript[dialogNum, 1]);
            mikePos = new Vector3(float.Parse(mikescript[dialogNum, 3], CultureInfo.InvariantCulture), float.Parse(mikescript[dialogNum, 4], CultureInfo.InvariantCulture), float.Parse(mikescript[dialogNum, 5], CultureInfo.InvariantCulture));

            //Sign Fall
            if (dialogNum == 3)
            {
                theSign.GetComponent<Rigidbody>().isKinematic = false;
                bridgeSign.GetComponent<Rigidbody>().isKinematic = false;
                if (signFall == false)
                {
                    signFall = true;
                    signFallingTime = Time.time;
                    vuzthump = false;
                }
            }

            //Candle fall
            if (dialogNum == 4)
            {
                // Spawns the effect at the candle light's position. The timed Destroy removes it
                // half a second later.
                GameObject explosion = (GameObject)Instantiate(Resources.Load("UnlockExplosion", typeof(GameObject)), fallingCandleLight.transform.position, Quaternion.identity);
                Destroy(explosion, .5f);
                // Both bodies are pushed downward and toward -z at their own positions. The sign
                // push, 0.5 s after row 3, has already made them non-kinematic, so the force
                // applies.
                vuz.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(0f, -100, -100), vuz.transform.position);
                horn.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(0f, -100, -100), horn.transform.position);
                fallingCandleLight.SetActive(false);
            }

            dialogNum++;
        }
        else
        {
            //end prologue
            thisOne = false;
            prologue.nextChapter();
        }
    }


}
