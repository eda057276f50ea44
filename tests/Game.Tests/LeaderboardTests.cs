/*
 * Fills the server with scores and builds the stats screen by hand. It then checks the text the
 * list shows for different boards, for the in-a-row toggle and in achievements mode.
 */
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeaderboardTests : GameTest
{
    /// <summary>
    /// Registers the named player, then logs a score under that board's event key.
    /// </summary>
    static void Score(string player, string board, long flips)
    {
        new RegistrationRequest().SetUserName(player).SetDisplayName(player).SetPassword("pw").Send(response => { });
        new LogEventRequest().SetEventKey(board).SetEventAttribute("scorer", flips).Send(response => { });
    }

    /// <summary>
    /// Wires every field the list reads, and adds the dropdown listener here so a dropdown change
    /// calls Dropdown_IndexChanged.
    /// </summary>
    internal static listit StatsScreen()
    {
        listit list = Make("List").AddComponent<listit>();
        list.ListTitle = Make("Title", typeof(Text));
        list.ListText = Make("Text", typeof(Text));
        list.lbDropdown = Make("Dropdown", typeof(Dropdown));
        list.lbDropdown.GetComponent<Dropdown>().onValueChanged.AddListener(list.Dropdown_IndexChanged);
        list.ComingSoon = Make("ComingSoon");
        list.iarToggle = Make("Toggle").AddComponent<Toggle>();
        list.Sbar = Make("Scroll").AddComponent<Scrollbar>();
        return list;
    }

    internal static string Shown(GameObject text) { return text.GetComponent<Text>().text; }

    [Fact]
    public void BoardsListTheRecordedScoresBestFirst()
    {
        Score("alice", "TeapotFlips", 3);
        Score("bob", "TeapotFlips", 1234);
        Score("carol", "MugFlips", 2);
        GameSparksManager.userName = "dave";
        listit list = StatsScreen();
        // The list text is expected to be filled after two frames.
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.False(list.ComingSoon.activeSelf);
        // Only the selected board's two players appear, best score first, and the other board's
        // score is left out. A scrollbar value of 1 puts the list at its top.
        Assert.Equal("234 flips \tbob\n  3 flips \talice\n", Shown(list.ListText));
        Assert.Equal("Teapot Leaderboard (User = dave)", Shown(list.ListTitle));
        Assert.Equal(1f, list.Sbar.value);

        // Index 5 picks a board with no scores, which shows the empty message.
        list.Dropdown_IndexChanged(5);
        EngineHost.Frame();
        Assert.Equal("No flips yet\nBe The First!", Shown(list.ListText));
        Assert.Equal("Traffic Cone Leaderboard (User = dave)", Shown(list.ListTitle));

        list.iarToggle.isOn = true;
        list.IAR_ToggleChanged();
        EngineHost.Frame();
        Assert.Equal("Traffic Cone In a Row Leaderboard (User = dave)", Shown(list.ListTitle));
        list.iarToggle.isOn = false;
        list.IAR_ToggleChanged();
        // The toggle is turned off before the index changes, so index 1 shows the plain mug board
        // with its single score.
        list.Dropdown_IndexChanged(1);
        EngineHost.Frame();
        Assert.Equal("  2 flips \tcarol\n", Shown(list.ListText));
    }

    [Fact]
    public void AchievementsShowOnlyTheComingSoonPanel()
    {
        GameSparksManager.listitType = "Achievements";
        listit list = StatsScreen();
        EngineHost.Frame();
        Assert.True(list.ComingSoon.activeSelf);
        Assert.False(list.ListTitle.activeSelf || list.ListText.activeSelf || list.lbDropdown.activeSelf);
    }
}
