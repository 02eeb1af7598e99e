using System;
using System.Diagnostics;
using System.IO;

// Runs the host as a user would: a separate process fed typed commands, with its own PlayerPrefs folder.
static class HostRun
{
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
