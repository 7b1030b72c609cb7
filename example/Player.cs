// The Unity player's part: builds the clock's scene, runs its frames, takes the keys held from
// standard input and prints the screen as a line of text each time it changes.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Returns the objects in a fixed order that Screen and the tests index by: 0 background, 1
    /// clock, 2 sound.
    /// </summary>
    public static GameObject[] BuildScene()
    {
        GameObject background = new GameObject();
        background.AddComponent<Slideshow>().rawImage = background.AddComponent<RawImage>();

        GameObject clock = new GameObject();
        clock.transform.position = new Vector3(960, 540, 0);
        Text text = clock.AddComponent<Text>();
        text.fontSize = 100;
        Outline outline = clock.AddComponent<Outline>();
        clock.AddComponent<Clock>().timeText = text;
        ColorSetter colors = clock.AddComponent<ColorSetter>();
        colors.targetText = text;
        colors.targetOutline = outline;
        clock.AddComponent<OutlineThicknessSetter>().targetText = text;
        clock.AddComponent<FontSizeChanger>().textObject = text;
        clock.AddComponent<grab>();

        GameObject sound = new GameObject();
        sound.AddComponent<AudioSource>();
        sound.AddComponent<TimeSignal>();
        sound.AddComponent<FrameRateLimiter>();
        sound.AddComponent<ExitOnHold>();
        return new[] { background, clock, sound };
    }

    /// <summary>
    /// Each channel from 0 to 1 is scaled to 0–255, rounded and written as two upper-case hex
    /// digits, and alpha is dropped. For example, a Color32 of 255, 128, 0 gives 1, 0.502, 0 and so
    /// #FF8000.
    /// </summary>
    static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")));

    static string Screen(GameObject[] scene)
    {
        Text text = scene[1].GetComponent<Text>();
        Outline outline = scene[1].GetComponent<Outline>();
        Texture bg = scene[0].GetComponent<RawImage>().texture;
        AudioSource audio = scene[2].GetComponent<AudioSource>();
        // Newlines in the text become spaces so each state prints as one line. The background size
        // is blank while no texture is set, and the clip name is read only while audio is playing.
        return $"[{text.text?.Replace('\n', ' ')}] {Hex(text.color)} outline {Hex(outline.effectColor)} {outline.effectDistance.x} size {text.fontSize}"
            + $" at {scene[1].transform.position.x},{scene[1].transform.position.y} background {bg?.width}x{bg?.height}" + (audio.isPlaying ? " playing " + audio.clip.name : "");
    }

    static void Main(string[] args)
    {
        Application.dataPath = args.Length > 0 ? args[0] : "src/Clock/Assets";
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        // Standard input is read on a background thread so the frame loop never waits for it, and
        // IsBackground lets the process end when the loop does.
        new Thread(() => { for (string line; (line = Console.ReadLine()) != null;) lines.Enqueue(line); }) { IsBackground = true }.Start();

        GameObject[] scene = BuildScene();
        Stopwatch clock = Stopwatch.StartNew();
        string shown = null;
        while (!Application.quitCalled)
        {
            // Each line names the whole set of held keys, space-separated and case-insensitive,
            // and it stays in force until the next line. An empty line releases every key, and at
            // most one line is taken per frame.
            if (lines.TryDequeue(out string keys))
                Input.Hold(keys.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
            Time.time = (float)clock.Elapsed.TotalSeconds;
            MonoBehaviour.RunFrame(scene);
            string screen = Screen(scene);
            if (screen != shown) Console.WriteLine(shown = screen);
            // Sleeps 1000 divided by the target rate, in whole milliseconds, and uses 60 fps until
            // a rate is set: a rate of 15 gives 66 ms.
            Thread.Sleep(1000 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60));
        }
    }
}
