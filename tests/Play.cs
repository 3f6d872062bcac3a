using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

// Runs the example program as a process with a command script and a save file of its own, and returns what it
// printed.
static class Play
{
    public const string title = "/UI Root/Titlescreen/", menu = title + "Menu/", levels = title + "LevelSelect/", garage = "/UI Root/Garage/Menu/",
        game = "/UI Root/Game/", hud = game + "Hud/", store = "/UI Root/Store/", world = "/Game Container/", car = world + "PlayerCar";

    // From the preloader to the title screen.
    public const string toTitle = "wait 6";

    // From the preloader through level select to the garage of the first level.
    public static readonly string[] toGarage = { toTitle, "click " + menu + "Play", "wait 1", "click " + levels + "Levels/element00", "wait 3" };

    // From the garage to the first level's HUD.
    public static readonly string[] toGame = with(toGarage, "click " + garage + "Play", "wait 3");

    // From the HUD to the settings.
    public static readonly string[] pauseToSettings = { "click " + hud + "Pause", "wait 1", "click " + game + "Pause/Settings", "wait 1" };

    // From the HUD through the settings, clicking these toggles, and back to the level.
    public static string[] toSettings(params string[] toggles)
    {
        return with(pauseToSettings, toggles.Select(t => "click " + game + "Settings/" + t).ToArray(),
            "click " + game + "Settings/Back", "wait 1", "click " + game + "Pause/Resume", "wait 1");
    }

    // The commands of strings and arrays of strings, in order.
    public static string[] with(params object[] parts)
    {
        return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
    }

    public static string newPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    }

    public static string run(params string[] lines)
    {
        return runWith("", newPrefs(), null, lines);
    }

    // The first level's HUD, then the given commands.
    public static string inGame(params string[] lines)
    {
        return run(with(toGame, lines));
    }

    public static string runWith(string args, string prefs, string device, params string[] lines)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "Example.dll " + args);
        start.WorkingDirectory = AppContext.BaseDirectory;
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.UseShellExecute = false;
        start.Environment["PREFS_FILE"] = prefs;
        if (device != null)
            start.Environment["DEVICE_ID"] = device;
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(string.Join("\n", lines) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    // The printed text of each `show` (and `show PATH`) of a run, in order.
    public static string[] of(string output)
    {
        return output.Split(new[] { "\n> " }, StringSplitOptions.None).Where(b => b.StartsWith("show")).ToArray();
    }

    // The part of the output printed after the command that starts with the given text.
    public static string after(string output, string command)
    {
        int at = output.LastIndexOf("> " + command, StringComparison.Ordinal);
        return at < 0 ? string.Empty : output.Substring(at);
    }
}
