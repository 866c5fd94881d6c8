using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as Unity games do: tests that run it in-process take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the host example as a child process, as a player would: the commands on its input, what it shows on its output.
public static class HostRun
{
    public static readonly bool Chinese = Application.systemLanguage.ToString().StartsWith("Chinese");

    // The tests that run the game in-process keep its PlayerPrefs in a file of their own.
    [ModuleInitializer]
    internal static void OwnPrefs()
    {
        // Set before any test reads PlayerPrefs, so in-process tests never touch another save
        // file.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", NewPrefs());
    }

    /// <summary>
    /// Each call is a fresh process; passing the same prefs file carries the save from one run to
    /// the next.
    /// </summary>
    public static string Play(string prefsFile, params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        start.Environment["PLAYERPREFS_FILE"] = prefsFile;
        using (Process host = Process.Start(start))
        {
            // Both streams are read before any input is written, so a full output pipe cannot
            // block the child.
            Task<string> output = host.StandardOutput.ReadToEndAsync();
            Task<string> errors = host.StandardError.ReadToEndAsync();
            try
            {
                foreach (string command in commands)
                {
                    host.StandardInput.WriteLine(command);
                }
                // The last command ends the host; closing input gives end of file as well.
                host.StandardInput.WriteLine("quit");
                host.StandardInput.Close();
            }
            catch (IOException)
            {
                // the game ended before reading every command (its quit button)
            }
            if (!host.WaitForExit(60000))
            {
                // Kills the whole process tree.
                host.Kill(true);
                throw new TimeoutException("the host did not end within 60 s:\n" + output.Result);
            }
            if (errors.Result.Contains("Exception:"))
            {
                throw new Exception("the host logged an exception:\n" + errors.Result);
            }
            return output.Result;
        }
    }

    /// <summary>
    /// Only a unique path; the file is not created here.
    /// </summary>
    public static string NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "AirHockeyPrefs-" + Guid.NewGuid().ToString("N") + ".txt");
    }

    // Sets one entry of a saved game (the PlayerPrefs file's lines are "key, type, value").
    public static void Save(string prefs, string key, string type, object value)
    {
        List<string> lines = File.Exists(prefs) ? new List<string>(File.ReadAllLines(prefs)) : new List<string>();
        // The tab in the prefix keeps a longer key that starts with this one.
        lines.RemoveAll(l => l.StartsWith(key + "\t"));
        lines.Add(key + "\t" + type + "\t" + value);
        File.WriteAllLines(prefs, lines);
    }

    public static string Pref(string prefs, string key)
    {
        // Gives null for a missing key; a missing file throws.
        string line = Array.Find(File.ReadAllLines(prefs), l => l.StartsWith(key + "\t"));
        return line == null ? null : line.Substring(line.LastIndexOf('\t') + 1);
    }
}
