using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Runs the host as a user would: a separate process fed typed commands, with its own PlayerPrefs folder.
static class HostRun
{
    // Consent, then the Kakao sign-in through to the lobby.
    public const string SignIn = "wait 5;tap personalInfo;tap gameService;tap btnOk;tap btnKakaoLogin;wait 2;";
    // The same, past the day's notice, the attendance popup and the tutorial offer.
    public const string Lobby = SignIn + "tap Popup_NOTICE_POPUP/Close;wait 1;tap Popup_LOGIN_EVENT/Close;wait 1;tap Cancel;";

    public static string Run(string commands, string scene = "LogoTitleScene", string dataDir = null)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" " + scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        start.Environment["GAME_DATA_DIR"] = dataDir ?? Directory.CreateTempSubdirectory().FullName;
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd() + host.StandardError.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    // A run from the lobby that must throw nothing: the screens it printed, in order.
    public static string[] Screens(string commands)
    {
        string output = Run(Lobby + commands);
        Assert.DoesNotContain("Exception", output);
        return output.Split("=== ").Skip(1).ToArray();
    }
}

// The game scene the host builds, run frame by frame in this process.
static class GameRun
{
    public const float Frame = 1f / 30f;

    // The map with a mercenary of that type along (-1 for none), no help popup and nobody firing.
    public static GamePlay Stage(uint map, int mercenary)
    {
        GamePlay gp = GamePlay.Instance();
        gp.InitGame();
        gp.SubChar[0].CharType = mercenary;
        gp.SubChar[0].Grade = 1;
        gp.CurrentMapIndex = map;
        GamePlay.HelpPopup = false;
        GamePlay.IsAttackMode = false;
        gp.InitStage();
        Engine.SceneLoader = Scenes.Load;
        Engine.LoadScene("GameScene");
        return gp;
    }

    public static void Run(float seconds)
    {
        for (float t = 0f; t < seconds; t += Frame)
            Engine.RunFrame(Frame);
    }
}
