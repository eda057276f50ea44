using System;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The flip table's scene as the engine would load it: camera, canvas, gauge, table and the object.</summary>
public abstract class TableTest : GameTest
{
    protected GameObject camera, canvas, message, hand, table;

    protected TableTest()
    {
        new RegistrationRequest().SetUserName("tester").SetDisplayName("tester").SetPassword("pw").Send(response => { });
        GameSparksManager.userName = "tester";
        LoadTable();
    }

    /// <summary>Loads the table's scene and builds it.</summary>
    protected void LoadTable()
    {
        SceneManager.LoadScene(3);
        EngineHost.Frame();
        camera = Make("Main Camera", typeof(Camera), typeof(AudioSource));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 1.2f, -1f);
        canvas = Make("Canvas");
        message = Make("Message");
        message.transform.SetParent(canvas.transform);
        Make("MessageText", typeof(Text)).transform.SetParent(message.transform);
        hand = Make("FlipHand");
        table = Make("Table", typeof(Collider));
        table.tag = "Table";
    }

    /// <summary>A flippable object resting on the table, named as the scene names it.</summary>
    protected GameObject Flippable(string name, Type script)
    {
        GameObject item = Make(name, typeof(Rigidbody), typeof(AudioSource));
        item.transform.position = new Vector3(0, 1, 0);
        item.transform.localEulerAngles = new Vector3(0, 0, 45);
        item.GetComponent<Rigidbody>().isKinematic = true;
        item.AddComponent(script);
        return item;
    }

    /// <summary>A swipe up the screen of the given length in pixels, held for one frame.</summary>
    protected static void Swipe(float pixels)
    {
        EngineHost.Touches(new Touch { phase = TouchPhase.Began, position = new Vector2(540, 300) });
        EngineHost.Frame();
        EngineHost.Touches(new Touch { phase = TouchPhase.Ended, position = new Vector2(540, 300 + pixels) });
        EngineHost.Frame();
    }

    protected string Message { get { return message.GetComponentInChildren<Text>().text; } }

    /// <summary>The signed-in player's score on a board, as the server holds it.</summary>
    protected static long Posted(string board)
    {
        long score = -1;
        new LeaderboardDataRequest().SetLeaderboardShortCode(board).SetEntryCount(10).Send(response => {
            foreach (var entry in response.Data) if (entry.UserName == "tester") score = (long)entry.JSONData["scorer"];
        });
        EngineHost.Frame();
        return score;
    }
}
