using System;
using UnityEngine;
using GameSparks.Api.Requests;

/// <summary>
/// The prologue story (story 0): its chapters in order, the cut scenes shown in the story's
/// scene and the stair rooms played on the flip table, and the step from one to the next. It is
/// the story scene's own script, which starts the scene on the chapter that the progress names.
/// </summary>
public class prologue : MonoBehaviour
{
    const int story = 0;
    const int storyScene = 12;

    public static readonly string[] chapters = {
        "prologueIntro", "prologueRedstairs", "prologueMeetthefamily", "prologuePreparade", "prologueParade",
        "prologuePostparade", "prologueTalktoteapot", "prologueLivingunder", "prologueFestivalstump" };

    static readonly string[] stairRooms = { "prologueRedstairs", "prologuePreparade", "prologuePostparade" };

    /// <summary>The story's scene shows the chapter that the progress names and no other, or opens its stair room.</summary>
    void Awake()
    {
        int progress = GameSparksManager.sm_progress[story];
        foreach (string chapter in chapters)
        {
            GameObject shown = MenuSimple.find(chapter);
            if (shown != null) shown.SetActive(chapter == chapters[progress]);
        }
        open(progress);
    }

    /// <summary>
    /// The chapter shown is over: raises the story's progress and keeps it on the server, then
    /// opens the next chapter, or the menu once the story is completed.
    /// </summary>
    public static void nextChapter()
    {
        int progress = ++GameSparksManager.sm_progress[story];
        bool completed = progress >= GameSparksManager.sm_chapters[story];
        LogEventRequest save = new LogEventRequest().SetEventKey(GameSparksManager.sm_locknames[story]).SetEventAttribute("scorer", progress);
        if (completed)
        {
            GameSparksManager.sm_completed[story] = true;
            save.SetEventAttribute("completed", 1);
        }
        save.Send((response) => {
            if (response.HasErrors) { Debug.Log("FLIPIT - could not save " + GameSparksManager.sm_locknames[story] + " : " + response.Errors.JSON); }
            if (completed)
            {
                storyMessage.mess = GameSparksManager.sm_realnames[story] + "\nCompleted";
                GlobalScript.LoadScene(2);
            }
            else if (!open(progress))
            {
                GlobalScript.LoadScene(storyScene);
            }
        });
    }

    /// <summary>
    /// The banner names the chapter that starts; a stair chapter sets the cup, its place and its room, and
    /// loads the flip table. Whether the chapter was a stair chapter.
    /// </summary>
    static bool open(int progress)
    {
        storyMessage.mess = GameSparksManager.sm_realnames[story] + "\nChapter " + (progress + 1);
        if (Array.IndexOf(stairRooms, chapters[progress]) < 0) return false;
        GlobalScript.containerSelected = "Cup";
        InstantiateObject.choosePlace(GlobalScript.containerSelected);
        GlobalScript.roomSelected = chapters[progress];
        GlobalScript.LoadScene(3);
        return true;
    }
}
