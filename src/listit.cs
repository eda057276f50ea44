/*
 * Shows either a GameSparks leaderboard or an achievements placeholder in a UI text panel, based
 * on static state in GameSparksManager. Start picks the mode. In leaderboard mode, the public
 * handlers call pullLeaderboard, which sends a LeaderboardDataRequest and rebuilds the list text
 * and title inside the response callback. lbs and lbstitles are parallel lists that share the
 * dropdown index, so they must keep the same length and order.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using System.Collections.Generic;

public class listit : MonoBehaviour
{
    public GameObject ListTitle;
    public GameObject ListText;
    public GameObject lbDropdown;
    public GameObject ComingSoon;
    public Toggle iarToggle;
    public Scrollbar Sbar;
    private string lboardtext;
    private int lbindex;
    /// <summary>
    /// Leaderboard short codes; entry i pairs with lbstitles[i] and with dropdown option i.
    /// </summary>
    private List<string> lbs = new List<string>() {
    "TeapotFlips", "MugFlips", "CupFlips", "DogTreatsFlips", "WineFlips",
        "TrafficConeFlips", "BatteryFlips", "HammerFlips", "CylinderFlips", "WaterJugFlips", "MailboxFlips", "BottleFlips",
        "GreenBottleFlips", "StoolFlips", "StumpFlips", "KetchupFlips", "FlashlightFlips", "DumptruckFlips", "MarkerFlips", "DiscusFlips",
        "pencilFlips", "cardFlips", "monitorFlips", "pitcherFlips",
"iarD4", "iarD6", "iarD8", "iarD10", "iarD12", "iarD20"};

    private List<string> lbstitles = new List<string>() {
    "Teapot", "Mugs", "Cup", "Dog Treat", "Wine",
        "Traffic Cone", "Battery", "Hammer", "Potato Chip Can", "Water Jug", "Mailbox", "Water Bottle",
        "Green Vase", "Stool", "Stump", "Ketchup Bottle", "Flashlight", "Dump Truck", "Marker", "Discobolus",
        "Pencil", "Card", "Monitor", "Pitcher",
"Four Sided Die", "Six Sided Die", "Eight Sided Die", "Ten Sided Die", "Twelve Sided Die", "Twenty Sided Die"};

    // Start is called before the first frame update
    void Start()
    {
        // For a die board the in-a-row toggle is forced on and its component disabled, so it
        // cannot be switched off.
        if (GameSparksManager.lbIsDie) {
            iarToggle.isOn = true;
            iarToggle.enabled = false;
        }

        lboardtext = "";
        ListText.GetComponent<Text>().text = lboardtext;

        if (GameSparksManager.listitType == "Leaderboards") {
            ComingSoon.SetActive(false);
            // Unity's Dropdown raises its change event only when the value actually changes, so a
            // handler bound to it fires here only for a nonzero lbNum.
            lbDropdown.GetComponent<Dropdown>().value = GameSparksManager.lbNum;

            // Covers the case the dropdown change does not: index 0 stays unchanged, so the first
            // board is pulled explicitly.
            if (!GameSparksManager.lbIsDie && GameSparksManager.lbNum == 0) {
                pullLeaderboard(1, 100, lbs[0], 0);
            }
        }
        else if (GameSparksManager.listitType == "Achievements") {
            Debug.Log("achievements start");
            ComingSoon.SetActive(true);
            ListTitle.SetActive(false);
            ListText.SetActive(false);
            lbDropdown.SetActive(false);
            Debug.Log("achievements end");
        }
    }

    // Update is called once per frame
    void Update()
    {       
    }

    public void IAR_ToggleChanged() {
        Debug.Log("iarToggle.isOn = " + iarToggle.isOn);
        
        if (iarToggle.isOn) {
            Debug.Log(lbs[lbindex] + " IAR " + GameSparksManager.iarlb + " selected");
            // The in-a-row board's code comes from GameSparksManager.iarlb, not from lbs; lbindex
            // only picks the title.
            pullLeaderboard(1, 100, GameSparksManager.iarlb, lbindex);
        } else {
            Debug.Log(lbs[lbindex] + " " + lbstitles[lbindex] + " selected");
            pullLeaderboard(1, 100, lbs[lbindex], lbindex);
        }        
    }

    public void Dropdown_IndexChanged(int index) {
        lbindex = index;
        Debug.Log(lbs[index] + " " + lbstitles[index] + " selected");

        pullLeaderboard(1, 100, lbs[index], index);
    }

    /// <summary>
    /// first acts as a minimum-rank filter on returned rows, while last is sent as the entry count,
    /// so (1, 100) requests up to 100 entries.
    /// </summary>
    public void pullLeaderboard(int first, int last, string lboardShortCode, int index) {
        Debug.Log("in pullleaderboard for " + lboardShortCode);

        string lname = "";

        // Fallback text shown until the response arrives, and kept if the board has no rows.
        lboardtext = "No flips yet\nBe The First!";
        ListText.GetComponent<Text>().text = lboardtext;
        Debug.Log("FLIPIT - pulling " + lboardShortCode);
        new GameSparks.Api.Requests.LeaderboardDataRequest()
        .SetLeaderboardShortCode(lboardShortCode)
        .SetEntryCount(last)
        .Send((response) =>
        {
            if (!response.HasErrors)
            {
                lboardtext = "";
                ListText.GetComponent<Text>().text = lboardtext;
                foreach (GameSparks.Api.Responses.LeaderboardDataResponse._LeaderboardData entry in response.Data)
                {
                    int rank = (int)entry.Rank;
                    string lUserName = entry.UserName;
                    string lUserId = entry.UserId;
                    string scorere = entry.JSONData["scorer"].ToString();
                    // Rows ranked below first are skipped, but they still cost one of the
                    // requested entries.
                    if (rank >= first) {
                        // Padding to at least three characters and keeping the last three
                        // right-aligns the score: "7" becomes "  7", while "1234" becomes "234".
                        scorere = "   " + scorere;
                        scorere = scorere.Substring(scorere.Length-3, 3);
                        // The name falls back from user name, to user ID, to this device's unique
                        // identifier.
                        if (lUserName != "") { lname = lUserName;}
                          else {
                            if (lUserId != "") { lname = lUserId; }
                            else { lname = SystemInfo.deviceUniqueIdentifier; };
                          }
                        lboardtext = lboardtext + scorere + " flips \t" + lname + "\n";
                    }
                }
                // Any row adds well over three characters, so a shorter text means no row passed
                // the rank filter.
                if (lboardtext.Length < 3) { lboardtext = "No flips yet\nBe The First!"; }
                Sbar.GetComponentInChildren<Scrollbar>().value = 1.0f;
            }
            else
            {
                Debug.Log("Error Retrieving Leaderboard Data..." + response.Errors.JSON);
                lboardtext = "Error Retrieving\nLeaderboard Data..." + response.Errors.JSON;
            }
            // On error, the text holds the error JSON and the title is still rewritten below.
            ListText.GetComponent<Text>().text = lboardtext;

            // "In a Row" appears in the title only when the requested code equals iarlb.
            if (GameSparksManager.iarlb == lboardShortCode) {
                ListTitle.GetComponent<Text>().text = lbstitles[index] + " In a Row Leaderboard (User = "+GameSparksManager.userName+")";
            } else {
                ListTitle.GetComponent<Text>().text = lbstitles[index] + " Leaderboard (User = " + GameSparksManager.userName + ")";
            }
        });
    }
}
