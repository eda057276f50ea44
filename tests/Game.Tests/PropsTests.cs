/*
 * Tests for the menu's moving props: clouds, props that reset when knocked, alternating sideways
 * gravity with the tilt that follows it, sweeps between markers, spinners, the rainbow, looping
 * previews, torque scripts and the skybox setter. Each test builds objects with Make and often
 * places marker objects whose positions or rotations bound a motion. It steps frames with
 * EngineHost.Frame or Run and asserts ranges wherever a script draws random numbers or eases over
 * time. Bodies are moved by setting their positions directly, and forces and torques are read back
 * from Rigidbody.AddedTorques.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PropsTests : GameTest
{
    /// <summary>
    /// An empty object placed at a position, used as a start, stop or rain marker.
    /// </summary>
    static GameObject Marker(string name, Vector3 position)
    {
        GameObject marker = Make(name);
        marker.transform.position = position;
        return marker;
    }

    [Fact]
    public void CloudsSpawnAndDriftAway()
    {
        spawnClouds spawner = Make("Clouds").AddComponent<spawnClouds>();
        spawner.cloudXStart = Marker("Start", new Vector3(30, 5, 10));
        spawner.cloudXStop = Marker("Stop", new Vector3(-30, 5, 10));
        EngineHost.Frame();
        // The stop marker's x is copied into the static xStop, and six clouds exist after the
        // first frame.
        Assert.Equal(-30f, spawnClouds.xStop);
        Assert.Equal(6, Clones("Cloud"));
        Run(6.1f);
        Assert.True(Clones("Cloud") > 6);

        // The spawner is removed so it adds no clouds, and numClouds is set to 5 so that the
        // hand-made cloud's removal shows up as a drop to 4.
        Object.Destroy(spawner);
        spawnClouds.numClouds = 5;
        GameObject cloud = Make("Cloud");
        // The cloud starts at x -24, 6 units inside xStop of -30. One-second frames move it left
        // until it passes xStop and destroys itself, with 100 frames as the cap.
        cloud.transform.localPosition = new Vector3(-24f, 5, 10);
        cloud.AddComponent<moveCloud>();
        EngineHost.Frame(1f);
        Assert.True(cloud.transform.localPosition.x < -24f);
        // The cloud's scale is drawn when it starts, so only its range is checked.
        Assert.InRange(cloud.transform.localScale.x, 0.06f, 0.14f);
        for (int i = 0; i < 100 && cloud != null; i++) EngineHost.Frame(1f);
        Assert.True(cloud == null);
        Assert.Equal(4, spawnClouds.numClouds);
    }

    [Fact]
    public void KnockedPropsReturnToTheirStart()
    {
        // The barrel starts at (1,2,0) and the ball at y 3. These starting spots are where the
        // scripts must put them back.
        GameObject barrel = Make("Barrel", typeof(Rigidbody));
        barrel.transform.position = new Vector3(1, 2, 0);
        barrel.AddComponent<barrel>();
        GameObject ball = Make("Ball", typeof(Rigidbody));
        ball.transform.position = new Vector3(0, 3, 0);
        ball.AddComponent<gearBall>();
        GameObject car = Make("Car", typeof(Rigidbody));
        car.AddComponent<pushCar>().lt = 3;
        EngineHost.Frame();

        // Physics would move them: the barrel rolls, the ball falls off, the car is pushed.
        barrel.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -3);
        barrel.transform.position = new Vector3(1, 2, -1);
        ball.transform.position = new Vector3(0, -2, 0);
        car.transform.position = new Vector3(4, 0, 0);
        EngineHost.Frame();
        // Only a loss of height sends the barrel back: at y 2 it stays at z -1, and once it is at
        // y 1 it returns to (1,2,0).
        Assert.Equal(new Vector3(1, 2, -1), barrel.transform.position);
        Assert.Equal(new Vector3(0, 3, 0), ball.transform.position);
        Assert.False(ball.GetComponent<Rigidbody>().isKinematic);

        barrel.transform.position = new Vector3(1, 1, -1);
        EngineHost.Frame();
        Assert.Equal(new Vector3(1, 2, 0), barrel.transform.position);

        // With lt set to 3, after 3.1 seconds the car must be kinematic and somewhere between its
        // pushed x of 4 and its start. A further 4 seconds bring it back to the origin with
        // physics on again.
        Run(3.1f);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.InRange(car.transform.position.x, 0.1f, 3.9f);
        Run(4f);
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void GravityAlternatesAndTheTiltFollows()
    {
        GameObject mill = Make("Mill", typeof(AudioSource));
        mill.transform.localEulerAngles = new Vector3(0, 0, 90);
        mill.AddComponent<alterGravity>();
        GameObject sign = Make("Sign");
        sign.transform.localEulerAngles = new Vector3(0, 0, 90);
        sign.AddComponent<gravityTilt>();
        // A draw of 4 gives no sideways pull; the next switch draws again.
        for (int i = 0; i < 10 && Physics.gravity.x == 0f; i++) Run(2.1f);
        float sideways = Physics.gravity.x;
        Assert.NotEqual(0f, sideways);
        Assert.InRange(sideways, -3f, 4f);
        Assert.Equal(-9.81f, Physics.gravity.y);
        // The mill's volume scales with the pull; for example, a pull of -2 gives 2 / 4 = 0.5.
        Assert.Equal(Mathf.Abs(sideways) / 4, mill.GetComponent<AudioSource>().volume);
        Run(1f);
        // A negative pull tilts the sign past 90 degrees, and a positive pull turns the mill past
        // 90 degrees.
        Assert.Equal(sideways < 0, sign.transform.localEulerAngles.z > 90f);
        Assert.Equal(sideways > 0, mill.transform.localEulerAngles.z > 90f);

        // About 1.1 seconds later the pull is back to zero and the mill falls silent. The sign
        // must then ease back toward 90 degrees, so its offset shrinks over the next second.
        Run(1.1f);
        Assert.Equal(0f, Physics.gravity.x);
        Assert.Equal(0f, mill.GetComponent<AudioSource>().volume);
        float tilt = Mathf.Abs(sign.transform.localEulerAngles.z - 90f);
        Run(1f);
        Assert.True(Mathf.Abs(sign.transform.localEulerAngles.z - 90f) < tilt);
    }

    [Fact]
    public void FlareAndFlapsSweepBetweenTheirMarkers()
    {
        moveFlare flare = Make("Flare").AddComponent<moveFlare>();
        flare.flareStart = Marker("FlareStart", new Vector3(0, 10, 0));
        // The flare sweeps along x from 0 toward 1000. Within 600 frames it must reach somewhere
        // between 850 and 900 and then restart at exactly 0.
        flare.flareEnd = Marker("FlareEnd", new Vector3(1000, 10, 0));
        moveFlap flap = Make("Flap").AddComponent<moveFlap>();
        flap.swingStart = Make("FlapStart");
        flap.swingEnd = Make("FlapEnd");
        // A 60 degree turn about x has a quaternion x of sin(30°) = 0.5, which is why flapMax is
        // checked between 0.45 and 0.5.
        flap.swingEnd.transform.localRotation = Quaternion.Euler(60, 0, 0);
        swingIt swing = Make("Swing").AddComponent<swingIt>();
        swing.swingStart = Make("SwingStart");
        // The ±30 degree ends give quaternion x values of ±sin(15°), about ±0.259, which the
        // swing's bounds bracket.
        swing.swingStart.transform.localRotation = Quaternion.Euler(-30, 0, 0);
        swing.swingEnd = Make("SwingEnd");
        swing.swingEnd.transform.localRotation = Quaternion.Euler(30, 0, 0);

        float farthest = 0f, flapMax = 0f, swingMax = -1f, swingMin = 1f;
        bool flareRestarted = false, flapBack = false;
        for (int i = 0; i < 600; i++)
        {
            EngineHost.Frame();
            float x = flare.transform.position.x;
            flareRestarted |= farthest > 800f && x == 0f;
            farthest = Mathf.Max(farthest, x);
            float fx = flap.transform.localRotation.x;
            // The flap counts as back once it drops below 0.01 after passing 0.45.
            flapBack |= flapMax > 0.45f && fx < 0.01f;
            flapMax = Mathf.Max(flapMax, fx);
            swingMax = Mathf.Max(swingMax, swing.transform.localRotation.x);
            swingMin = Mathf.Min(swingMin, swing.transform.localRotation.x);
        }
        Assert.True(flareRestarted);
        Assert.InRange(farthest, 850f, 900f);
        Assert.True(flapBack);
        Assert.InRange(flapMax, 0.45f, 0.5f);
        Assert.InRange(swingMax, 0.23f, 0.26f);
        Assert.InRange(swingMin, -0.26f, -0.23f);
    }

    [Fact]
    public void SpinnersTurnAboutTheirAxis()
    {
        spinItZ wheel = Make("Wheel").AddComponent<spinItZ>();
        // At a speed of 10, half a second must turn the wheel about z and the record about y by 5
        // to 90 degrees, with their other axis left at 0.
        wheel.speed = 10;
        spinrecord record = Make("Record").AddComponent<spinrecord>();
        record.speed = 10;
        Run(0.5f);
        Assert.InRange(wheel.transform.localEulerAngles.z, 5f, 90f);
        Assert.InRange(record.transform.localEulerAngles.y, 5f, 90f);
        Assert.Equal(0f, wheel.transform.localEulerAngles.y);
        Assert.Equal(0f, record.transform.localEulerAngles.z);
    }

    [Fact]
    public void RainbowFadesOutAndTheTableOnlyShowsWithTheRain()
    {
        rainbowConnection rainbow = Make("Rainbow", typeof(MeshRenderer)).AddComponent<rainbowConnection>();
        rainbow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        rainbow.table = Make("Table");
        // Rain starts at x 0, between markers at x -50 and x 50. After 5 seconds it must be past x
        // 2, with the table hidden and the rainbow faded. It must later restart below x -40.
        rainbow.rain = Marker("Rain", Vector3.zero);
        rainbow.rainStart = Marker("RainStart", new Vector3(-50, 0, 0));
        rainbow.rainEnd = Marker("RainEnd", new Vector3(50, 0, 0));
        EngineHost.Frame();
        Assert.True(rainbow.table.activeSelf);
        Run(5f);
        Assert.True(rainbow.rain.transform.position.x > 2f);
        Assert.False(rainbow.table.activeSelf);
        Assert.True(rainbow.GetComponent<Renderer>().material.color.a < 1f);
        bool restarted = false;
        for (int i = 0; i < 300 && !restarted; i++)
        {
            EngineHost.Frame();
            restarted = rainbow.rain.transform.position.x < -40f;
        }
        Assert.True(restarted);
    }

    [Fact]
    public void PreviewsLoopAroundTheirCorners()
    {
        GameObject item = Make("Item");
        item.transform.position = new Vector3(-0.252f, 2.099f, -6.9f);
        item.AddComponent<AffordableObject>();
        GameObject table = Make("Table");
        table.transform.position = new Vector3(0.446f, 2.099f, -6.9f);
        table.AddComponent<AffordableTable>();
        // The trackers start above every expected minimum, so the first frames replace them; for
        // example, tableLeft starts at 1, above the table's start x of 0.446.
        float itemLeft = 0f, itemLow = 3f, tableLeft = 1f, tableLow = 3f;
        for (int i = 0; i < 1200; i++)
        {
            EngineHost.Frame();
            itemLeft = Mathf.Min(itemLeft, item.transform.position.x);
            itemLow = Mathf.Min(itemLow, item.transform.position.y);
            tableLeft = Mathf.Min(tableLeft, table.transform.position.x);
            tableLow = Mathf.Min(tableLow, table.transform.position.y);
        }
        Assert.InRange(itemLeft, -0.53f, -0.42f);
        Assert.InRange(itemLow, 1.903f, 2.0f);
        // The table's loop reaches about 0.171 left of its start (0.446 - 0.275) and about 0.166
        // below it (2.099 - 1.933).
        Assert.InRange(tableLeft, 0.275f, 0.276f);
        Assert.InRange(tableLow, 1.933f, 1.934f);
    }

    [Fact]
    public void SpunBodiesGetTheirTorque()
    {
        Rigidbody cube = Make("Cube", typeof(Rigidbody)).GetComponent<Rigidbody>();
        cube.gameObject.AddComponent<turnCubeScript>();
        Rigidbody letter = Make("Letter", typeof(Rigidbody)).GetComponent<Rigidbody>();
        letter.gameObject.AddComponent<turnLetterScript>();
        GameObject wheel = Make("Wheel", typeof(Rigidbody));
        ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 2f;
        controller.motionVectorRenderer = Make("Blur", typeof(MeshRenderer)).GetComponent<Renderer>();
        // The up arrow is held so that the wheel controller applies its acceleration as a torque
        // about x on the first frame.
        EngineHost.HoldKey(KeyCode.UpArrow, true);
        EngineHost.Frame();

        Vector3 spin = Assert.Single(cube.AddedTorques);
        // The cube's torque is random, so only each axis's range is checked.
        foreach (float axis in new[] { spin.x, spin.y, spin.z }) Assert.InRange(axis, -9f, 9f);
        Assert.Equal(new Vector3(0, -10, 0), Assert.Single(letter.AddedTorques));
        Rigidbody body = wheel.GetComponent<Rigidbody>();
        Assert.Equal(100f, body.maxAngularVelocity);
        // An acceleration of 2 gives a single torque of (-2,0,0), and the controller raises
        // maxAngularVelocity to 100.
        Assert.Equal(new Vector3(-2, 0, 0), Assert.Single(body.AddedTorques));

        // With the key released no further torque is added. At -50 about x, the blur shader's
        // _MotionAmount must read 0.25.
        body.angularVelocity = new Vector3(-50, 0, 0);
        EngineHost.HoldKey(KeyCode.UpArrow, false);
        EngineHost.Frame();
        Assert.Single(body.AddedTorques);
        Assert.Equal(0.25f, controller.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")));
    }

    [Fact]
    public void SkyboxIsSetForTheSceneAndTheMainCamera()
    {
        GameObject camera = Make("Main Camera", typeof(Skybox));
        Material night = new Material();
        Make("Sky").AddComponent<setSkybox>().newSkybox = night;
        EngineHost.Frame();
        // Assert.Same checks that the scene and the main camera's Skybox hold the very material
        // instance given to setSkybox.
        Assert.Same(night, RenderSettings.skybox);
        Assert.Same(night, camera.GetComponent<Skybox>().material);
    }
}
