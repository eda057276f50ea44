/*
 * Drives the AR placement scene through the host loop: the constructor loads build scene 10, sends
 * a registration and a MailboxFlips event, picks the mailbox container, gives its prefab a
 * Rigidbody and NeutralObjectStartScript, then builds the camera, the panels and the hit-test
 * dropper by hand and runs a frame. Each test feeds touches with EngineHost.Touches, advances with
 * EngineHost.Frame or Run, then checks the scene and the static fields of GameSparksManager and
 * GlobalScript. FindFloor must come before a tap for anything to be placed.
 */
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR.iOS;
using Xunit;

public class ARTests : GameTest
{
    readonly UnityARHitTestExample dropper;
    readonly cupwarsARKitController controller;

    /// <summary>The AR scene: the device camera looking down at the floor, the drop and the scan panels.</summary>
    public ARTests()
    {
        SceneManager.LoadScene(10);
        // The load runs at the end of a frame, so this frame has to pass before the objects below
        // are built, or they would be destroyed with the old scene.
        EngineHost.Frame();
        new RegistrationRequest().SetUserName("tester").SetDisplayName("tester").SetPassword("pw").Send(r => { });
        // The scorer value 7 is what the first test expects in GlobalScript.mailboxFlip once the
        // object is down; the second test expects 8 after one flip.
        new LogEventRequest().SetEventKey("MailboxFlips").SetEventAttribute("scorer", 7).Send(r => { });
        GameSparksManager.userName = "tester";
        GlobalScript.containerSelected = "mailbox";
        GameSparksManager.objectSelected = 10;
        // The stub gives back the same cached placeholder for this path each time, so the
        // components added here are on the object later copies are made from.
        GameObject prefab = (GameObject)Resources.Load("mailbox", typeof(GameObject));
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<NeutralObjectStartScript>();

        GameObject camera = Make("Main Camera", typeof(Camera), typeof(AudioSource));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 1.5f, -1f);
        camera.transform.LookAt(new Vector3(0, 0, 0.5f));
        Make("Canvas");
        controller = Make("Controller").AddComponent<cupwarsARKitController>();
        controller.redrop = Make("Redrop");
        controller.redrop.SetActive(false);
        controller.SnackBar = Make("SnackBar");
        controller.tapToDrop = Make("TapToDrop");
        controller.tapToDrop.SetActive(false);
        dropper = Make("HitTest").AddComponent<UnityARHitTestExample>();
        dropper.m_HitTransform = Make("HitCube").transform;
        dropper.tapToDrop = controller.tapToDrop;
        dropper.redrop = controller.redrop;
        EngineHost.Frame();
    }

    static void TapScreenCentre()
    {
        // (540, 960) is the centre of the stub's fixed 1080 by 1920 screen.
        EngineHost.Touches(new Touch { phase = TouchPhase.Began, position = new Vector2(540, 960) });
        EngineHost.Frame();
    }

    void FindFloor()
    {
        UnityARSessionNativeInterface.GetARSessionNativeInterface().FindSurface(new Vector3(0, 0, 0.5f), new Vector2(2, 2));
        Make("Plane").AddComponent<ARKitPlane>();
        EngineHost.Frame();
        EngineHost.Frame();
    }

    [Fact]
    public void ATapOnAFoundSurfaceDropsTheObjectAndRedropTakesItAway()
    {
        Assert.False(GameSparksManager.objectPlaced);
        TapScreenCentre();
        Assert.Null(GameObject.Find("mailbox"));
        // With no surface found yet, a tap places nothing and the snack bar stays shown while the
        // tap prompt stays hidden.
        Assert.True(controller.SnackBar.activeSelf && !controller.tapToDrop.activeSelf);

        FindFloor();
        Assert.True(controller.tapToDrop.activeSelf && !controller.SnackBar.activeSelf);
        TapScreenCentre();
        GameObject mailbox = GameObject.Find("mailbox");
        Assert.True(Vector3.Distance(mailbox.transform.position, new Vector3(0, 0, 0.5f)) < 0.01f);
        Assert.True(Quaternion.Euler(180, 25, 0) == mailbox.transform.rotation);
        Assert.Equal(new Vector3(0.21f, 0.21f, 0.21f), mailbox.transform.localScale);
        Assert.True(GameSparksManager.objectPlaced);
        Assert.Same(mailbox, GlobalScript.containerSelectedGO);
        Assert.True(GameSparksManager.spawnCoinPos == mailbox.transform.position + new Vector3(0, GlobalScript.dropY + 2f, 0));
        Assert.False(controller.tapToDrop.activeSelf);
        TapScreenCentre();
        Assert.Equal(7, GlobalScript.mailboxFlip);
        // A third tap on a placed object must not drop a second one.
        Assert.Single(EngineHost.SceneObjects(), o => o.name == "mailbox");
        dropper.removeFlipObject();
        Assert.False(GameSparksManager.objectPlaced || controller.redrop.activeSelf);
        EngineHost.Frame();
        // Destroy takes effect at the end of the frame, and only then does the destroyed object
        // compare equal to null.
        Assert.True(mailbox == null);
        TapScreenCentre();
        Assert.NotNull(GameObject.Find("mailbox"));
    }

    [Fact]
    public void APlacedObjectFlipsAndScoresAsOnTheTable()
    {
        FindFloor();
        TapScreenCentre();
        GameObject mailbox = GameObject.Find("mailbox");
        EngineHost.Frame();
        // A swipe up the screen, from y 300 to y 1300, sent as a Began touch and an Ended touch in
        // separate frames.
        EngineHost.Touches(new Touch { phase = TouchPhase.Began, position = new Vector2(540, 300) });
        EngineHost.Frame();
        EngineHost.Touches(new Touch { phase = TouchPhase.Ended, position = new Vector2(540, 1300) });
        EngineHost.Frame();
        Assert.NotEmpty(mailbox.GetComponent<Rigidbody>().AddedForces);
        // Turned upside down about z before waiting out flipWaitTime plus 0.2 s, so the flip is
        // counted and scored.
        mailbox.transform.localEulerAngles = new Vector3(0, 0, 180);
        Run(GlobalScript.flipWaitTime + 0.2f);
        Assert.Equal(8, GlobalScript.mailboxFlip);
        Assert.Equal(24, GlobalScript.flipCoins);
        Assert.True(GameObject.Find("FlipCoin(Clone)").transform.position == GameSparksManager.spawnCoinPos);
    }
}
