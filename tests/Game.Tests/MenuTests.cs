/*
 * Tests for the menu scene: table tiles and their message pane, the Flip It launch, tappable menu
 * tiles, the back and exit tiles, and panel swiping. MenuSceneTest's constructor loads scene 2,
 * steps one frame and then builds the camera, the canvas and a hidden message pane under the names
 * the menu scripts use. Each test therefore starts from the same objects. Tests add the component
 * under test, step time with EngineHost.Frame or Run, and send input with Tap or Touches. They
 * then assert on static game state, PlayerPrefs and the active scene's build index.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene as the engine would load it.</summary>
public abstract class MenuSceneTest : GameTest
{
    /// <summary>
    /// Tests keep these so they can parent tiles to the canvas and check where the camera settles
    /// after swipes.
    /// </summary>
    protected readonly GameObject camera, canvas;

    /// <summary>The menu scene: camera, canvas and the message pane with its buttons.</summary>
    protected MenuSceneTest()
    {
        // Scene 2 is loaded and a frame stepped before anything is made, so 2 is the active build
        // index at the start of every test; later tests compare against it to tell whether a tile
        // loaded another scene.
        SceneManager.LoadScene(2);
        EngineHost.Frame();
        camera = Make("Main Camera", typeof(Camera), typeof(AudioSource));
        // This is the main panel's camera spot, and the swipe test expects the camera back here
        // after the BackToMain arrow.
        camera.transform.position = new Vector3(0, 1, -6.5f);
        canvas = Make("Canvas");
        GameObject pane = Child(canvas, "messagePane");
        Child(pane, "messagePaneMessage").AddComponent<Text>();
        // The button names must match exactly, because the tests read these objects back through
        // MenuSimple.buttonUnlock and MenuSimple.buttonGetCoins.
        foreach (string button in new[] { "buttonUnlock", "buttonGetCoins", "buttonOk", "buttonCancel" }) Child(pane, button);
        // The table test calls unlockTapped on this component, so MenuSimple has to sit on
        // buttonUnlock.
        pane.GetComponent<Transform>().Find("buttonUnlock").gameObject.AddComponent<MenuSimple>();
        // The pane starts hidden, and the table test expects it hidden again once an unlock
        // completes.
        pane.SetActive(false);
    }

    /// <summary>
    /// Builds the object with Make, passing the component types through, then reparents it so name
    /// lookups under the parent can find it; the child is returned so calls can chain.
    /// </summary>
    protected static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        GameObject child = Make(name, components);
        child.transform.SetParent(parent.transform);
        return child;
    }
}

public class MenuTests : MenuSceneTest
{
    /// <summary>
    /// Reads the Text that the constructor added to messagePaneMessage, through MenuSimple's static
    /// reference to it.
    /// </summary>
    static string PaneText { get { return MenuSimple.messagePaneMessage.GetComponent<Text>().text; } }

    /// <summary>
    /// Builds a TableSelect tile named after tableNames[position], with its lock image, unlock
    /// button and canvas wired in; for example, Tile(1) is the tile that the table test expects to
    /// select "helicopter".
    /// </summary>
    TableSelect Tile(int position)
    {
        TableSelect tile = Child(canvas, MenuSimple.tableNames[position]).AddComponent<TableSelect>();
        tile.arrayPos = position;
        tile.UnlockImage = Child(tile.gameObject, "UnlockImage");
        tile.UnlockButton = Child(tile.gameObject, "UnlockButton");
        tile.MainCanvas = canvas;
        return tile;
    }

    [Fact]
    public void ChoosingATableSelectsItOrAsksForItsPriceAndUnlockingChoosesIt()
    {
        Child(canvas, "tblImage", typeof(Image));
        GameObject selTable = Child(canvas, "selTable"), plane = Child(canvas, "cameraPlaneStatic"), background = Child(canvas, "backgroundStatic", typeof(Image));
        background.SetActive(false);
        TableSelect gears = Tile(0), helicopter = Tile(1);
        EngineHost.Frame();
        Assert.False(gears.UnlockImage.activeSelf);
        Assert.True(helicopter.UnlockImage.activeSelf);

        gears.tableTapped();
        Assert.Equal("gears", GlobalScript.roomSelected);
        Assert.Equal("gears", PlayerPrefs.GetString("roomSelected"));
        Assert.Equal(0, PlayerPrefs.GetInt("roomSelectedPos"));
        // Two seconds cover the switch to the room view, after which only the background shows,
        // with the chosen room's sprite.
        Run(2f);
        Assert.True(background.activeSelf && !plane.activeSelf && !selTable.activeSelf);
        Assert.Equal("roomgears", background.GetComponent<Image>().sprite.name);

        GlobalScript.flipCoins = 100;
        helicopter.tableTapped();
        Assert.Equal("150 flip coin needed \nto Unlock Helicopter\n\nTap Get Coins to Get More", PaneText);
        Assert.True(MenuSimple.buttonGetCoins.activeSelf && !MenuSimple.buttonUnlock.activeSelf);

        GlobalScript.flipCoins = 300;
        helicopter.tableTapped();
        Assert.Equal("Unlock Helicopter?", PaneText);
        Assert.Equal(1f, GlobalScript.tableBonus);
        MenuSimple.buttonUnlock.GetComponent<MenuSimple>().unlockTapped();
        Assert.Equal(1.5f, GlobalScript.tableBonus);
        Assert.Equal(50, GlobalScript.flipCoins);
        Assert.False(MenuSimple.tableLocks[1]);
        Assert.False(helicopter.UnlockImage.activeSelf);
        Assert.False(MenuSimple.messagePane.activeSelf);
        Assert.Equal(1, MenuSimple.tableSelected);
        Assert.Equal("tablehelicopter", MenuSimple.tblImage.GetComponent<Image>().sprite.name);
        Assert.Equal("helicopter", GlobalScript.roomSelected);
        Assert.Equal("helicopter", PlayerPrefs.GetString("roomSelected"));
        Assert.Equal(1, PlayerPrefs.GetInt("roomSelectedPos"));
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(5, 10)]
    public void FlipItBringsTheTilesTogetherAndLoadsTheTable(int table, int scene)
    {
        // Each row pairs a table index with the scene it must load: 0 loads 3 and 5 loads 10.
        GameObject obj = Child(canvas, "objImage"), tbl = Child(canvas, "tblImage"), flipIt = Child(canvas, "FlipIt");
        // The two images start 4 apart, so one frame after FlipIt the test can see obj moving
        // toward tbl.
        obj.transform.position = new Vector3(-2, 0, 0);
        tbl.transform.position = new Vector3(2, 0, 0);
        MenuSimple.tableSelected = table;
        // The Mug tag on this body is what the test expects to be saved as containerSelected, with
        // objectSelected set to 1.
        GameObject preview = Make("Preview", typeof(Rigidbody));
        preview.tag = "Mug";
        preview.AddComponent<InstantiateObject>();
        GlobalScript.roomSelected = MenuSimple.tableNames[table];
        MenuButtons buttons = Make("Buttons").AddComponent<MenuButtons>();
        buttons.thisCanvas = canvas;
        buttons.FlipIt();
        EngineHost.Frame();
        Assert.True(obj.transform.position.x > -2f);
        // Frames run until the scene changes, with 10 seconds of game time as a cap so a load that
        // never happens ends the loop. While the scene is still 2 and loading is set, exactly one
        // PleaseWait clone must exist.
        while (SceneManager.GetActiveScene().buildIndex == 2 && Time.time < 10f)
        {
            EngineHost.Frame();
            if (SceneManager.GetActiveScene().buildIndex == 2 && GlobalScript.loading) Assert.Equal(1, Clones("PleaseWait"));
        }
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        Assert.False(GlobalScript.loading);
        Assert.Equal("Mug", PlayerPrefs.GetString("containerSelected"));
        Assert.Equal(1, GameSparksManager.objectSelected);
        Assert.Equal(MenuSimple.tableNames[table], PlayerPrefs.GetString("roomSelected"));
    }

    /// <summary>A tappable menu tile with its body and sound.</summary>
    GameObject Tile3D(string name)
    {
        // The tile starts kinematic, and the back test checks that the script turns this off
        // before it pushes the tile.
        GameObject tile = Make(name, typeof(Rigidbody), typeof(AudioSource), typeof(Collider));
        tile.GetComponent<Rigidbody>().isKinematic = true;
        return tile;
    }

    [Theory]
    [InlineData("GetCoinsButton", 5)]
    [InlineData("StatsButton", 4)]
    [InlineData("IAPTile", 5)]
    [InlineData("LogoSelraTia", 6)]
    [InlineData("LogoLU", 7)]
    [InlineData("ConnectionIssue", 5)]
    [InlineData("UnlockAvailableDie", 5)]
    [InlineData("UnlockAvailable", 2)]
    public void MenuTilesLoadTheirScenes(string tile, int scene)
    {
        MenuButtons buttons = Make("Buttons").AddComponent<MenuButtons>();
        buttons.thisCanvas = canvas;
        UnlockAvailable unlock = Make("unlockavail").AddComponent<UnlockAvailable>();
        unlock.thisCanvas = canvas;
        GameSparksManager.unlockAvailableType = tile == "UnlockAvailableDie" ? "die" : "table";
        EngineHost.Frame();
        // Some tiles are reached by calling a MenuButtons method or a spawn helper, and others by
        // creating a 3D tile that is tapped after the next frame.
        switch (tile)
        {
            case "GetCoinsButton": buttons.GetCoins(); break;
            case "StatsButton": buttons.Stats(); break;
            case "IAPTile": Tile3D(tile).AddComponent<IAPScript>(); break;
            case "LogoSelraTia": case "LogoLU": Tile3D(tile).AddComponent<LInksScript>(); break;
            case "ConnectionIssue": GlobalScript.SpawnConnectionIssue(); break;
            default: unlock.unlockAvailTapped(); break;
        }
        EngineHost.Frame();
        // Looks for the tile by name or for the spawned ConnectionIssue clone. If neither exists,
        // no tap is sent and the scene change must come from the call in the switch alone.
        GameObject tapped = GameObject.Find(tile) ?? GameObject.Find("ConnectionIssue(Clone)");
        if (tapped != null) EngineHost.Tap(tapped);
        // Waits out the zoom, plus 0.2 seconds of margin, before the new scene is checked.
        Run(GlobalScript.menuZoomTime + 0.2f);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        // The tapped flag must be set for the two UnlockAvailable rows and clear for every other
        // row.
        Assert.Equal(tile.StartsWith("UnlockAvailable"), GameSparksManager.unlockAvailableTapped);
        if (tile == "IAPTile") Assert.Equal("getCoins", PlayerPrefs.GetString("containerSelected"));
    }

    [Fact]
    public void BackLaunchesItsTileThenLoadsTheMenu()
    {
        SceneManager.LoadScene(4);
        EngineHost.Frame();
        Make("Main Camera", typeof(AudioSource)).transform.position = new Vector3(0, 1, -6.5f);
        GameObject back = Tile3D("Back");
        back.AddComponent<BackScript>();
        EngineHost.Frame();
        EngineHost.Tap(back);
        Assert.Equal("Flippable", GlobalScript.menuViewing);
        Rigidbody body = back.GetComponent<Rigidbody>();
        while (body.AddedForces.Count == 0) EngineHost.Frame();
        Assert.True(Time.time > GlobalScript.menuZoomTime);
        Assert.False(body.isKinematic);
        Assert.Equal(new Vector3(0, 0, 40) * 30, body.AddedForces.Last());
        EngineHost.Frame();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SwipesAndArrowsMoveTheCameraAndBankBetweenPanels()
    {
        GameObject bank = Make("Bank");
        foreach (string coins in new[] { "GetCoins", "GetCoinsRight", "GetCoinsLeft" }) Make(coins, typeof(Rigidbody));
        GameObject main = Make("BackToMain", typeof(Collider)), left = Make("LeftArrow", typeof(Collider)), right = Make("RightArrow", typeof(Collider));
        main.AddComponent<BackToMainArrowScript>();
        left.AddComponent<MainLeftArrowScript>();
        right.AddComponent<MainRightArrowScript>();
        GlobalScript.menuViewing = "Main";
        EngineHost.Frame();

        EngineHost.Touches(new Touch { phase = TouchPhase.Began, position = new Vector2(300, 900) });
        EngineHost.Frame();
        EngineHost.Touches(new Touch { phase = TouchPhase.Ended, position = new Vector2(700, 900) });
        EngineHost.Frame();
        Assert.Equal("Left", GlobalScript.menuViewing);
        Run(8f);
        Assert.True(Vector3.Distance(camera.transform.position, new Vector3(-15, 1, -6.5f)) < 0.1f);
        Assert.True(bank.transform.position.x < -7f);
        Assert.True(GlobalScript.mainCameraPos == camera.transform.position);

        EngineHost.Tap(right);
        Run(10f);
        Assert.True(Vector3.Distance(camera.transform.position, new Vector3(15, 1, -6.5f)) < 0.1f);
        EngineHost.Tap(main);
        Run(10f);
        Assert.True(Vector3.Distance(camera.transform.position, new Vector3(0, 1, -6.5f)) < 0.1f);
        Assert.True(bank.transform.position.x < 7f);
    }

    [Fact]
    public void ExitTileAndLeavingButtonBothQuitThroughTheExitMessage()
    {
        GameObject exit = Tile3D("Exit");
        exit.AddComponent<MenuExitScript>();
        EngineHost.Frame();
        EngineHost.Tap(exit);
        Run(GlobalScript.menuZoomTime + 0.1f);
        Assert.NotEmpty(exit.GetComponent<Rigidbody>().AddedForces);
        exit.transform.position = new Vector3(0, -11, 0);
        EngineHost.Frame();
        Assert.True(exit == null);
        Assert.NotNull(GameObject.Find("ExitMessage(Clone)").GetComponent<ExitMessageScript>());
        Run(4.2f);
        Assert.True(EngineHost.QuitCalled);

        // The Leaving button must go through the same exit message and leave exactly one
        // ExitMessage clone in the scene.
        Make("Buttons").AddComponent<MenuButtons>().thisCanvas = canvas;
        EngineHost.Frame();
        GameObject.Find("Buttons").GetComponent<MenuButtons>().Leaving();
        Assert.Equal(1, Clones("ExitMessage"));
    }
}
