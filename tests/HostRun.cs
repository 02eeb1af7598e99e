using System;
using System.Diagnostics;
using System.IO;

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
}
