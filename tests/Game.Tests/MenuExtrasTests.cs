/*
 * Checks the menu's extra scripts: mute and music controls, rotating hints, the tutorial arrow,
 * the connection notice, cloud coin loading, the forced reset and the entry animations. Each test
 * adds a script to a child of the canvas or to a named object and sets GlobalScript or PlayerPrefs
 * state. It then runs frames until the behaviour should show. Label reads the text of a control's
 * child Text.
 */
using System.Text;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuExtrasTests : MenuSceneTest
{
    static string Label(Component c) { return c.GetComponentInChildren<Text>().text; }

    [Fact]
    public void MuteTogglesAllAudioAndTheMusicPlayerPlaysSkipsAndPauses()
    {
        MuteScript mute = Child(canvas, "Mute", typeof(Text)).AddComponent<MuteScript>();
        GameObject speaker = Make("mp3Player", typeof(AudioSource));
        mp3PlayerScript player = Child(canvas, "Player", typeof(Text)).AddComponent<mp3PlayerScript>();
        player.mp3Player = speaker;
        pauseMusicScript pause = Child(canvas, "Pause", typeof(Text)).AddComponent<pauseMusicScript>();
        pause.mp3Player = speaker;
        // Track 16 is set before the first frame so the player starts on it.
        GlobalScript.mp3PlayerTrackNo = 16;
        EngineHost.Frame();
        Assert.Equal("Sound On", Label(mute));
        // Muting pauses AudioListener, relabels the control and saves "yes" under muted.
        mute.muteTapped();
        Assert.True(AudioListener.pause);
        Assert.Equal("Sound Off", Label(mute));
        Assert.Equal("yes", PlayerPrefs.GetString("muted"));
        // The game starts again and reads the saved choice.
        AudioListener.pause = false;
        MuteScript restarted = Child(canvas, "Mute", typeof(Text)).AddComponent<MuteScript>();
        EngineHost.Frame();
        Assert.True(AudioListener.pause);
        Assert.Equal("Sound Off", Label(restarted));
        mute.muteTapped();
        Assert.False(AudioListener.pause);

        AudioSource music = speaker.GetComponent<AudioSource>();
        Assert.Equal("Living Under\nPromo", Label(player));
        Assert.True(music.isPlaying);
        music.Stop();
        // Next after track 16 wraps to track 1 and loads that track's clip.
        player.mp3Next();
        Assert.Equal(1, GlobalScript.mp3PlayerTrackNo);
        Assert.Equal("Living Under\nEnemy", Label(player));
        Assert.Equal("Sounds/Living Under - Enemy - mid60 for app", music.clip.name);

        // Pausing stops the music, relabels the control to Play and saves "1" under musicPaused.
        // Next while paused leaves the track at 1, and a second pause resumes playing.
        pause.mp3Pause();
        Assert.False(music.isPlaying);
        Assert.Equal("Play", Label(pause));
        Assert.Equal("1", PlayerPrefs.GetString("musicPaused"));
        player.mp3Next();
        Assert.Equal(1, GlobalScript.mp3PlayerTrackNo);
        pause.mp3Pause();
        Assert.True(music.isPlaying);
        Assert.Equal("Pause", Label(pause));
    }

    [Fact]
    public void HintsChangeEveryTenSecondsAndSkipTheLastOne()
    {
        // Reseeding with 3 after the draw makes the generator give the script the same sequence
        // the test drew from.
        Random.InitState(3);
        int next = Random.Range(1, 260);
        Random.InitState(3);
        PlayerPrefs.SetInt("hintNum", next);
        Text hint = Child(canvas, "Hint", typeof(Text)).GetComponent<Text>();
        hint.gameObject.AddComponent<HintTextScript>();
        EngineHost.Frame();
        // The first frame moves to the hint after the saved one and wraps after 259, so a saved
        // 259 would give 1.
        Assert.Equal(next % 259 + 1, HintTextScript.hintNum);
        string first = hint.text;
        // At 9.5 s the text is unchanged. By 10.5 s the hint has moved on and its number is saved
        // under hintNum.
        Run(9.5f);
        Assert.Equal(first, hint.text);
        Run(1f);
        Assert.Equal(HintTextScript.hintNum, PlayerPrefs.GetInt("hintNum"));

        GlobalScript.roomSelected = "PoolRoom";
        // With PoolRoom selected, newHint picks a number from 145 to 152.
        HintTextScript.newHint();
        Assert.InRange(HintTextScript.hintNum, 145, 152);
    }

    [Fact]
    public void TutorialArrowShowsANewPlayerUntilTheyHaveFlipped()
    {
        Tutorial arrow = Make("Arrow").AddComponent<Tutorial>();
        arrow.start = Make("ArrowStart");
        arrow.end = Make("ArrowEnd");
        arrow.end.transform.position = new Vector3(0, -2, 0);
        // After 3.5 s the arrow still exists and has moved most of the way down toward its end
        // point at y -2.
        Run(3.5f);
        Assert.True(arrow != null);
        Assert.True(arrow.transform.position.y < -1.5f);
        // Once a cup flip is counted, the next frame hides the arrow and the frame after destroys
        // it.
        GlobalScript.cupFlip = 1;
        EngineHost.Frame();
        Assert.False(arrow.gameObject.activeSelf);
        EngineHost.Frame();
        Assert.True(arrow == null);
    }

    [Fact]
    public void ConnectionNoticeHidesFourSecondsAfterTheConnectionReturns()
    {
        GameObject notice = Make("ConnectionStatus");
        notice.AddComponent<ConnectionStatus>();
        GlobalScript.showConnectionStatus = true;
        // The notice stays visible while the flag is set. After the flag clears, it hides between
        // 3.9 and 4.1 s.
        Run(5f);
        Assert.True(notice.activeSelf);
        GlobalScript.showConnectionStatus = false;
        Run(3.9f);
        Assert.True(notice.activeSelf);
        Run(0.2f);
        Assert.False(notice.activeSelf);
    }

    [Fact]
    public void ReconnectLoadsTheCoinsSavedAsTheyChangeOrShowsTheConnectionIssue()
    {
        Child(canvas, "FlipCoins", typeof(Text));
        GameObject button = Make("Reconnect", typeof(Collider));
        button.AddComponent<Reconnect>();
        // The cloud save holds 250 as UTF-8 text, which becomes the coin count once loaded.
        PlayGamesPlatform.Cloud["flipCoins"] = Encoding.UTF8.GetBytes("250");
        EngineHost.Frame();
        EngineHost.Tap(button);
        // Loading is flagged at once. Within 0.2 s the coins and the FlipCoins label read 250 and
        // the flag is cleared.
        Assert.True(GlobalScript.loadingCoins);
        Run(0.2f);
        Assert.Equal(250, GlobalScript.flipCoins);
        Assert.Equal("250", GameObject.Find("FlipCoins").GetComponent<Text>().text);
        Assert.False(GlobalScript.loadingCoins);

        // Coins earned are saved, and the next launch's Reconnect brings them back.
        GlobalScript.dieRolled(30);
        Run(0.2f);
        GlobalScript.flipCoins = 0;
        EngineHost.Tap(button);
        Run(0.2f);
        Assert.Equal(280, GlobalScript.flipCoins);

        // A failed sign-in clears the loading flag and spawns the connection issue prefab with a
        // fail sound. The prefab is destroyed by about 3.4 s.
        PlayGamesPlatform.FailNextSignIn();
        EngineHost.Tap(button);
        Run(0.2f);
        Assert.False(GlobalScript.loadingCoins);
        GameObject issue = GameObject.Find("ConnectionIssue(Clone)");
        Assert.StartsWith("Sounds/fail", issue.GetComponent<AudioSource>().clip.name);
        Run(3.2f);
        Assert.True(issue == null);
    }

    [Fact]
    public void ForcedResetReloadsTheSceneOnItsButton()
    {
        GameObject reset = Make("Reset");
        reset.AddComponent<ForcedReset>();
        // ForcedReset brings a GUITexture with it as soon as it is added.
        Assert.NotNull(reset.GetComponent<GUITexture>());
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.True(reset != null);
        // The reset object survives two frames and goes only after the ResetObject button is
        // pressed, when the menu scene loads.
        EngineHost.PressButton("ResetObject");
        EngineHost.Frame();
        Assert.True(reset == null);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuItemsFlyInAndJump()
    {
        GameObject item = Make("Item");
        item.transform.position = new Vector3(5, 1.5f, 2);
        item.AddComponent<MenuEnter>();
        GameObject coins = Make("GetCoins"), tap = Make("tapGetCoins");
        coins.transform.position = new Vector3(3, 3, 3);
        tap.transform.position = new Vector3(4, 1.5f, 2);
        tap.AddComponent<MenuEnter>();
        GameObject wrapper = Make("CanvasWrapper");
        GameObject jumper = Make("Jumper", typeof(Rigidbody));
        jumper.transform.localPosition = new Vector3(-20, 80, 0);
        jumper.AddComponent<menu3dObject>().CanvasWrapper = wrapper;
        // The first frame moves the item away from its place, and after about four seconds it is
        // back within 0.001.
        EngineHost.Frame();
        Assert.False(item.transform.position == new Vector3(5, 1.5f, 2));
        Run(1f);
        // Within a second the 3D object has jumped and shifted the canvas wrapper. The wrapper is
        // back at zero by four seconds, and tapGetCoins has flown into GetCoins and ended
        // inactive.
        Assert.NotEmpty(jumper.GetComponent<Rigidbody>().AddedForces);
        Assert.False(wrapper.transform.localPosition == Vector3.zero);
        Run(3f);
        Assert.True(Vector3.Distance(item.transform.position, new Vector3(5, 1.5f, 2)) <= 0.001f);
        Assert.True(wrapper.transform.localPosition == Vector3.zero);
        Assert.False(tap.activeSelf);

        // Dropped to y 10, the object is put back at (-20, 80, 0) on the next frame.
        jumper.transform.localPosition = new Vector3(-20, 10, 0);
        EngineHost.Frame();
        Assert.True(jumper.transform.localPosition == new Vector3(-20, 80, 0));

        // With no GetCoins to fly into, the coin item stays where it arrived.
        Object.Destroy(coins);
        GlobalScript.roomSelected = "PoolRoom";
        tap = Make("tapGetCoins");
        tap.AddComponent<MenuEnter>();
        Run(4f);
        Assert.True(tap.activeSelf);
    }
}
