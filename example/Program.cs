// The start: plays the engine's part for the game's first scene. It creates the boot object
// that the first scene holds, runs frames until the game has loaded its next scene, and prints
// that scene and the whichScene value the boot left behind.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        new GameObject("FirstLoading").AddComponent<firstLoadingScript>();
        Scene first = SceneManager.GetActiveScene();
        while (SceneManager.GetActiveScene().buildIndex == first.buildIndex) EngineHost.Frame();

        Scene loaded = SceneManager.GetActiveScene();
        Console.WriteLine("loaded scene " + loaded.buildIndex + " (" + loaded.name + ")");
        Console.WriteLine("whichScene " + PlayerPrefs.GetInt("whichScene"));
    }
}
