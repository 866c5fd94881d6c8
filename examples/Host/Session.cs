/*
 * Session turns text commands into game input and reports what the screen shows. The constructor
 * adds Main to a new object and takes a first step. Do parses a command, calls the matching
 * EngineHost action, then Step runs frames and writes only the pages line and the texts that
 * differ from the last snapshot. The "ui" command writes the full state instead and resets that
 * snapshot. Ended is set by "quit" or by the game's own quit request, and the host loop checks it
 * before reading the next line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

// The host's part: starts the game's Main object, runs the frames and carries out the player's commands,
// writing what the screen shows (the open pages and the texts that appeared or changed).
public class Session
{
    private const float StepSeconds = 0.5f;
    private static readonly string[] Canvases = { "UIRoot/Bottom", "UIRoot/Middle", "UIRoot/Top" };

    private readonly TextWriter _output;
    /// <summary>
    /// Because this starts empty, the first Step writes a pages line only if some page is active.
    /// </summary>
    private string _pages = "";
    private Dictionary<string, string> _texts = new Dictionary<string, string>();

    public bool Ended { get; private set; }

    public Session(TextWriter output)
    {
        _output = output;
        new GameObject("Main").AddComponent<Main>();
        // This first step reports the pages and texts shown at start-up.
        Step();
    }

    // Carries out one command line.
    public void Do(string line)
    {
        // Repeated spaces give no empty words, so "click  Play" and "click Play" split the same
        // way.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                case "ui":
                    // "ui" runs its own frames and returns, so no Step follows; the full listing
                    // then becomes the new snapshot.
                    EngineHost.Run(StepSeconds);
                    ShowAll();
                    return;
                case "quit":
                    Ended = true;
                    return;
                case "click":
                    // The name runs from the first argument to the end, so names with spaces
                    // survive: "click Start Game" gives "Start Game". A missing name throws
                    // IndexOutOfRangeException, which is caught below.
                    string button = line.Substring(line.IndexOf(words[1], words[0].Length)).Trim();
                    if (!EngineHost.Click(button))
                    {
                        _output.WriteLine("no button " + button);
                    }
                    break;
                case "type":
                    // The text is words two onward joined by single spaces, so runs of spaces
                    // inside it become one.
                    if (!EngineHost.Type(words[1], string.Join(" ", words, 2, words.Length - 2)))
                    {
                        _output.WriteLine("no object " + words[1]);
                    }
                    break;
                case "touch":
                    EngineHost.Touch(Number(words[1]), Number(words[2]));
                    break;
                case "release":
                    EngineHost.Release();
                    break;
                case "hit":
                case "enter":
                    GameObject a = Find(words[1]);
                    GameObject b = Find(words[2]);
                    if (a == null || b == null)
                    {
                        // Find has already named the missing path; returning here skips Step, so
                        // no frames run.
                        return;
                    }
                    if (words[0] == "hit")
                    {
                        EngineHost.Hit(a, b);
                    }
                    else
                    {
                        EngineHost.Enter(a, b);
                    }
                    break;
                case "back":
                    EngineHost.Back();
                    break;
                case "away":
                    EngineHost.Away();
                    break;
                case "return":
                    EngineHost.Return();
                    break;
                case "wait":
                    Wait(Number(words[1]));
                    break;
                default:
                    _output.WriteLine("unknown command " + words[0]);
                    return;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            _output.WriteLine("bad command: " + line);
            return;
        }
        // Only commands that break out of the switch reach this step.
        Step();
    }

    private static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same on any system locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // Lets the game run at 60 frames a second of the wall clock too, since the game also reads the clock (a share's return).
    private static void Wait(float seconds)
    {
        DateTime start = DateTime.Now;
        // The frame count is rounded; if FrameSeconds is 1/60, "wait 1.5" runs 90 frames.
        for (int frame = 1; frame <= Math.Round(seconds / EngineHost.FrameSeconds); frame++)
        {
            EngineHost.Frame();
            // Each frame's due time is measured from the start, so one slow frame shortens later
            // sleeps instead of adding drift.
            TimeSpan due = TimeSpan.FromSeconds(frame * EngineHost.FrameSeconds) - (DateTime.Now - start);
            if (due > TimeSpan.Zero)
            {
                Thread.Sleep(due);
            }
        }
    }

    private GameObject Find(string path)
    {
        GameObject go = EngineHost.FindByPath(path);
        if (go == null)
        {
            _output.WriteLine("no object " + path);
        }
        return go;
    }

    // Runs half a second of frames and writes what changed.
    private void Step()
    {
        EngineHost.Run(StepSeconds);
        // This is checked after the frames run, so the output of the command that quit is still
        // written.
        if (EngineHost.QuitRequested)
        {
            Ended = true;
        }
        string pages = Pages();
        if (pages != _pages)
        {
            _output.WriteLine("pages: " + pages);
            _pages = pages;
        }
        Dictionary<string, string> texts = Texts();
        foreach (KeyValuePair<string, string> text in texts)
        {
            string old;
            // A text that is new or changed is written; an unchanged one stays silent.
            if (!_texts.TryGetValue(text.Key, out old) || old != text.Value)
            {
                _output.WriteLine(text.Key + " = " + text.Value);
            }
        }
        // The snapshot is replaced, not merged, so a text that disappears drops out without being
        // reported.
        _texts = texts;
    }

    private void ShowAll()
    {
        _pages = Pages();
        _output.WriteLine("pages: " + _pages);
        _texts = Texts();
        foreach (KeyValuePair<string, string> text in _texts)
        {
            _output.WriteLine(text.Key + " = " + text.Value);
        }
        foreach (string button in EngineHost.Buttons())
        {
            _output.WriteLine("[" + button + "]");
        }
        foreach (Rigidbody2D body in Object.FindObjectsOfType(typeof(Rigidbody2D)))
        {
            _output.WriteLine(EngineHost.PathOf(body.gameObject) + " at " + body.position.x.ToString("0.00", CultureInfo.InvariantCulture)
                + "," + body.position.y.ToString("0.00", CultureInfo.InvariantCulture));
        }
    }

    // The active pages of the three canvases, in Bottom, Middle, Top order.
    private static string Pages()
    {
        List<string> pages = new List<string>();
        foreach (string canvas in Canvases)
        {
            GameObject root = EngineHost.FindByPath(canvas);
            if (root == null)
            {
                // A canvas that does not exist is skipped without output.
                continue;
            }
            for (int i = 0; i < root.transform.childCount; i++)
            {
                GameObject page = root.transform.GetChild(i).gameObject;
                // activeSelf reads the page's own flag, so a page can be listed even while its
                // canvas is inactive.
                if (page.activeSelf)
                {
                    pages.Add(page.name);
                }
            }
        }
        return string.Join(" ", pages);
    }

    // The active, non-empty texts by path.
    private static Dictionary<string, string> Texts()
    {
        Dictionary<string, string> texts = new Dictionary<string, string>();
        foreach (KeyValuePair<string, string> text in EngineHost.Texts())
        {
            // Assigning through the indexer keeps the last value for a repeated path instead of
            // throwing.
            texts[text.Key] = text.Value;
        }
        return texts;
    }
}
