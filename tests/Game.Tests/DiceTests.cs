/*
 * Plays the dice board and checks the reward panel's payout text and GlobalScript.flipCoins. A
 * swipe throws the die, then face and zone triggers settle which face landed in which bonus zone.
 * The constructor loads the board scene and builds the objects the die and blur scripts use. Roll
 * times and makes a throw, and Shown reads the reward text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DiceTests : GameTest
{
    readonly GameObject board, reward, rewardAmount;
    readonly die dieScript;
    readonly Image blur;

    /// <summary>The dice board: the die, its faces, a bonus zone and the reward panels.</summary>
    public DiceTests()
    {
        // The board scene is loaded and given one frame to become active before its objects are
        // made.
        SceneManager.LoadScene(5);
        EngineHost.Frame();
        board = Make("Board", typeof(Collider));
        Make("Main Camera", typeof(AudioSource)).transform.position = new Vector3(0, 2, -3);
        reward = Make("Reward");
        Make("RewardRed");
        Make("RewardGrey");
        rewardAmount = Make("RewardAmount");
        Make("RewardText", typeof(Text)).transform.SetParent(rewardAmount.transform);
        Make("GetCoins");
        Make("BackToMenu");
        GameObject dieObject = Make("Die", typeof(Rigidbody), typeof(MeshRenderer), typeof(Collider));
        dieObject.transform.position = new Vector3(0, 1, 0);
        dieScript = dieObject.AddComponent<die>();
        blur = Make("Blur").AddComponent<Image>();
        blur.color = new Color(1, 1, 1, 0);
        blur.gameObject.AddComponent<BlurScript>();
    }

    /// <summary>Rolls at a time when the die glows red or not, and lands it with a face up in a zone.</summary>
    void Roll(bool red, string face, string zone)
    {
        // The die pulses between its colour and red every 0.4 s (red from 0.43 s, plain from 0.87 s).
        float at = red ? 1.4f : 1f;
        while (Time.time < at) EngineHost.Frame();
        // The touch begins at y 300 and ends at y 1300, an upward swipe of 1000 pixels spread over
        // two frames.
        EngineHost.Touches(new Touch { phase = TouchPhase.Began, position = new Vector2(540, 300) });
        EngineHost.Frame();
        EngineHost.Touches(new Touch { phase = TouchPhase.Ended, position = new Vector2(540, 1300) });
        EngineHost.Frame();
        // The face and zone are made after the throw. The payout text then shows the face name's
        // number squared and the zone's multiplier, as the assertions below show.
        GameObject faceObject = Make(face, typeof(Collider));
        faceObject.AddComponent<face>().dieObject = dieScript.gameObject;
        GameObject zoneObject = Make(zone, typeof(Collider));
        zoneObject.AddComponent<boardBonuses>();
        EngineHost.Frame();
        EngineHost.Trigger(faceObject, board);
        EngineHost.Trigger(zoneObject, dieScript.gameObject);
        // The 1.7 s run gives the reward panel time to fill before the test reads it.
        Run(1.7f);
    }

    string Shown { get { return rewardAmount.GetComponentInChildren<Text>().text; } }

    [Fact]
    public void AWinPaysBonusTimesFaceSquaredAndARedStopTakesIt()
    {
        // Worked payout: 40 coins plus 2.0 x 4 x 4 = 32 gives the 72 checked below.
        GlobalScript.flipCoins = 40;
        Roll(false, "4", "TwoBonus");
        Assert.NotEmpty(dieScript.GetComponent<Rigidbody>().AddedForces);
        Assert.Equal("Win!\n2.0 x 4 x 4 = 32 Flip Coins", Shown);
        Assert.Equal(72, GlobalScript.flipCoins);
        Assert.NotNull(GameObject.Find("FlipCoin(Clone)").GetComponent<DropCoinScript>());

        // Four more seconds clear the dropped coin clones and hide the reward panel, so a second
        // roll can start.
        Run(4f);
        Assert.Equal(0, Clones("FlipCoin"));
        Assert.False(reward.activeSelf);
        // The die is stopped at 1.4 s while it glows red, so a loss of 3.0 x 6 x 6 = 108 is
        // charged against the 72 coins. The balance ends at 0 rather than -36.
        Roll(true, "6", "ThreeBonus");
        Assert.StartsWith("Loss!\n3.0 x 6 x 6 = 108", Shown);
        Assert.Equal(0, GlobalScript.flipCoins);
    }

    [Fact]
    public void TheBlurShowsWhileTheDieFliesAndADieOffTheBoardCostsTen()
    {
        GlobalScript.flipCoins = 25;
        EngineHost.Frame();
        EngineHost.Touches(new Touch { phase = TouchPhase.Began, position = new Vector2(540, 300) });
        EngineHost.Frame();
        EngineHost.Touches(new Touch { phase = TouchPhase.Ended, position = new Vector2(540, 1300) });
        EngineHost.Frame();
        // Half a second into the flight the blur is almost fully opaque.
        Run(0.5f);
        Assert.True(blur.color.a > 0.9f);
        // The die is set down low with no face or zone trigger, which counts as a die off the
        // board: 25 - 10 leaves 15.
        dieScript.transform.position = new Vector3(0, 0.2f, 0);
        Run(0.2f);
        Assert.Equal("Sloppy Dice!\n-10 Flip Coins", Shown);
        Assert.Equal(15, GlobalScript.flipCoins);
    }
}
