using System;
using System.IO;
using LorvaTor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the start does: a launch with the start's managers and scene, then the
/// player's commands. Each test starts from a fresh save folder.
/// </summary>
public abstract class Play
{
    protected StringWriter Output;

    protected Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
    }

    /// <summary> Launches the game on the current save folder and returns the status line. </summary>
    protected string Launch()
    {
        Output = new StringWriter();
        Console.SetOut(Output);
        Program.Launch();
        return Program.Status();
    }

    /// <summary> A launch after the tutorial was finished with a high score of 6: the welcome screen. </summary>
    protected string LaunchWelcome()
    {
        Launch();
        Storage.IsTutorialFinished = true;
        Storage.HighScore = 6;
        return Launch();
    }

    protected static string Do(params string[] i_Commands)
    {
        string status = Program.Status();
        foreach (var command in i_Commands)
        {
            status = Program.Execute(command);
        }
        return status;
    }

    protected static ManagersGlobal Global => Managers.Instance.Global;
    protected static StorageData Storage => Global.Storage.StorageData;
    protected static PendulumBehaviour Pendulum => Global.Game.GameManagerRefs.PendulumBehaviour;
    protected static HUDRefs HUD => Global.HUD.HUDRefs;
    protected static float PendulumAngle => Pendulum.transform.localRotation.eulerAngles.x;
    protected static GameObject Find(string i_Name) => GameObject.Find(i_Name);
    protected static T Find<T>(string i_Name) => GameObject.Find(i_Name).GetComponent<T>();
}
