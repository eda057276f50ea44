/*
 * Tests the story menu tiles and the prologue chapters. Each test builds scene objects by hand,
 * advances the engine through EngineHost, and checks the static state held by GameSparksManager,
 * GlobalScript and storyMessage. Tile builds a StorySelect under the menu canvas. Chapter builds a
 * chapter script and gives it its props. Play runs one chapter under a decimal-comma culture,
 * tapping until the story's progress counter moves, and always restores the culture in its finally
 * block. StoryScene is internal so StairRoomTests can stand up the same story scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests : MenuSceneTest
{
    /// <summary>
    /// Builds a tile under the menu canvas with its own Text child so Label can find it, and wires
    /// the unlock image, unlock button and canvas. The position argument becomes arrayPos; the
    /// unlock test below expects tile 1 to clear sm_locked[1].
    /// </summary>
    StorySelect Tile(string name, int position)
    {
        StorySelect tile = Child(canvas, name).AddComponent<StorySelect>();
        Child(tile.gameObject, name + "Label", typeof(Text));
        tile.arrayPos = position;
        tile.UnlockImage = Child(tile.gameObject, "UnlockImage");
        tile.UnlockButton = Child(tile.gameObject, "UnlockButton");
        tile.MainCanvas = canvas;
        return tile;
    }

    /// <summary>
    /// Reads the first Text among the tile's children, which is the label Tile adds.
    /// </summary>
    static string Label(Component tile) { return tile.GetComponentInChildren<Text>().text; }

    [Fact]
    public void StoryTilesShowTheirStateAndOpenTheStory()
    {
        Child(canvas, "selStory");
        GameSparksManager.sm_chapters[1] = 2;
        StorySelect prologueTile = Tile("Prologue", 0), white = Tile("WhiteCube", 1), green = Tile("GreenCube", 2);
        // One frame runs the tiles' start code while no story is completed yet. The prologue tile
        // then shows its first chapter, and the other two tiles hide themselves.
        EngineHost.Frame();
        Assert.Equal("Chapter\n1", Label(prologueTile));
        Assert.False(white.gameObject.activeSelf);
        Assert.False(green.gameObject.activeSelf);

        // Marks the prologue completed and shows the white tile by hand, as a menu refresh would.
        GameSparksManager.sm_completed[0] = true;
        white.gameObject.SetActive(true);
        Assert.True(white.gameObject.activeSelf);
        GlobalScript.flipCoins = 100;
        white.storyTapped();
        // The asserted messages and balances imply a 500-coin price: with 100 coins the pane
        // reports 500 - 100 = 400 short, and after unlocking with 600, 600 - 500 = 100 remain.
        Assert.Equal("400 flip coin needed \nto Unlock White Cube\n\nTap Get Coins to Get More", MenuSimple.messagePaneMessage.GetComponent<Text>().text);
        GlobalScript.flipCoins = 600;
        white.storyTapped();
        Assert.Equal("Unlock White Cube?", MenuSimple.messagePaneMessage.GetComponent<Text>().text);
        // The unlock button is reached through the static MenuSimple.buttonUnlock, so its handler
        // acts on the tile tapped last.
        MenuSimple.buttonUnlock.GetComponent<MenuSimple>().unlockTapped();
        Assert.False(GameSparksManager.sm_locked[1]);
        Assert.Equal(100, GlobalScript.flipCoins);

        // With a progress of 9 the label reads Completed. Tapping then resets progress to 0, shows
        // one PleaseWait clone, and on the next frame opens scene 12 with "Prologue" saved as the
        // room.
        GameSparksManager.sm_progress[0] = 9;
        prologueTile.setObjectText();
        Assert.Equal("Completed", Label(prologueTile));
        prologueTile.storyTapped();
        Assert.Equal(0, GameSparksManager.sm_progress[0]);
        Assert.Equal(1, Clones("PleaseWait"));
        EngineHost.Frame();
        Assert.Equal(12, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Prologue", PlayerPrefs.GetString("roomSelected"));
    }

    /// <summary>A chapter as its scene holds it: each of its props with an image, sprite, body and a label.</summary>
    static MonoBehaviour Chapter(Type type)
    {
        // Builds the shared scene objects first, so they exist before the chapter component is
        // added.
        Make("Canvas");
        Make("Main Camera", typeof(Camera));
        Make("BackToMenu");
        MonoBehaviour chapter = (MonoBehaviour)Make(type.Name).AddComponent(type);
        // Reflection finds each public instance field of type GameObject and fills it with a prop
        // named after the field. Each prop's child label carries both Text and TextMesh, so Shown
        // sees its text either way.
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(GameObject)))
        {
            GameObject prop = Make(f.Name, typeof(Image), typeof(SpriteRenderer), typeof(Rigidbody));
            Make(f.Name + "Label", typeof(Text)).AddComponent<TextMesh>().transform.SetParent(prop.transform);
            f.SetValue(chapter, prop);
        }
        return chapter;
    }

    static IEnumerable<string> Shown()
    {
        foreach (GameObject go in EngineHost.SceneObjects())
        {
            // A component may hold null text, so Play filters out nulls before collecting.
            if (go.GetComponent<Text>() != null) yield return go.GetComponent<Text>().text;
            if (go.GetComponent<TextMesh>() != null) yield return go.GetComponent<TextMesh>().text;
        }
    }

    /// <summary>
    /// Plays a chapter in the story's scene on a device that writes numbers with a decimal comma:
    /// its first row shows by itself, then taps until it is over; nothing is placed far off.
    /// </summary>
    static void Play(Type type, int progress, string first, string last)
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Clones the invariant culture and swaps in a comma decimal separator and a dot group
        // separator. Any number the chapter formats or parses then behaves as it would on such a
        // device.
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            GameSparksManager.sm_progress[0] = progress;
            SceneManager.LoadScene(12);
            EngineHost.Frame();
            MonoBehaviour chapter = Chapter(type);
            // The first row must appear within one second with no tap, leaving dialogNum at 1.
            Run(1f);
            Assert.Equal(1, type.GetField("dialogNum").GetValue(chapter));
            HashSet<string> lines = new HashSet<string>();
            float farthest = 0f;
            // Allows up to 40 taps with up to 60 frames after each. Both loops stop once
            // sm_progress[0] leaves its starting value, so a chapter that never finishes stops
            // after at most 2400 frames instead of hanging. Every frame records all text shown and
            // the farthest object distance from the origin.
            for (int tap = 0; tap < 40 && GameSparksManager.sm_progress[0] == progress; tap++)
            {
                chapter.SendMessageTap();
                for (int i = 0; i < 60 && GameSparksManager.sm_progress[0] == progress; i++)
                {
                    EngineHost.Frame();
                    lines.UnionWith(Shown().Where(l => l != null));
                    farthest = Math.Max(farthest, EngineHost.SceneObjects().Max(o => o.transform.position.magnitude));
                }
            }
            Assert.Contains(lines, l => l.Contains(first));
            Assert.Contains(lines, l => l.Contains(last));
            Assert.Equal(progress + 1, GameSparksManager.sm_progress[0]);
            Assert.InRange(farthest, 0f, 1000f);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Theory]
    [InlineData(typeof(prologueIntro), 0, "Disclaimer", "A confused Cup", 3)]
    [InlineData(typeof(prologueMeetthefamily), 2, "Parade?", "A reluctant Cup", 3)]
    [InlineData(typeof(prologueParade), 4, "missed\nmost of the parade", "a lazy developer", 3)]
    [InlineData(typeof(prologueTalktoteapot), 6, "Back so soon?", "Teapot and Cup", 12)]
    [InlineData(typeof(prologueLivingunder), 7, "I am the leader", "Sounds good", 12)]
    [InlineData(typeof(prologueFestivalstump), 8, "I heard what happened", "Marker and Cup", 2)]
    public void EachChapterPlaysItsLinesThenOpensTheNextAndPlaysAgainOnAReplay(Type type, int progress, string first, string last, int next)
    {
        // Registers the player "tester" and sets it as the signed-in name, so progress is saved
        // under that user.
        new RegistrationRequest().SetUserName("tester").SetDisplayName("tester").SetPassword("pw").Send(r => { });
        GameSparksManager.userName = "tester";
        Play(type, progress, first, last);
        Run(0.2f);
        Assert.Equal(next, SceneManager.GetActiveScene().buildIndex);
        // Only the chapter that returns to scene 2 completes the prologue. Others name the next
        // chapter: for example, progress 6 gives "Prologue\nChapter 8".
        Assert.Equal(next == 2, GameSparksManager.sm_completed[0]);
        Assert.Equal(next == 2 ? "Prologue\nCompleted" : "Prologue\nChapter " + (progress + 2), storyMessage.mess);
        if (next == 3) Assert.Equal(prologue.chapters[progress + 1], GlobalScript.roomSelected);

        // Clears progress locally and sets isGS. One frame later the counter must read progress +
        // 1 again, so the advance is not held only in memory.
        GameSparksManager.sm_progress[0] = 0;
        GameSparksManager.isGS = true;
        EngineHost.Frame();
        Assert.Equal(progress + 1, GameSparksManager.sm_progress[0]);

        // A replay starts from the same progress and must show the same lines and advance again.
        Play(type, progress, first, last);
    }

    /// <summary>The story's scene as the engine loads it: its script and each scene chapter, shown or hidden.</summary>
    internal static void StoryScene()
    {
        // Creates one object per chapter name, all active except prologueParade, then adds the
        // prologue script. The frame after that runs its start code.
        foreach (string chapter in prologue.chapters) Make(chapter).SetActive(chapter != "prologueParade");
        Make("Story").AddComponent<prologue>();
        EngineHost.Frame();
    }

    [Theory]
    [InlineData(1, 3)]
    [InlineData(4, 12)]
    public void ResumingFromTheTileOpensTheChapterThatTheProgressNames(int progress, int scene)
    {
        Child(canvas, "selStory");
        StorySelect tile = Tile("Prologue", 0);
        GameSparksManager.sm_progress[0] = progress;
        EngineHost.Frame();
        tile.storyTapped();
        EngineHost.Frame();
        // The tap loads the story scene, and StoryScene then fills it. Progress 1 leads to scene 3
        // with the Cup on the red stairs; progress 4 stays in scene 12 with prologueParade as the
        // only active chapter object.
        StoryScene();
        Run(0.2f);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Prologue\nChapter " + (progress + 1), storyMessage.mess);
        if (scene == 3)
        {
            Assert.Equal("Cup", GlobalScript.containerSelected);
            Assert.Equal("prologueRedstairs", GlobalScript.roomSelected);
        }
        else
        {
            Assert.Equal(new[] { "prologueParade" }, EngineHost.SceneObjects().Where(o => o.activeSelf && o.name.StartsWith("prologue")).Select(o => o.name));
        }
    }
}

static class ChapterTaps
{
    /// <summary>The chapter's tap button.</summary>
    public static void SendMessageTap(this MonoBehaviour chapter)
    {
        // GetMethod without binding flags finds only a public screenTap, looked up on the runtime
        // type, so Play can drive any chapter class.
        chapter.GetType().GetMethod("screenTap").Invoke(chapter, null);
    }
}
