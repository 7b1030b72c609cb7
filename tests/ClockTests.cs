/*
 * Checks the clock by building the scene with Player.BuildScene and stepping it frame by frame.
 * Start gives each test a fresh temporary data folder with a config and background files, and
 * Frame sets Time.time and the held keys before one RunFrame call. The tests then read the clock's
 * text, colours, position, background and audio source, and the errors that Debug.LogError writes
 * to the errors writer. Application, Input and Time hold static state that every test changes, so
 * the tests run one at a time.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ClockTests
{
    const string Config = """{"BGChangeInterval": 1, "isBGChangeAt00min": false, "textColor": "#FF8000", "outlineColor": "#0000FF", "outlineThickness": 3}""";
    readonly StringWriter errors = new StringWriter();
    GameObject[] scene;
    Text Text => scene[1].GetComponent<Text>();
    Vector3 Position => scene[1].transform.position;

    static void Write(string name, byte[] bytes)
    {
        string path = Path.Combine(Application.streamingAssetsPath, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
    }

    // The scene on a data folder of the test's own, with backgrounds of the given sizes (PNG headers only).
    void Start(string config = Config, params int[] sizes)
    {
        // A new temporary folder per test keeps the files written by one test out of another, and
        // quitCalled is reset because it stays set across tests.
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        Application.quitCalled = false;
        if (config != null) Write("clock/Config.json", Encoding.UTF8.GetBytes(config));
        for (int i = 0; i < sizes.Length; i++)
            Write($"BG/{i}.png", Encoding.Latin1.GetBytes("\x89PNG\r\n\x1a\n\0\0\0\rIHDR\0\0\0" + (char)sizes[i] + "\0\0\0" + (char)sizes[i]));
        Console.SetError(errors);
        scene = Player.BuildScene();
        Frame(0);
    }

    void Frame(float time, params KeyCode[] keys)
    {
        Time.time = time;
        Input.Hold(keys);
        MonoBehaviour.RunFrame(scene);
    }

    [Fact]
    public void ClockShowsDateAndTimeAndTogglesSecondsAndDate()
    {
        string now = DateTime.Now.ToString("M'/'dd\nH':'mm");
        Start();
        Assert.Equal(now, Text.text);
        Frame(0, KeyCode.T);
        Assert.Matches(@"^\d+/\d\d\n\d+:\d\d:\d\d$", Text.text);
        // T is still held rather than pressed again, so the seconds stay on, while Space, newly
        // pressed, hides the date.
        Frame(0, KeyCode.T, KeyCode.Space);
        Assert.Matches(@"^\d+:\d\d:\d\d$", Text.text);
    }

    [Fact]
    public void ColoursAndOutlineThicknessComeFromConfig()
    {
        Start();
        Outline outline = scene[1].GetComponent<Outline>();
        Assert.Equal(new Color32(255, 128, 0, 255), Text.color);
        Assert.Equal(new Color32(0, 0, 255, 255), outline.effectColor);
        Assert.Equal(new Vector2(3, 3), outline.effectDistance);
    }

    [Fact]
    public void MissingConfigIsLogged()
    {
        Start(null);
        Assert.Contains("Config file not found at " + Application.dataPath, errors.ToString());
    }

    [Fact]
    public void FontSizeChangesWithSHeld()
    {
        Start();
        // S with Up adds 5 to the size of 100. S with R brings it back to 100, so Down then ends
        // at 95.
        Frame(0, KeyCode.S, KeyCode.UpArrow);
        Assert.Equal(105, Text.fontSize);
        Frame(0, KeyCode.S, KeyCode.R);
        Frame(0, KeyCode.S, KeyCode.DownArrow);
        Assert.Equal(95, Text.fontSize);
    }

    [Fact]
    public void ArrowsMoveTextWithGHeld()
    {
        Start();
        // The position moves 10 on every frame an arrow is held, not only on the press. Two frames
        // right and up, then one left and down, leave 960+10, 540+10.
        Frame(0, KeyCode.G, KeyCode.RightArrow, KeyCode.UpArrow);
        Frame(0, KeyCode.G, KeyCode.RightArrow, KeyCode.UpArrow);
        Frame(0, KeyCode.G, KeyCode.LeftArrow, KeyCode.DownArrow);
        Assert.Equal(new Vector3(970, 550, 0), Position);
        Frame(0, KeyCode.G, KeyCode.R);
        Assert.Equal(new Vector3(960, 540, 0), Position);
    }

    [Fact]
    public void ArrowsAndRWithoutSOrGChangeNothing()
    {
        Start();
        Frame(0, KeyCode.S, KeyCode.UpArrow);
        Frame(0, KeyCode.G, KeyCode.RightArrow);
        Frame(0, KeyCode.R);
        Frame(0, KeyCode.DownArrow, KeyCode.LeftArrow);
        Assert.Equal(105, Text.fontSize);
        Assert.Equal(new Vector3(970, 540, 0), Position);
    }

    [Fact]
    public void BackgroundsChangeEveryIntervalAndComeBackToTheFirst()
    {
        Start(Config, 1, 2);
        RawImage background = scene[0].GetComponent<RawImage>();
        Texture first = background.texture;
        // With two backgrounds and an interval of 1, 59 s keeps the first, 60 s shows the second
        // and 120 s wraps round to the first.
        Frame(59);
        Assert.Same(first, background.texture);
        Frame(60);
        Assert.NotSame(first, background.texture);
        Frame(120);
        Assert.Same(first, background.texture);
    }

    [Fact]
    public void TimeSignalPlaysTheHoursFileOrLogsAFailure()
    {
        Start();
        // Only hour 07 has a file, so loading hour 8 fails in the stubbed web request and is
        // logged.
        Write("TimeSignal/07.mp3", [0xFF, 0xFB, 0x90, 0xC4, .. new byte[413]]);
        TimeSignal signal = scene[2].GetComponent<TimeSignal>();
        MethodInfo load = typeof(TimeSignal).GetMethod("LoadAndPlayTimeSignal", BindingFlags.Instance | BindingFlags.NonPublic);
        signal.StartCoroutine((IEnumerator)load.Invoke(signal, [8]));
        Frame(0);
        Assert.Matches("Failed to load AudioClip: .*08.mp3", errors.ToString());
        signal.StartCoroutine((IEnumerator)load.Invoke(signal, [7]));
        Frame(0);
        Assert.Equal("07.mp3", scene[2].GetComponent<AudioSource>().clip.name);
        Assert.True(scene[2].GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void FrameRateIsFifteen()
    {
        Start();
        Assert.Equal(15, Application.targetFrameRate);
    }

    [Fact]
    public void EscapeHeldOverASecondQuits()
    {
        Start();
        // Escape held from 1 s to 1.9 s and then released restarts the count. Held again from 2.5
        // s, it has not quit at 3.4 s but has at 3.6 s, past one second.
        Frame(1, KeyCode.Escape);
        Frame(1.9f, KeyCode.Escape);
        Frame(2);
        Frame(2.5f, KeyCode.Escape);
        Frame(3.4f, KeyCode.Escape);
        Assert.False(Application.quitCalled);
        Frame(3.6f, KeyCode.Escape);
        Assert.True(Application.quitCalled);
    }
}
