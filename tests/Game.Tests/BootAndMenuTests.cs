/*
 * Drives the boot, menu, exit and panel scripts and checks which scene becomes active, whether the
 * quit flag is set and the state of objects. Each test builds its objects with Make and adds the
 * script under test. It then advances the engine with EngineHost.Frame or Run before checking what
 * the script should have done by that point.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class BootAndMenuTests : GameTest
{
    [Fact]
    public void BootLoadsTheSavedSceneOnceThenTheMenu()
    {
        // A saved scene index of 4 makes boot load that scene. The assertions below expect the key
        // to be reset to -1 afterwards, so a second boot falls through to scene 2.
        PlayerPrefs.SetInt("whichScene", 4);
        Make("Boot").AddComponent<firstLoadingScript>();
        EngineHost.Frame();
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(-1, PlayerPrefs.GetInt("whichScene"));
        Assert.Equal(30, Application.targetFrameRate);

        // The key is now -1, so the same boot script loads scene 2 instead of a saved scene.
        Make("Boot").AddComponent<firstLoadingScript>();
        EngineHost.Frame();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MenuScriptLoadsScenesByNameAndQuits()
    {
        MenuScript menu = Make("Menu").AddComponent<MenuScript>();
        menu.PlayGame();
        EngineHost.Frame();
        // PlayGame loads by name, so the test checks both the name and the build index it maps to,
        // 3.
        Assert.Equal("cupwars", SceneManager.GetActiveScene().name);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        Make("Menu").AddComponent<MenuScript>().BackToMenu();
        EngineHost.Frame();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // QuitCalled is checked as false first, so the true below can only come from QuitGame,
        // which sets it without needing a frame.
        Assert.False(EngineHost.QuitCalled);
        Make("Menu").AddComponent<MenuScript>().QuitGame();
        Assert.True(EngineHost.QuitCalled);
    }

    [Fact]
    public void ExitMessageDropsAfterThreeSecondsThenQuits()
    {
        GameObject message = Make("ExitMessage", typeof(Rigidbody));
        message.GetComponent<Rigidbody>().isKinematic = true;
        message.AddComponent<ExitMessageScript>();
        // Run advances in frames of 1/30 s. After 2.9 s the body is still kinematic and by 3.1 s
        // it has been released, which places the drop at about three seconds.
        Run(2.9f);
        Assert.True(message.GetComponent<Rigidbody>().isKinematic);
        Run(0.2f);
        Assert.False(message.GetComponent<Rigidbody>().isKinematic);
        Assert.False(EngineHost.QuitCalled);
        // By 4.2 s in total the script has quit and destroyed its object, which Unity's overloaded
        // == null comparison reports.
        Run(1.1f);
        Assert.True(EngineHost.QuitCalled);
        Assert.True(message == null);
    }

    [Fact]
    public void LeavingQuitsAfterFiveSeconds()
    {
        Make("Leaving").AddComponent<Leaving>();
        // Checking at 4.9 s and then 5.1 s brackets the five-second quit.
        Run(4.9f);
        Assert.False(EngineHost.QuitCalled);
        Run(0.2f);
        Assert.True(EngineHost.QuitCalled);
    }

    [Fact]
    public void MenuEnableShowsAndMenuCancelHides()
    {
        GameObject panel = Make("Panel");
        panel.SetActive(false);
        GameObject buttons = Make("Buttons");
        buttons.AddComponent<MenuEnable>().thingToActivate = panel;
        buttons.AddComponent<MenuCancel>().thingToDeactivate = panel;
        buttons.GetComponent<MenuEnable>().enableTapped();
        Assert.True(panel.activeSelf);
        buttons.GetComponent<MenuCancel>().cancelTapped();
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void EventSystemCheckerAddsAnEventSystemOnlyWhereNoneIs()
    {
        Make("Checker").AddComponent<EventSystemChecker>();
        EngineHost.Frame();
        GameObject made = GameObject.Find("EventSystem");
        Assert.NotNull(made.GetComponent<EventSystem>());
        Assert.True(made.GetComponent<StandaloneInputModule>().forceModuleActive);

        Make("Checker").AddComponent<EventSystemChecker>();
        // The first checker's EventSystem is renamed, so any new object named EventSystem could
        // only come from the second checker. That checker must find the existing component and add
        // none.
        made.name = "Existing";
        EngineHost.Frame();
        Assert.Null(GameObject.Find("EventSystem"));
    }
}
