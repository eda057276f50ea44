/*
 * Tests the flip table scene that TableTest builds. Each test adds the scripts it checks to
 * hand-made objects and starts a flip with a swipe. It then sets the object's rotation by hand to
 * decide how it lands. Time advances through Run and EngineHost.Frame, and the tests check
 * GlobalScript and GameSparksManager statics, panel positions, the message text, and board scores
 * read back through Posted. StairRoomTests follows one story chapter from the story scene, through
 * its table challenge, and back to the story scene.
 */
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableTests : TableTest
{
    [Fact]
    public void GaugeAndStatusPanelsFollowTheFlip()
    {
        GlobalScript.containerSelected = "bottle";
        GameObject item = Flippable("bottle", typeof(BottleScript));
        StatusPlanesScript planes = Make("StatusPlanes").AddComponent<StatusPlanesScript>();
        planes.statusShowPosObj = Make("Shown");
        planes.statusHidePosObj = Make("Hidden");
        planes.statusHidePosObj.transform.position = new Vector3(0, -5, 0);
        planes.flipObj = Make("FlipIt");
        planes.cancelObj = Make("Cancel");
        // After three seconds at rest, the flip panel sits on the shown marker at the origin and
        // the cancel panel on the hidden marker at y -5.
        Run(3f);
        Assert.True(planes.flipObj.transform.position == Vector3.zero);
        Assert.True(planes.cancelObj.transform.position.y < -4.9f);

        Swipe(1000);
        // The swipe starts a flip. Turning the bottle to 90 degrees on z makes the script read it
        // as halfway over.
        item.transform.localEulerAngles = new Vector3(0, 0, 90);
        Run(2f);
        // Halfway over: flipAmount 90, so the hand points at 130 - 132.5.
        Assert.Equal(90f, GlobalScript.flipAmount);
        Assert.InRange(hand.transform.localEulerAngles.z, 357.4f, 357.6f);
        // While the flip is in the air the two panels swap: the flip panel hides and the cancel
        // panel shows.
        Assert.True(planes.flipObj.transform.position.y < -4.9f);
        Assert.True(planes.cancelObj.transform.position.y > -0.1f);

        // The object is taken away while it flies: both panels hide.
        GameSparksManager.objectPlaced = false;
        Run(2f);
        Assert.True(planes.cancelObj.transform.position.y < -4.9f);

        // The discus's gauge reads a small tilt on z as small.
        Object.Destroy(item);
        GlobalScript.containerSelected = "discus";
        // The discus uses a different script, and the frame before the swipe lets it start. A
        // 10-degree z tilt then reads straight through as flipAmount 10.
        GameObject discus = Flippable("discus", typeof(NeutralObjectStartScript));
        EngineHost.Frame();
        Swipe(1000);
        discus.transform.localEulerAngles = new Vector3(0, 0, 10);
        EngineHost.Frame();
        Assert.Equal(10f, GlobalScript.flipAmount);
    }

    [Fact]
    public void PoolRoomShowsTheRollPanelsOnly()
    {
        GameObject flipText = Make("FlipItText", typeof(Text)), tapToCancel = Make("TapToCancel", typeof(Image));
        FlipRollStatus roll = Make("Roll").AddComponent<FlipRollStatus>();
        roll.FlipItText = flipText;
        roll.tapToCancel = tapToCancel;
        FlipItTimeScript elsewhere = Make("FlipItTime").AddComponent<FlipItTimeScript>();
        elsewhere.flipItTimeShowPosObj = elsewhere.flipItTimeHidePosObj = Make("Marker");
        // Outside PoolRoom, FlipItTimeScript destroys itself within one frame; Unity's == reports
        // a destroyed component as null. The roll status leaves the flip text empty.
        EngineHost.Frame();
        Assert.True(elsewhere == null);
        Assert.Equal("", flipText.GetComponent<Text>().text);

        // With PoolRoom selected, the roll status writes "Roll It" and hides the cancel image.
        // Within three seconds the time panel moves from x 5 to the shown marker at the origin.
        GlobalScript.roomSelected = "PoolRoom";
        FlipRollStatus pool = Make("Roll").AddComponent<FlipRollStatus>();
        pool.FlipItText = flipText;
        pool.tapToCancel = tapToCancel;
        FlipItTimeScript panel = Make("FlipItTime").AddComponent<FlipItTimeScript>();
        panel.flipItTimeShowPosObj = Make("TimeShown");
        panel.flipItTimeHidePosObj = Make("TimeHidden");
        panel.flipItTimeHidePosObj.transform.position = new Vector3(5, 0, 0);
        panel.transform.position = new Vector3(5, 0, 0);
        Run(3f);
        Assert.Equal("Roll It", flipText.GetComponent<Text>().text);
        Assert.False(tapToCancel.GetComponent<Image>().enabled);
        Assert.True(panel.transform.position.x < 0.1f);
        // Setting flipHandRotZ to -100 sends the time panel back to its hidden marker within half
        // a second.
        GlobalScript.flipHandRotZ = -100f;
        Run(0.5f);
        Assert.True(panel.transform.position.x > 4.9f);
    }

    [Fact]
    public void TwoGoodFlipsInARowRaiseTheStreakItsPayoutAndItsBoard()
    {
        // A preview tagged Mug with InstantiateObject selects the Mug. The streak panel starts on
        // its hidden marker at y 5.
        GameObject preview = Make("Preview", typeof(Rigidbody));
        preview.tag = "Mug";
        preview.AddComponent<InstantiateObject>();
        GameObject item = Flippable("Mug", typeof(MugScript));
        InaRowStatusScript status = Make("InaRow").AddComponent<InaRowStatusScript>();
        Make("InaRowText", typeof(Text)).transform.SetParent(status.transform);
        status.InaRowStatusStartPos = Make("InaRowShown");
        status.InaRowStatusHidePos = Make("InaRowHidden");
        status.InaRowStatusHidePos.transform.position = new Vector3(0, 5, 0);
        status.transform.position = new Vector3(0, 5, 0);
        EngineHost.Frame();

        Swipe(1000);
        // A 180-degree landing counts as a good flip. It pays 2 coins, sets the streak to 1, and
        // slides the streak panel down to its start marker.
        item.transform.localEulerAngles = new Vector3(0, 0, 180);
        Run(GlobalScript.flipWaitTime + 3.1f);
        Assert.Equal(2, GlobalScript.flipCoins);
        Assert.True(status.transform.position.y < 0.2f);
        Assert.Equal("1", status.GetComponentInChildren<Text>().text);

        Swipe(1000);
        item.transform.localEulerAngles = new Vector3(0, 0, 180);
        // A second good flip sets iarObjects[1] to 2 and pays 4, giving a total of 2 + 4 = 6.
        // Exactly one InaRow clone is on screen.
        Run(GlobalScript.flipWaitTime + 0.2f);
        Assert.Equal(2, GameSparksManager.iarObjects[1]);
        Assert.Equal(2 + 4, GlobalScript.flipCoins);
        Assert.Equal("2", status.GetComponentInChildren<Text>().text);
        Assert.Equal(1, Clones("InaRow"));
        // Two frames let the stats screen fetch its data. The in-a-row toggle then switches it to
        // the Mugs streak board, which lists the posted 2.
        listit stats = LeaderboardTests.StatsScreen();
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal("Mugs Leaderboard (User = tester)", LeaderboardTests.Shown(stats.ListTitle));
        stats.iarToggle.isOn = true;
        stats.IAR_ToggleChanged();
        EngineHost.Frame();
        Assert.Equal("  2 flips \ttester\n", LeaderboardTests.Shown(stats.ListText));
        Assert.Equal("Mugs In a Row Leaderboard (User = tester)", LeaderboardTests.Shown(stats.ListTitle));
        // The InaRow clone removes itself within 3.1 seconds.
        Run(3.1f);
        Assert.Equal(0, Clones("InaRow"));

        Swipe(1000);
        // A 90-degree landing is not a good flip. It leaves iarObjects[1] at 1 and hides the
        // panel, and the next good flip pays 2 again, giving 6 + 2.
        item.transform.localEulerAngles = new Vector3(0, 0, 90);
        Run(GlobalScript.flipWaitTime + 3f);
        Assert.Equal(1, GameSparksManager.iarObjects[1]);
        Assert.True(status.transform.position.y > 4.8f);
        Swipe(1000);
        item.transform.localEulerAngles = new Vector3(0, 0, 180);
        Run(GlobalScript.flipWaitTime + 3.2f);
        Assert.Equal(6 + 2, GlobalScript.flipCoins);

        // A streak under the player's best leaves the board.
        new LogEventRequest().SetEventKey("iarMug").SetEventAttribute("scorer", 5).Send(response => { });
        Swipe(1000);
        item.transform.localEulerAngles = new Vector3(0, 0, 180);
        Run(GlobalScript.flipWaitTime + 0.2f);
        Assert.Equal(2, GameSparksManager.iarObjects[1]);
        // The board still reads the 5 posted directly, not the later streak of 2.
        Assert.Equal(5, Posted("iarMug"));
    }

    [Fact]
    public void CoinsFlyToTheCounterAndBank()
    {
        // The spawned coin is a clone tagged FlipCoin. By 1.2 seconds it is kinematic and has
        // moved toward the camera, past z -0.1.
        GlobalScript.SpawnCoin();
        EngineHost.Frame();
        GameObject coin = GameObject.Find("FlipCoin(Clone)");
        Assert.Equal("FlipCoin", coin.tag);
        Run(1.2f);
        Assert.True(coin.GetComponent<Rigidbody>().isKinematic);
        Assert.True(coin.transform.position.z < -0.1f);
        Run(0.5f);
        // Within another half second the coin is destroyed, and only one sound plays: a bank clip.
        Assert.True(coin == null);
        Assert.StartsWith("Sounds/bank", Assert.Single(ScreenTests.Playing()).clip.name);
    }

    [Fact]
    public void KnockedOffPropsPayTheirRewardOnce()
    {
        // The vase pays 3 when knocked off. The book uses another script and turns kinematic on
        // its first frame, so it cannot fall yet.
        Make("centerOfCanvas").transform.SetParent(canvas.transform);
        GameObject vase = Make("Vase", typeof(Rigidbody));
        vase.transform.position = new Vector3(0.3f, 1, 0);
        vase.AddComponent<activeTableObject>().coinsReward = 3;
        GameObject book = Make("Book", typeof(Rigidbody));
        book.transform.position = new Vector3(-0.3f, 1, 0);
        book.AddComponent<MiscTableObjectScript>().coinsReward = 2;
        EngineHost.Frame();
        Assert.True(book.GetComponent<Rigidbody>().isKinematic);

        // Dropping the vase below the table destroys it and pays its 3 coins once. It shows the
        // message and spawns one FlipCoin clone per coin plus one knockoff clone.
        vase.transform.position = new Vector3(0.3f, -1, 0);
        EngineHost.Frame();
        Assert.True(vase == null);
        Assert.Equal(3, GlobalScript.flipCoins);
        Assert.Equal("Knocked Off!\nReward = 3", Message);
        Assert.Equal(3, Clones("FlipCoin"));
        Assert.Equal(1, Clones("knockoff"));

        // The other prop only falls while a flip is in the air.
        book.transform.position = new Vector3(-0.3f, -1, 0);
        EngineHost.Frame();
        Assert.Equal(3, GlobalScript.flipCoins);
        // showStatusWait puts a flip in the air. Within two frames the book falls and pays its 2,
        // bringing the total to 3 + 2 = 5.
        GlobalScript.showStatusWait();
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.True(book == null);
        Assert.Equal(5, GlobalScript.flipCoins);
    }

    [Fact]
    public void CannonPaysFiveOnceAndAFallenTileRaisesTheBonus()
    {
        fireCannon cannon = Make("Cannon").AddComponent<fireCannon>();
        cannon.ballSpawn = Make("BallSpawn");
        GameObject ball = Make("Ball", typeof(Rigidbody));
        EngineHost.Frame();
        // The ball hits the cannon twice, yet the reward of 5 is paid only once.
        EngineHost.Collide(cannon.gameObject, ball, Vector3.zero);
        EngineHost.Collide(cannon.gameObject, ball, Vector3.zero);
        Run(0.5f);
        Assert.Equal(5, GlobalScript.flipCoins);
        Assert.Equal("Fired Cannon!\nReward = 5", Message);

        GameObject tile = Make("TableCenter", typeof(Rigidbody));
        tile.GetComponent<Rigidbody>().isKinematic = true;
        tile.GetComponent<Rigidbody>().useGravity = false;
        tile.transform.position = new Vector3(0, 1, 0);
        // The neongrid tile stops being kinematic within 3.2 seconds. Once it drops to y 0.2 it is
        // destroyed and tableBonus ends at 1.1, compared to four decimal places.
        tile.AddComponent<neongrid>();
        Run(3.2f);
        Assert.False(tile.GetComponent<Rigidbody>().isKinematic);
        tile.transform.position = new Vector3(0, 0.2f, 0);
        EngineHost.Frame();
        Assert.True(tile == null);
        Assert.Equal(1.1f, GlobalScript.tableBonus, 4);
    }

    [Fact]
    public void ChosenObjectAndTableAreSavedAndSpun()
    {
        GameObject item = Make("Preview", typeof(Rigidbody));
        item.tag = "Mug";
        item.AddComponent<InstantiateObject>();
        GameObject room = Make("RoomPreview", typeof(Rigidbody));
        room.tag = "gears";
        room.AddComponent<InstantiateTable>();
        // On their first frame, InstantiateObject saves the preview's tag as the container, and
        // InstantiateTable saves its tag as the room, both statically and in PlayerPrefs. Each
        // body gets exactly one torque; the object's y torque falls within ±79.
        EngineHost.Frame();
        Assert.Equal("Mug", PlayerPrefs.GetString("containerSelected"));
        Assert.Equal("gears", GlobalScript.roomSelected);
        Assert.Equal("gears", PlayerPrefs.GetString("roomSelected"));
        Assert.InRange(Assert.Single(item.GetComponent<Rigidbody>().AddedTorques).y, -79f, 79f);
        Assert.Single(room.GetComponent<Rigidbody>().AddedTorques);
    }
}

public class StairRoomTests : TableTest
{
    [Fact]
    public void EachHighLandingClimbsAStairAndTheLastMovesTheStoryOn()
    {
        // Progress 1 and the story scene lead into the red stairs challenge. LoadTable then
        // rebuilds the table scene, and the room object is made by its chapter name.
        GameSparksManager.sm_progress[0] = 1;
        StoryTests.StoryScene();
        LoadTable();
        GameObject room = Make("prologueRedstairs");
        GameObject cup = Flippable("Cup", typeof(CupScript));
        Run(1.1f);
        Assert.Equal("Flip cup up stairs.\n5 flip(s) left", Message);
        for (int stair = 1; stair <= 5; stair++)
        {
            Swipe(1000);
            // A landing at this rotation and a height of 1.1 climbs one stair. The message counts
            // down 5 - stair, so after stair 2 it reads "3 flip(s) left".
            cup.transform.localEulerAngles = new Vector3(0, 180, 180);
            cup.transform.position = new Vector3(0, 1.1f, 0);
            Run(GlobalScript.flipWaitTime + 0.1f);
            Assert.Equal(stair, GlobalScript.whichStair);
            if (stair < 5) Assert.Equal("Flip cup up stairs.\n" + (5 - stair) + " flip(s) left", Message);
            Run(2f);
        }
        // After the fifth stair the room sinks below y 0. A streak of 5 is posted to iarCup,
        // progress 2 is posted to smPrologue, and scene 12 opens. Its story scene then names
        // chapter 3 and shows prologueMeetthefamily.
        Assert.True(room.transform.position.y < 0f);
        Assert.Equal(5, Posted("iarCup"));
        Assert.Equal(2, GameSparksManager.sm_progress[0]);
        Assert.Equal(2, Posted("smPrologue"));
        Assert.Equal(12, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        StoryTests.StoryScene();
        Assert.Equal("Prologue\nChapter 3", storyMessage.mess);
        Assert.NotNull(GameObject.Find("prologueMeetthefamily"));
    }
}
