/*
 * Tests for the AR and on-screen helper scripts: the scanner sweep, plane counting in the AR
 * controller, webcam choice, the story banner, the self-hiding note, the dropped coin, the burst
 * effect and the alpha click mask. Each test makes the objects a script expects, wires its fields
 * and steps frames with EngineHost.Frame or Run. It then checks positions, active flags, static
 * counters or which sources are playing. The Playing helper gathers the scene's playing
 * AudioSources for the coin test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void ScannerMovesBetweenItsMarkersAndShowsTapToDropWhenDisabled()
    {
        GameObject down = Make("ScanDown"), up = Make("ScanUp"), tap = Make("TapToDrop");
        // The scanner moves between ScanDown at y 0 and ScanUp at y 100. Over 300 frames it must
        // peak near y 70 and then head back down.
        up.transform.position = new Vector3(0, 100, 0);
        Scanning scanner = Make("Scanner").AddComponent<Scanning>();
        scanner.scanDownPosObj = down;
        scanner.scanUpPosObj = up;
        scanner.tapToDrop = tap;
        EngineHost.Frame();
        Assert.False(tap.activeSelf);
        float highest = 0f;
        for (int i = 0; i < 300; i++)
        {
            EngineHost.Frame();
            highest = Mathf.Max(highest, scanner.transform.position.y);
        }
        Assert.InRange(highest, 69f, 71f);
        Assert.True(scanner.transform.position.y < highest);

        // The flag is checked right after enabled changes, without stepping a frame, so toggling
        // the component alone must show and hide tapToDrop.
        scanner.enabled = false;
        Assert.True(tap.activeSelf);
        scanner.enabled = true;
        Assert.False(tap.activeSelf);
    }

    [Fact]
    public void PlanesAreCountedAndTheControllerSwapsItsPanels()
    {
        cupwarsARKitController controller = Make("Controller").AddComponent<cupwarsARKitController>();
        controller.redrop = Make("Redrop");
        controller.redrop.SetActive(false);
        controller.SnackBar = Make("SnackBar");
        controller.tapToDrop = Make("TapToDrop");
        controller.tapToDrop.SetActive(false);
        GameObject plane = Make("Plane");
        plane.AddComponent<ARKitPlane>();
        // numPlanes is static and counts ARKitPlane objects. The panels swap one frame after the
        // count changes: redrop and tapToDrop show while a plane exists, and the snack bar shows
        // when none do.
        EngineHost.Frame();
        Assert.Equal(1, cupwarsARKitController.numPlanes);
        EngineHost.Frame();
        Assert.True(controller.redrop.activeSelf && controller.tapToDrop.activeSelf);
        Assert.False(controller.SnackBar.activeSelf);

        Object.Destroy(plane);
        EngineHost.Frame();
        Assert.Equal(0, cupwarsARKitController.numPlanes);
        EngineHost.Frame();
        Assert.False(controller.redrop.activeSelf || controller.tapToDrop.activeSelf);
        Assert.True(controller.SnackBar.activeSelf);
    }

    [Fact]
    public void WebcamPrefersTheBackCamera()
    {
        // One front-facing and one back-facing device are registered, and the script must pick and
        // start the back one.
        WebCamTexture.cameras.Add(new WebCamDevice("Front", true));
        WebCamTexture.cameras.Add(new WebCamDevice("Back", false));
        GameObject screen = Make("Screen", typeof(MeshRenderer));
        screen.AddComponent<DisplayWebcam>();
        EngineHost.Frame();
        WebCamTexture feed = (WebCamTexture)screen.GetComponent<Renderer>().material.mainTexture;
        Assert.Equal("Back", feed.deviceName);
        Assert.True(feed.isPlaying);
    }

    static GameObject Banner(string text)
    {
        GameObject banner = Make("Banner");
        Make("BannerText", typeof(Text)).transform.SetParent(banner.transform);
        GameObject hidden = Make("Hide"), shown = Make("Show");
        // The hide marker sits at y 300 and the show marker at the origin. The banner starts near
        // the hide marker, slides to the show marker within 2.5 seconds and deactivates about 5
        // seconds later.
        hidden.transform.localPosition = new Vector3(0, 300, 0);
        // The text is static and set before the component is added, so the banner's first frame
        // shows it.
        storyMessage.mess = text;
        storyMessage message = banner.AddComponent<storyMessage>();
        message.messHideObj = hidden;
        message.messShowObj = shown;
        return banner;
    }

    [Fact]
    public void StoryMessageSlidesInThenOut()
    {
        GameObject banner = Banner("Chapter 1");
        EngineHost.Frame();
        Assert.Equal("Chapter 1", banner.GetComponentInChildren<Text>().text);
        Assert.InRange(banner.transform.localPosition.y, 250f, 300f);
        Run(2.5f);
        Assert.True(banner.transform.localPosition.y < 1f);
        Run(5f);
        Assert.False(banner.activeSelf);

        // Re-activating the banner replays the slide with the new static text.
        storyMessage.mess = "Chapter 2";
        banner.SetActive(true);
        Run(2.5f);
        Assert.Equal("Chapter 2", banner.GetComponentInChildren<Text>().text);
        Assert.True(banner.activeSelf && banner.transform.localPosition.y < 1f);
    }

    [Fact]
    public void WaitThenHideClearsItsTextAndHidesAfterTwoSeconds()
    {
        GameObject note = Make("Note");
        GameObject label = Make("Label", typeof(Text));
        label.GetComponent<Text>().text = "Too weak!";
        label.transform.SetParent(note.transform);
        note.AddComponent<waitThenHide>();
        EngineHost.Frame();
        // The note clears its text on the first frame, stays active at 1.9 seconds, and by 2.1
        // seconds is hidden with its text cleared again.
        Assert.Equal("", label.GetComponent<Text>().text);
        label.GetComponent<Text>().text = "Flip it!";
        Run(1.9f);
        Assert.True(note.activeSelf);
        Run(0.2f);
        Assert.False(note.activeSelf);
        Assert.Equal("", label.GetComponent<Text>().text);
    }

    /// <summary>The sources that play in the scene now.</summary>
    internal static IEnumerable<AudioSource> Playing()
    {
        return EngineHost.SceneObjects().Select(o => o.GetComponent<AudioSource>()).Where(source => source != null && source.isPlaying);
    }

    [Fact]
    public void DroppedCoinGoesAndItsBankSoundPlaysOn()
    {
        GameObject coin = Make("Coin", typeof(AudioSource));
        coin.AddComponent<DropCoinScript>();
        Run(0.9f);
        // Nothing plays before about 1 second. By 1.1 seconds the coin is gone and one source is
        // playing a bank clip, so that sound outlives the coin.
        Assert.Empty(Playing());
        Run(0.2f);
        Assert.True(coin == null);
        Assert.StartsWith("Sounds/bank", Assert.Single(Playing()).clip.name);
    }

    [Fact]
    public void ExplodeMeBurstsAfterItsLifetime()
    {
        GameObject item = Make("Item");
        item.AddComponent<explodeMe>().lifetime = 1f;
        // With a lifetime of 1, the burst is absent at 1.0 second and present by 1.1 at a fixed
        // position. The item is destroyed, and the burst itself is gone one second later.
        Run(1f);
        Assert.Null(GameObject.Find("knockoffExplode"));
        Run(0.1f);
        GameObject burst = GameObject.Find("knockoffExplode");
        Assert.Equal(new Vector3(0, 1.305f, -0.637f), burst.transform.position);
        Assert.True(item == null);
        Run(1f);
        Assert.True(burst == null);
    }

    [Fact]
    public void AlphaMaskPassesTapsOnlyOnOpaquePixels()
    {
        // The left pixel is opaque and the right one clear. On a 200 by 100 button centred at x
        // 500, x 450 lands on the left half and passes, while x 550 lands on the clear half and is
        // rejected.
        Texture2D texture = new Texture2D(2, 1);
        texture.SetPixel(0, 0, Color.white);
        texture.SetPixel(1, 0, Color.clear);
        GameObject button = Make("Button", typeof(Image));
        button.GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, 2, 1), new Vector2(0.5f, 0.5f));
        button.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 100);
        button.transform.position = new Vector3(500, 500, 0);
        AlphaButtonClickMask mask = button.AddComponent<AlphaButtonClickMask>();
        EngineHost.Frame();
        Assert.True(mask.IsRaycastLocationValid(new Vector2(450, 500), null));
        Assert.False(mask.IsRaycastLocationValid(new Vector2(550, 500), null));
    }
}
