using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameSparks.Api.Requests;
using GooglePlayGames;

/// <summary>
/// The game's shared state and services, reached statically from every scene: what is selected,
/// the flip in progress, the coins, and the camera and sound effects. Scene objects are found
/// by the names the scenes give them.
/// </summary>
public static class GlobalScript
{
    //============================================ selection and scene objects

    public static string containerSelected = "";
    public static string roomSelected = "";

    static GameObject placedObject;

    /// <summary>The flippable object: the one placed in AR, else the scene's object named as the selection.</summary>
    public static GameObject containerSelectedGO
    {
        get { return placedObject != null ? placedObject : GameObject.Find(containerSelected); }
        set { placedObject = value; }
    }

    // In AR: the dropped object's sound and where it was dropped, and how far above it coins start.
    public static AudioSource containerSelectedAS;
    public static Vector3 dropObjectStart;
    public static float dropY = 0.5f;

    public static GameObject table { get { return GameObject.Find("Table"); } }
    public static GameObject room { get { return GameObject.Find(roomSelected); } }
    public static GameObject maincamera { get { return GameObject.Find("Main Camera"); } }

    /// <summary>The scene's sound source, on the main camera.</summary>
    public static AudioSource audioSource { get { return maincamera.GetComponent<AudioSource>(); } }

    public static bool loading;
    public static bool leaving;

    // The main menu's view: the panel shown, where the camera is, and the tile last tapped.
    public static string menuViewing = "";
    public static Vector3 mainCameraPos;
    public static Vector3 touchedPos;
    public static float menuZoomTime = 0.5f;
    public static string comingFromScene = "";
    public static bool spinGetCoins;
    public static bool showConnectionStatus;

    // Sound: "yes" when all audio is muted; the music player's track and pause (1) state.
    public static string allMuted = "no";
    public static int musicPaused;
    public static int mp3PlayerTrackNo = 1;
    public static bool showSwipeTooSmall;

    // Objects the player has unlocked (1) beyond the starting ones.
    public static int cupLocked, waterjugLocked, mugLocked, cerealboxLocked, cylinderLocked, wineLocked, batteryLocked,
        trafficconeLocked, hammerLocked, stumpLocked, stoolLocked, greenbottleLocked, bottleLocked, markerLocked,
        discusLocked, dumptruckLocked, flashlightLocked, mailboxLocked, ketchupLocked;

    //============================================ the flip

    public static float flipAmount;
    public static float flipHandRotZ = 130f;
    public static float flipWaitTime = 3f;
    public static bool flipCanceled;
    public static bool prevFlipped;
    public static string statusPlanesSide = "FlipIt";
    public static Vector3 inarowStatusStartPos = new Vector3(-0.6808f, 1.375f, 0f);

    /// <summary>Swipes that threw an object, and throws that came back to rest.</summary>
    public static int flipCounter;
    public static int genericFlips;

    /// <summary>Each object's successful flips, kept under its leaderboard's short code.</summary>
    public static Dictionary<string, int> flipCounts = GameSparksManager.leaderboardNames.ToDictionary(board => board, board => 0);

    public static int cupFlip { get { return flipCounts["CupFlips"]; } set { flipCounts["CupFlips"] = value; } }
    public static int mugFlip { get { return flipCounts["MugFlips"]; } set { flipCounts["MugFlips"] = value; } }
    public static int wineFlip { get { return flipCounts["WineFlips"]; } set { flipCounts["WineFlips"] = value; } }
    public static int batteryFlip { get { return flipCounts["BatteryFlips"]; } set { flipCounts["BatteryFlips"] = value; } }
    public static int hammerFlip { get { return flipCounts["HammerFlips"]; } set { flipCounts["HammerFlips"] = value; } }
    public static int cylinderFlip { get { return flipCounts["CylinderFlips"]; } set { flipCounts["CylinderFlips"] = value; } }
    public static int waterjugFlip { get { return flipCounts["WaterJugFlips"]; } set { flipCounts["WaterJugFlips"] = value; } }
    public static int mailboxFlip { get { return flipCounts["MailboxFlips"]; } set { flipCounts["MailboxFlips"] = value; } }
    public static int bottleFlip { get { return flipCounts["BottleFlips"]; } set { flipCounts["BottleFlips"] = value; } }
    public static int greenbottleFlip { get { return flipCounts["GreenBottleFlips"]; } set { flipCounts["GreenBottleFlips"] = value; } }
    public static int stoolFlip { get { return flipCounts["StoolFlips"]; } set { flipCounts["StoolFlips"] = value; } }
    public static int stumpFlip { get { return flipCounts["StumpFlips"]; } set { flipCounts["StumpFlips"] = value; } }
    public static int ketchupFlip { get { return flipCounts["KetchupFlips"]; } set { flipCounts["KetchupFlips"] = value; } }
    public static int flashlightFlip { get { return flipCounts["FlashlightFlips"]; } set { flipCounts["FlashlightFlips"] = value; } }
    public static int dumptruckFlip { get { return flipCounts["DumptruckFlips"]; } set { flipCounts["DumptruckFlips"] = value; } }
    public static int markerFlip { get { return flipCounts["MarkerFlips"]; } set { flipCounts["MarkerFlips"] = value; } }
    public static int discusFlip { get { return flipCounts["DiscusFlips"]; } set { flipCounts["DiscusFlips"] = value; } }
    public static int pencilFlip { get { return flipCounts["pencilFlips"]; } set { flipCounts["pencilFlips"] = value; } }
    public static int cardFlip { get { return flipCounts["cardFlips"]; } set { flipCounts["cardFlips"] = value; } }
    public static int monitorFlip { get { return flipCounts["monitorFlips"]; } set { flipCounts["monitorFlips"] = value; } }
    public static int pitcherFlip { get { return flipCounts["pitcherFlips"]; } set { flipCounts["pitcherFlips"] = value; } }
    public static int cerealboxFlip { get { return flipCounts["DogTreatsFlips"]; } set { flipCounts["DogTreatsFlips"] = value; } }
    public static int teapotFlip { get { return flipCounts["TeapotFlips"]; } set { flipCounts["TeapotFlips"] = value; } }
    public static int trafficconeFlip { get { return flipCounts["TrafficConeFlips"]; } set { flipCounts["TrafficConeFlips"] = value; } }

    public static void cupFlipped() { flipped("CupFlips"); }
    public static void mugFlipped() { flipped("MugFlips"); }
    public static void wineFlipped() { flipped("WineFlips"); }
    public static void batteryFlipped() { flipped("BatteryFlips"); }
    public static void hammerFlipped() { flipped("HammerFlips"); }
    public static void cylinderFlipped() { flipped("CylinderFlips"); }
    public static void waterjugFlipped() { flipped("WaterJugFlips"); }
    public static void mailboxFlipped() { flipped("MailboxFlips"); }
    public static void bottleFlipped() { flipped("BottleFlips"); }
    public static void greenbottleFlipped() { flipped("GreenBottleFlips"); }
    public static void stoolFlipped() { flipped("StoolFlips"); }
    public static void stumpFlipped() { flipped("StumpFlips"); }
    public static void ketchupFlipped() { flipped("KetchupFlips"); }
    public static void flashlightFlipped() { flipped("FlashlightFlips"); }
    public static void dumptruckFlipped() { flipped("DumptruckFlips"); }
    public static void markerFlipped() { flipped("MarkerFlips"); }
    public static void discusFlipped() { flipped("DiscusFlips"); }
    public static void pencilFlipped() { flipped("pencilFlips"); }
    public static void cardFlipped() { flipped("cardFlips"); }
    public static void monitorFlipped() { flipped("monitorFlips"); }
    public static void pitcherFlipped() { flipped("pitcherFlips"); }
    // The cereal box is the stats screen's Dog Treat.
    public static void cerealboxFlipped() { flipped("DogTreatsFlips"); }

    /// <summary>
    /// A good landing: a second one in a row raises the selected object's in-a-row streak, drops
    /// its marker and its payout, and a best streak goes to its in-a-row board; the object's count
    /// goes to its leaderboard.
    /// </summary>
    static void flipped(string shortCode)
    {
        if (prevFlipped)
        {
            int streak = ++GameSparksManager.iarObjects[PlayerPrefs.GetInt("containerSelectedPos", 9)];
            GameObject marker = Object.Instantiate(Resources.Load("InaRow", typeof(GameObject)), new Vector3(0f, 2f, 0f), Quaternion.identity) as GameObject;
            marker.AddComponent<Rigidbody>();
            marker.AddComponent<InaRowScript>();
            setInARowPayout();
            postBest(GameSparksManager.iarlb, streak);
        }
        prevFlipped = true;
        post(shortCode, flipCounts[shortCode]);
    }

    static void post(string shortCode, int score)
    {
        new LogEventRequest().SetEventKey(shortCode).SetEventAttribute("scorer", score).Send((response) => {
            if (response.HasErrors) { Debug.Log("FLIPIT - could not post " + shortCode + " : " + response.Errors.JSON); }
        });
    }

    /// <summary>Posts a score when it beats the signed-in player's own entry on the board.</summary>
    static void postBest(string shortCode, int score)
    {
        GameSparksManager.pullUserEntry(shortCode, (entry) => {
            if (entry == null || System.Convert.ToInt32(entry["scorer"]) < score) post(shortCode, score);
        });
    }

    public static void checkFlipCounter() { flipCounter++; }
    public static void incrementGenericFlips() { genericFlips++; }

    /// <summary>The gauge's hand shows how near the object is to its landing pose.</summary>
    public static void turnFlipHand()
    {
        GameObject hand = GameObject.Find("FlipHand");
        if (hand != null)
        {
            hand.transform.localEulerAngles = new Vector3(0f, 0f, flipHandRotZ);
        }
    }

    public static void showStatusFlipit() { statusPlanesSide = "FlipIt"; }
    public static void showStatusWait() { statusPlanesSide = "Wait"; }
    public static void tooWeakFlip() { showMessage("Too weak!\nSwipe faster"); }

    /// <summary>Shows a line in the scene's message panel, which hides itself again.</summary>
    public static void showMessage(string message)
    {
        Transform panel = GameObject.Find("Canvas").transform.Find("Message");
        panel.gameObject.SetActive(true);
        panel.GetComponentInChildren<Text>().text = message;
    }

    //============================================ the stair rooms

    public static int whichStair;

    /// <summary>Each stair room's stairs: the red stairs have five, the parade rooms one per row of their poses.</summary>
    public static int numStairs
    {
        get
        {
            if (roomSelected.EndsWith("reparade")) return preparadePos.GetLength(0);
            if (roomSelected.EndsWith("ostparade")) return postparadePos.GetLength(0);
            return 5;
        }
    }

    // Where the room moves for each stair, by row: position x, y, z and rotation.
    public static float[,] preparadePos = { { 0f, 0.35f, 0.3f }, { 0f, 0.7f, 0.6f }, { 0f, 1.05f, 0.9f }, { 0f, 1.4f, 1.2f } };
    public static float[,] preparadeRot = { { 0f, 0f, 0f }, { 0f, 0f, 0f }, { 0f, 0f, 0f }, { 0f, 0f, 0f } };
    public static float[,] postparadePos = { { 0f, -0.15f, -0.3f }, { 0f, -0.3f, -0.6f }, { 0f, -0.45f, -0.9f } };
    public static float[,] postparadeRot = { { 0f, 0f, 0f }, { 0f, 0f, 0f }, { 0f, 0f, 0f } };

    //============================================ coins

    public static int flipCoins;
    public static bool givingCoins;
    public static bool loadingCoins;

    /// <summary>
    /// Shows the balance on the scene's coin counter; while the player is signed in to Google Play
    /// and their saved balance is not being read, it is saved there.
    /// </summary>
    public static void refreshShownFlipCoins()
    {
        GameObject counter = GameObject.Find("FlipCoins");
        if (counter != null)
        {
            counter.GetComponentInChildren<Text>().text = flipCoins.ToString();
        }
        if (!loadingCoins && PlayGamesPlatform.Instance.IsAuthenticated())
        {
            new GPG_CloudSaveSystem().SaveToCloud();
        }
    }
    public static float tableBonus = 1f;

    /// <summary>What a flip's coins are multiplied by: the table's bonus, times the streak on a run.</summary>
    static float payout = 1f;

    public static void setPayout() { payout = tableBonus; }

    public static void setInARowPayout()
    {
        payout = tableBonus * GameSparksManager.iarObjects[PlayerPrefs.GetInt("containerSelectedPos", 9)];
    }

    /// <summary>
    /// Pays a flip: from the next frame, when the flip's streak is counted, the coins times the
    /// payout go into the balance and drop one a frame.
    /// </summary>
    public static IEnumerator dropCoins(int coins)
    {
        yield return null;
        int paid = Mathf.RoundToInt(coins * payout);
        flipCoins += paid;
        refreshShownFlipCoins();
        for (int i = 0; i < paid; i++)
        {
            SpawnCoin();
            yield return null;
        }
    }

    /// <summary>Drops coins already paid onto a point, one a frame.</summary>
    public static IEnumerator dropCoinsOnObject(int coins, Vector3 position)
    {
        for (int i = 0; i < coins; i++)
        {
            coin(position).AddComponent<DropCoinScript>();
            yield return null;
        }
    }

    /// <summary>One coin that flies from the object to the coin counter; in AR it starts where the drop set.</summary>
    public static void SpawnCoin()
    {
        GameObject selected = containerSelectedGO;
        Vector3 at = selected != null ? selected.transform.position + new Vector3(0f, 0.5f, 0f) : Vector3.zero;
        if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR")
        {
            at = GameSparksManager.spawnCoinPos;
        }
        coin(at).AddComponent<FlipCoinScript>();
    }

    /// <summary>A coin with its body and sound; the caller gives it the script that moves it.</summary>
    static GameObject coin(Vector3 at)
    {
        GameObject coin = Object.Instantiate(Resources.Load("FlipCoin", typeof(GameObject)), at, Quaternion.identity) as GameObject;
        coin.tag = "FlipCoin";
        coin.AddComponent<AudioSource>();
        coin.AddComponent<Rigidbody>();
        return coin;
    }

    /// <summary>Tells of coins that the caller has just given.</summary>
    public static void rewardCoins(int coins)
    {
        showMessage("Knocked Off!\nReward = " + coins);
        refreshShownFlipCoins();
        givingCoins = false;
    }

    public static void miscReward(string message) { showMessage(message); }

    /// <summary>The dice board's result: a win adds coins and keeps the run going, a loss takes them.</summary>
    public static void dieRolled(int coins)
    {
        flipCoins += coins;
        refreshShownFlipCoins();
        if (coins > 0)
        {
            prevFlipped = true;
        }
    }

    //============================================ effects

    public static float shakeTime = 0.25f;
    public static float shakeMag = 0.02f;
    public static float soundTime;
    public static float soundDelta;
    public static bool cameraBlur;
    public static bool cameraBoucing;
    public static float bounceStart;

    /// <summary>Shakes the main camera for the given seconds and size, then puts it back.</summary>
    public static IEnumerator Shake(float duration, float magnitude)
    {
        return shakeCamera(maincamera.transform.position, duration, magnitude);
    }

    /// <summary>Shakes the zooming menu camera about mainCameraPos, where the caller has just put it, then sets it back there.</summary>
    public static IEnumerator zoomShake(float duration, float magnitude)
    {
        return shakeCamera(mainCameraPos, duration, magnitude);
    }

    static IEnumerator shakeCamera(Vector3 origin, float duration, float magnitude)
    {
        Transform camera = maincamera.transform;
        float start = Time.time;
        while (Time.time - start < duration)
        {
            camera.position = origin + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * magnitude;
            yield return null;
        }
        camera.position = origin;
    }

    public static void playZoom() { playSound("Sounds/zoom"); }

    public static void playSuccessSound() { playSound("Sounds/success"); }

    /// <summary>A landing's bounce: its sound and a short sway of the camera.</summary>
    public static void playBounce()
    {
        playSound("Sounds/bounce");
        cameraBoucing = true;
        bounceStart = Time.time;
        new GameObject("CameraBounce").AddComponent<CameraBounceScript>();
    }

    static void playSound(string clip)
    {
        soundTime = Time.time;
        audioSource.clip = (AudioClip)Resources.Load(clip);
        audioSource.Play();
    }

    public static void slowTime() { Time.timeScale = 0.5f; }
    public static void unSlowTime() { Time.timeScale = 1f; }

    /// <summary>The exit message, which drops and quits the game.</summary>
    public static void SpawnExitMessage() { popUp("ExitMessage").AddComponent<ExitMessageScript>(); }

    /// <summary>The connection-issue pop-up; a tap on it goes to Get Coins.</summary>
    public static void SpawnConnectionIssue() { popUp("ConnectionIssue").AddComponent<ConnectionIssueScript>(); }

    /// <summary>A pop-up held in front of the camera until its own script lets it drop.</summary>
    static GameObject popUp(string prefab)
    {
        Transform camera = maincamera.transform;
        GameObject shown = Object.Instantiate(Resources.Load(prefab, typeof(GameObject)), camera.position + camera.forward * 2f, camera.rotation) as GameObject;
        shown.AddComponent<Rigidbody>().isKinematic = true;
        shown.AddComponent<AudioSource>();
        shown.AddComponent<Collider>();
        return shown;
    }

    /// <summary>Loads a scene; loading stays set until it has loaded.</summary>
    public static void LoadScene(int scene)
    {
        loading = true;
        SceneManager.LoadSceneAsync(scene).completed += (operation) => { loading = false; };
    }
}
