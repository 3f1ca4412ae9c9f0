// Starts the game as the host does, with a fresh engine and save folder, and drives it by the
// host's commands.
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    /// <summary>A first start of the program: the engine, the save folder and the assets are new.</summary>
    public static void Start(string scene = "Menu")
    {
        Restart(Directory.CreateTempSubdirectory("warships").FullName);
        if (scene != "Menu") Engine.LoadScene(scene);
    }

    /// <summary>A start of the program on the save folder given.</summary>
    public static void Restart(string saveFolder)
    {
        Environment.SetEnvironmentVariable("WARSHIPS_DATA_PATH", saveFolder);
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("Menu");
        Engine.RunFrame();
    }

    public static PlayerData Data => DataContainer.instance.playerData;

    public static void Click(params string[] names)
    {
        foreach (var name in names) Assert.Equal("clicked " + name, Host.Click(name));
    }

    public static void Wait(float seconds) => Engine.Run(seconds);

    public static string Text(string name) => Host.Find<Text>(name).Single().text;

    public static bool Shown(string name) => Host.Find<Button>(name).Count + Host.Find<Text>(name).Count > 0;

    /// <summary>From the menu, a mission started through the mission list and the battle button.</summary>
    public static void StartMission(int index)
    {
        foreach (var m in Data.missionData.missions.Take(index + 1)) m.Unlock = true;
        Click("allyTeamButton", "missonsButton", "LevelButton[" + index + "]", "battleButton");
        Engine.RunFrame();
        Engine.RunFrame();
    }

    public static GameShip Player => GameManager.instance.playerShip;
}
