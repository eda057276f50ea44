/*
 * Checks camera and object effects in the table scene: the safe's shake, the bounce, the blur
 * fade, the boat's rocking, riding moving parts and the stair room. Each test sets GlobalScript's
 * flags or selection and makes the named objects the scripts work on. It then runs frames until
 * the effect should have started or finished.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : TableTest
{
    [Fact]
    public void ShakeAndBouncePutTheCameraBack()
    {
        Vector3 home = camera.transform.position;
        GameObject safe = Make("Safe");
        safe.AddComponent<SafeScript>();
        EngineHost.Frame();
        // The safe hitting the table starts a shake. After GlobalScript.shakeTime the camera must
        // be exactly back home, and the safe is gone two seconds later.
        EngineHost.Collide(safe, table, Vector3.zero);
        EngineHost.Frame();
        Assert.False(camera.transform.position == home);
        Run(GlobalScript.shakeTime);
        Assert.True(camera.transform.position == home);
        Run(2f);
        Assert.True(safe == null);

        // playBounce sets cameraBoucing at once. At 0.2 s the camera is right of home, and by 0.4
        // s the flag is cleared and the CameraBounce object destroyed.
        GlobalScript.playBounce();
        Assert.True(GlobalScript.cameraBoucing);
        Run(0.2f);
        Assert.True(camera.transform.position.x > home.x);
        Run(0.2f);
        Assert.False(GlobalScript.cameraBoucing);
        Assert.Null(GameObject.Find("CameraBounce"));
        Assert.Equal("Sounds/bounce", camera.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void BlurAndBoatRockingFollowTheirFlags()
    {
        GlobalScript.containerSelected = "Mug";
        Make("Mug").transform.position = new Vector3(0, 1, 0);
        Image blur = Make("Blur").AddComponent<Image>();
        blur.color = new Color(1, 1, 1, 0);
        blur.gameObject.AddComponent<BlurScript>();
        Make("Boat").AddComponent<rockBoat>();
        EngineHost.Frame();
        // One second brings the alpha into the 0.9 to 1 range, and another second with the flag
        // off takes it back under 0.1.
        GlobalScript.cameraBlur = true;
        Run(1f);
        Assert.InRange(blur.color.a, 0.9f, 1f);
        GlobalScript.cameraBlur = false;
        Run(1f);
        Assert.InRange(blur.color.a, 0f, 0.1f);

        Assert.Equal(0f, camera.transform.localEulerAngles.z);
        // Euler angles wrap, so a tilt of -2 degrees reads as 358. The check accepts any tilt
        // within 4 degrees either side of level.
        Run(3f);
        float rocked = camera.transform.localEulerAngles.z;
        Assert.True(rocked > 0f && rocked < 4f || rocked > 356f);
    }

    [Fact]
    public void TheObjectRidesPlatformsAndGearsWhileTouching()
    {
        GlobalScript.containerSelected = "Mug";
        GameObject mug = Make("Mug", typeof(Rigidbody));
        GameObject lift = Make("Lift"), platform = Make("Platform");
        platform.transform.SetParent(lift.transform);
        platform.AddComponent<rideMe>();
        GameObject gears = Make("Gears"), cylinder = Make("Cylinder"), gear = Make("Gear");
        cylinder.transform.SetParent(gears.transform);
        gear.AddComponent<gearRideMe>().cylinder = cylinder;
        EngineHost.Frame();

        // The mug is parented to the platform's parent, the lift, so it moves with the lift, and
        // ending the collision frees it.
        EngineHost.Collide(platform, mug, Vector3.zero);
        Assert.Same(lift.transform, mug.transform.parent);
        EngineHost.EndCollision(platform, mug);
        Assert.Null(mug.transform.parent);

        // For the gear, the new parent is the parent of the assigned cylinder, not the gear's own
        // parent.
        EngineHost.Collide(gear, mug, Vector3.zero);
        Assert.Same(gears.transform, mug.transform.parent);
        EngineHost.EndCollision(gear, mug);
        Assert.Null(mug.transform.parent);
    }

    [Fact]
    public void AStairRoomMovesOnEachHighLanding()
    {
        GlobalScript.roomSelected = "preparade";
        GlobalScript.containerSelected = "card";
        GameObject room = Make("preparade");
        GameObject card = Flippable("card", typeof(NeutralObjectStartScript));
        EngineHost.Frame();
        Assert.Equal("4 flip(s) left", Message);
        Swipe(1000);
        card.transform.localEulerAngles = new Vector3(0, 0, 180);
        // A good landing followed by three seconds moves the stair counter to 1 and drops the
        // remaining flips from 4 to 3.
        Run(GlobalScript.flipWaitTime + 3f);
        Assert.Equal(1, GlobalScript.whichStair);
        Assert.Equal("3 flip(s) left", Message);
        // The room eases toward the next stair's pose while the card returns home.
        Assert.InRange(room.transform.position.y, 0.01f, 0.35f);
        Assert.InRange(room.transform.position.z, 0.01f, 0.3f);
    }
}
