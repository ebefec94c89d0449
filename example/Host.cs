using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

// Plays Unity's part for a player: loads scenes, runs frames of 0.1 s, clicks, presses keys, prints the screen.
public static class Host
{
    public const float Step = 0.1f;

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // LoadScene only marks the scene as pending; this frame is what clears the old objects,
        // builds the new ones and calls Start.
        Engine.Frame(Step);
    }

    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // Everything after the first word is one argument, trimmed, and a bare command gets an
        // empty argument.
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words.FirstOrDefault())
        {
            case "click": return Click(arg);
            case "key": return Key(arg);
            case "wait" when float.TryParse(arg, out float seconds): Wait(seconds); return null;
            default: return "commands: click NAME, key NAME, wait SECONDS";
        }
    }

    // Returns why the button can't be clicked, or null once it is clicked and a frame has run.
    public static string Click(string name)
    {
        // A name matches either the object's own name or its full path, such as ui/btn_next; the
        // first object in creation order that also has a Button wins.
        var button = Engine.objects.Where(o => o.name == name || Path(o) == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
        string why = button == null ? "there is no such button" : !button.gameObject.activeInHierarchy ? "it is hidden"
            : !button.interactable ? "it is disabled" : null;
        if (why != null) return $"can't click {name}: {why}";
        button.onClick.Invoke();
        Engine.Frame(Step);
        return null;
    }

    public static string Key(string name)
    {
        if (!Enum.TryParse(name, out KeyCode key)) return $"no key {name}: {string.Join(", ", Enum.GetNames<KeyCode>())}";
        Input.Press(key);
        Engine.Frame(Step);
        return null;
    }

    public static void Wait(float seconds)
    {
        // Seconds are rounded to whole frames: wait 1 runs 10 frames, while wait 0.04 rounds to 0
        // and runs none, as does any negative value.
        for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Engine.Frame(Step);
    }

    public static string Screen()
    {
        var lines = new List<string> { $"[{Engine.scene}]" };
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var shows = Shows(o).Where(s => s != null).ToList();
            var t = o.transform;
            // Only values that differ from the defaults are listed; the test uses the local
            // offset, but the printed position is the world one.
            if (t.localPosition != default) shows.Add($"position {t.position}");
            if (t.localScale != new Vector3(1, 1, 1)) shows.Add($"scale {t.localScale}");
            if (t.rotation != Quaternion.identity) shows.Add($"rotation {t.rotation}");
            lines.Add($"{Path(o)}: {string.Join(", ", shows)}");
        }
        return string.Join("\n", lines) + "\n";
    }

    static IEnumerable<string> Shows(GameObject o) => new Component[]
    {
        o.GetComponent<Text>(), o.GetComponent<Image>(), o.GetComponent<Button>(), o.GetComponent<AudioSource>(),
        o.GetComponent<VideoPlayer>(), o.GetComponent<Animator>(),
    }.Select(c => c switch
    {
        Text text => $"text \"{text.text}\"",
        Image image => $"sprite {image.sprite?.name ?? "none"}",
        Button button => button.interactable ? "button" : "button (disabled)",
        AudioSource a => $"audio {a.clip?.name} {(a.isPlaying ? "playing" : "stopped")} volume {a.volume} pitch {a.pitch}{(a.loop ? " loop" : "")}",
        VideoPlayer video => $"video {video.clip?.name}",
        Animator animator => $"animator{string.Concat(animator.values.Select(v => $" {v.Key}={v.Value}"))} (rate {animator.speed})",
        _ => null,
    });

    static string Path(GameObject o) => o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;
}
