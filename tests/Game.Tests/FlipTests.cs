/*
 * Exercises the flip loop on the table. A swipe pushes the selected object and the test sets the
 * pose it lands in. After GlobalScript.flipWaitTime the script judges the landing, scores it and
 * later returns the object. The theory runs this path for each object script, with the pose that
 * counts as a success, the coins paid and the leaderboard event posted. The facts cover removing
 * unchosen objects, misses, weak swipes, per-script windows and cancel.
 */
using System;
using GameSparks.Api.Requests;
using UnityEngine;
using Xunit;

public class FlipTests : TableTest
{
    /// <summary>Flips the object: a good swipe, then the engine lands it in the given pose.</summary>
    void FlipAndLand(GameObject item, Vector3 pose)
    {
        // The pose is set after the push and before the wait ends, so it is the pose judged as the
        // landing.
        Swipe(1000);
        item.transform.localEulerAngles = pose;
        // The extra 0.1 s takes the run just past the wait, when the landing is judged.
        Run(GlobalScript.flipWaitTime + 0.1f);
    }

    /// <summary>
    /// Each row gives the script, the object name, the landing pose in degrees, the coins expected
    /// after one success and the event key that is posted.
    /// </summary>
    [Theory]
    [InlineData(typeof(CupScript), "Cup", 0, 180, 180, 4, "CupFlips")]
    [InlineData(typeof(BottleScript), "bottle", 0, 0, 180, 32, "BottleFlips")]
    [InlineData(typeof(GreenBottleScript), "greenbottle", 0, 0, 180, 50, "GreenBottleFlips")]
    [InlineData(typeof(MugScript), "Mug", 0, 0, 180, 2, "MugFlips")]
    [InlineData(typeof(WineScript), "Wine", 0, 0, 180, 32, "WineFlips")]
    [InlineData(typeof(WaterJugScript), "WaterJug", 90, 0, 0, 50, "WaterJugFlips")]
    [InlineData(typeof(BatteryScript), "Battery", 90, 0, 0, 50, "BatteryFlips")]
    [InlineData(typeof(CerealBoxScript), "CerealBox", 0, 0, 180, 16, "DogTreatsFlips")]
    [InlineData(typeof(CylinderScript), "Cylinder", 0, 0, 180, 50, "CylinderFlips")]
    [InlineData(typeof(HammerScript), "Hammer", 0, 0, 180, 50, "HammerFlips")]
    [InlineData(typeof(StoolScript), "stool", 270, 0, 0, 8, "StoolFlips")]
    [InlineData(typeof(StumpScript), "stump", 73, 0, 138, 4, "StumpFlips")]
    [InlineData(typeof(NeutralObjectStartScript), "discus", 0, 0, 0, 50, "DiscusFlips")]
    [InlineData(typeof(NeutralObjectStartScript), "marker", 0, 0, 270, 50, "MarkerFlips")]
    [InlineData(typeof(NeutralObjectStartScript), "dumptruck", 90, 0, 0, 47, "DumptruckFlips")]
    [InlineData(typeof(NeutralObjectStartScript), "flashlight", 0, 0, 90, 46, "FlashlightFlips")]
    [InlineData(typeof(NeutralObjectStartScript), "mailbox", 0, 0, 180, 24, "MailboxFlips")]
    [InlineData(typeof(NeutralObjectStartScript), "ketchup", 0, 0, 180, 50, "KetchupFlips")]
    [InlineData(typeof(NeutralObjectStartScript), "pencil", 180, 0, 0, 50, "pencilFlips")]
    [InlineData(typeof(NeutralObjectStartScript), "monitor", 0, 0, 180, 50, "monitorFlips")]
    [InlineData(typeof(NeutralObjectStartScript), "pitcher", 0, 0, 180, 50, "pitcherFlips")]
    [InlineData(typeof(NeutralObjectStartScript), "card", 0, 0, 180, 30, "cardFlips")]
    public void AReturningPlayersGoodLandingScoresThenTheObjectReturns(Type script, string name, float x, float y, float z, int coins, string board)
    {
        // A score of 5 is logged first, so the player arrives with a score already on the board.
        // After the success the board is expected to read 6.
        new LogEventRequest().SetEventKey(board).SetEventAttribute("scorer", 5).Send(response => { });
        // isGS is set so that scoring goes to the server.
        GameSparksManager.isGS = true;
        GlobalScript.containerSelected = name;
        GameObject item = Flippable(name, script);
        EngineHost.Frame();
        Swipe(1000);
        Rigidbody body = item.GetComponent<Rigidbody>();
        // The push releases the kinematic body and records a force, and the status shows Wait
        // until the flip is judged.
        Assert.False(body.isKinematic);
        Assert.NotEmpty(body.AddedForces);
        Assert.Equal("Wait", GlobalScript.statusPlanesSide);
        item.transform.localEulerAngles = new Vector3(x, y, z);
        Run(GlobalScript.flipWaitTime + 0.1f);
        Assert.Equal("Sounds/success", camera.GetComponent<AudioSource>().clip.name);
        Assert.True(GlobalScript.prevFlipped);
        Assert.Equal("FlipIt", GlobalScript.statusPlanesSide);
        // The coins are checked one frame after the judgement.
        EngineHost.Frame();
        Assert.Equal(coins, GlobalScript.flipCoins);
        Assert.Equal(6, Posted(board));

        // Three seconds later the flip is counted in genericFlips and the object is kinematic
        // again at rotation (0, 0, 45).
        Run(3f);
        Assert.Equal(1, GlobalScript.genericFlips);
        Assert.True(body.isKinematic);
        Assert.True(new Vector3(0, 0, 45) == item.transform.localEulerAngles);
    }

    [Fact]
    public void AnUnchosenMugIsRemovedAndTheChosenObjectScores()
    {
        GlobalScript.containerSelected = "bottle";
        GameObject item = Flippable("bottle", typeof(BottleScript));
        // The mug is made while the bottle is selected, so its script removes it on the first
        // frame without raising an exception.
        GameObject mug = Flippable("Mug", typeof(MugScript));
        EngineHost.Frame();
        Assert.True(mug == null);
        Assert.Empty(EngineHost.Exceptions);
        FlipAndLand(item, new Vector3(0, 0, 180));
        Assert.Equal(1, GlobalScript.bottleFlip);
    }

    [Fact]
    public void AMissBreaksTheStreakAndAWeakSwipeDoesNotPush()
    {
        GlobalScript.containerSelected = "bottle";
        GameObject item = Flippable("bottle", typeof(BottleScript));
        EngineHost.Frame();
        // prevFlipped is set to true by hand so the miss can be seen to clear it, since 170
        // degrees lies outside the bottle's window.
        GlobalScript.prevFlipped = true;
        FlipAndLand(item, new Vector3(0, 0, 170));
        Assert.False(GlobalScript.prevFlipped);
        Assert.Equal(0, GlobalScript.bottleFlip);
        Run(3f);

        // A 100-pixel swipe is too weak. The message shows, no second force is added and the body
        // stays kinematic. The status returns to FlipIt after half the wait.
        Swipe(100);
        Assert.Equal("Too weak!\nSwipe faster", Message);
        Assert.Single(item.GetComponent<Rigidbody>().AddedForces);
        Assert.True(item.GetComponent<Rigidbody>().isKinematic);
        Run(GlobalScript.flipWaitTime * 0.5f + 0.1f);
        Assert.Equal("FlipIt", GlobalScript.statusPlanesSide);
        Run(3f);
        // Both the miss and the weak swipe count in genericFlips and flipCounter, giving 2 each.
        Assert.Equal(2, GlobalScript.genericFlips);
        Assert.Equal(2, GlobalScript.flipCounter);
    }

    [Fact]
    public void SuccessWindowsAndTheWeakThresholdFollowEachScript()
    {
        // The bottle's window is 4 degrees around 180; the cup's is 15.
        GlobalScript.containerSelected = "bottle";
        GameObject bottle = Flippable("bottle", typeof(BottleScript));
        EngineHost.Frame();
        // At 185 degrees the bottle is 5 off 180 and misses; at 184 it is 4 off and scores.
        FlipAndLand(bottle, new Vector3(0, 0, 185));
        Assert.Equal(0, GlobalScript.bottleFlip);
        Run(3f);
        FlipAndLand(bottle, new Vector3(0, 0, 184));
        Assert.Equal(1, GlobalScript.bottleFlip);

        // A swipe that the bottle finds too weak (under 0.7) still throws the cup (over 0.4).
        Run(3f);
        Swipe(500);
        // The count stays at the two forces from the earlier flips, so the 500-pixel swipe did not
        // throw the bottle.
        Assert.Equal(2, bottle.GetComponent<Rigidbody>().AddedForces.Count);
        Run(GlobalScript.flipWaitTime + 3f);
        GameObject cup = Flippable("Cup", typeof(CupScript));
        // The selection changes to the cup before the cup's first frame, so the cup is the chosen
        // object when its script starts.
        GlobalScript.containerSelected = "Cup";
        EngineHost.Frame();
        Swipe(500);
        Assert.Single(cup.GetComponent<Rigidbody>().AddedForces);
        // At 166 degrees the cup is 14 off 180, inside its window, so this flip scores.
        cup.transform.localEulerAngles = new Vector3(0, 0, 166);
        Run(GlobalScript.flipWaitTime + 0.1f);
        Assert.Equal(1, GlobalScript.cupFlip);

        // A cup turned half round about its upright axis still stands.
        Run(3f);
        FlipAndLand(cup, new Vector3(0, 180, 0));
        Assert.Equal(1, GlobalScript.cupFlip);
    }

    [Fact]
    public void CancelEndsTheFlipUnscored()
    {
        GlobalScript.containerSelected = "Wine";
        GameObject item = Flippable("Wine", typeof(WineScript));
        GameObject cancel = Make("Cancel", typeof(Collider));
        cancel.AddComponent<FlipCancelScript>();
        EngineHost.Frame();
        // A tap before any swipe leaves flipCanceled false.
        EngineHost.Tap(cancel);
        Assert.False(GlobalScript.flipCanceled);
        Swipe(1000);
        item.transform.localEulerAngles = new Vector3(0, 0, 180);
        // A tap mid-flight raises the flag at once. The next frame clears it and sets the status
        // back to FlipIt. The good pose goes unscored and the streak is off.
        EngineHost.Tap(cancel);
        Assert.True(GlobalScript.flipCanceled);
        EngineHost.Frame();
        Assert.False(GlobalScript.flipCanceled);
        Assert.Equal("FlipIt", GlobalScript.statusPlanesSide);
        Assert.Equal(0, GlobalScript.wineFlip);
        Assert.False(GlobalScript.prevFlipped);
    }
}
