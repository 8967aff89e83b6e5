/*
 * Each typed line becomes one action: the first word picks the command and the rest of the line,
 * trimmed, is its argument. Run returns the text to print, or an empty string when there is
 * nothing to report. Commands that act on objects find them by exact name among
 * Host.ActiveObjects, so objects that are not active cannot be hit. "show" writes the visible
 * state of those same objects, then empties Host.TakeRecord.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using EasyMobile;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The host's typed commands, one a line: each runs frames or sends input the way the engine would,
/// and answers with what it printed.
/// </summary>
public static class Commands
{
    /// <summary>
    /// One sixtieth of a second; a key press is followed by two such steps, 1/30 s in all.
    /// </summary>
    const float Frame = 1f / 60f;

    public static string Run(string line)
    {
        // With a count of 2 the argument keeps its inner spaces, so "mouse 10 20" gives "mouse"
        // and "10 20". A blank line splits into no words and returns an empty string.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // Parsing uses the invariant culture, so "0.5" reads the same in any locale. A
                // malformed number throws out of Run.
                Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return "";
            case "click":
                // Objects with this name but no Button are skipped, and the first one that has a
                // Button is used.
                Button button = Active(arg).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
                if (button == null) return $"no active button {arg}";
                // A button that is not interactable is reported by name, and its listeners are not
                // invoked.
                if (!button.interactable) return $"button {arg} is not interactable";
                button.onClick.Invoke();
                return "";
            case "key":
                // Enum.Parse throws on a name that is not a KeyCode member. The two steps give
                // scripts frames in which to read the press.
                Host.PressKey(Enum.Parse<KeyCode>(arg));
                Host.Step(Frame);
                Host.Step(Frame);
                return "";
            case "down":
            case "up":
                // Unlike click, down and up take the first active object with the name, whatever
                // components it has.
                GameObject target = Active(arg).FirstOrDefault();
                if (target == null) return $"no active object {arg}";
                if (words[0] == "down") Host.PointerDown(target);
                else Host.PointerUp(target);
                return "";
            case "mouse":
                // The argument must hold two numbers separated by one space. With fewer than two
                // the indexing throws, and any numbers past the second are ignored.
                float[] xy = arg.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                Input.mousePosition = new Vector3(xy[0], xy[1], 0);
                return "";
            case "enter":
            case "exit":
                return Trigger(words[0] == "enter", arg);
            case "focus":
                // Only "1" gives focus; any other argument, empty included, takes it away.
                Host.Focus(arg == "1");
                return "";
            case "alert":
                if (NativeUI.AlertPopup.Current == null) return "no alert open";
                // Throws FormatException when the argument is not an integer.
                NativeUI.AlertPopup.Current.Answer(int.Parse(arg));
                return "";
            case "show":
                return Show();
            default:
                return $"unknown command {words[0]}";
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive.
    /// </summary>
    static IEnumerable<GameObject> Active(string name) => Host.ActiveObjects.Where(g => g.name == name);

    /// <summary>The physics engine's part: the player's collider meets the nearest trigger of that name.</summary>
    static string Trigger(bool enter, string name)
    {
        if (Player.instance == null) return "no player";
        Vector3 at = Player.instance.transform.position;
        // Exit also accepts a disabled collider, so a trigger switched off while the player is
        // inside it can still be left. Ties in distance keep ActiveObjects order, because OrderBy
        // is stable.
        Collider trigger = Active(name).Select(g => g.GetComponent<Collider>())
            .Where(c => c != null && (c.enabled || !enter))
            .OrderBy(c => Vector3.Distance(c.transform.position, at)).FirstOrDefault();
        if (trigger == null) return $"no active trigger {name}";
        Collider player = Player.instance.GetComponent<Collider>();
        if (enter) Host.TriggerEnter(player, trigger);
        else Host.TriggerExit(player, trigger);
        return "";
    }

    /// <summary>The screen as text, then what services recorded since the last show.</summary>
    static string Show()
    {
        var screen = new StringBuilder($"--- scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}\n");
        foreach (GameObject go in Host.ActiveObjects)
        {
            Text text = go.GetComponent<Text>();
            // Newlines become " / " so that each entry stays on one output line.
            if (text != null && text.enabled) screen.Append($"{go.name}: {text.text.Replace("\n", " / ")}\n");
            Image image = go.GetComponent<Image>();
            // A filled image prints its fill with two decimals, for example 0.5 as "bar 0.50".
            // Otherwise the sprite's name is printed, and an image with neither prints nothing.
            if (image != null && image.filled) screen.Append($"{go.name}: bar {image.fillAmount:F2}\n");
            else if (image != null && image.sprite != null) screen.Append($"{go.name}: [{image.sprite.name}]\n");
            ScrollRect scroll = go.GetComponent<ScrollRect>();
            if (scroll != null && scroll.enabled) screen.Append($"{go.name}: scroll {scroll.verticalNormalizedPosition:F2}\n");
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.lastTrigger != null) screen.Append($"{go.name}: animator {animator.State}\n");
            if (go.GetComponent<PlatformCoins>() != null)
                screen.Append($"{go.name} at z {go.transform.position.z:F0}" + string.Concat(go.transform.Cast<Transform>()
                    .Where(t => t.CompareTag("Obstacle")).Select(t => $", {t.name} {t.localPosition}" +
                    (t.GetComponent<Rigidbody>()?.isKinematic == false ? " falling" : ""))) + "\n");
        }
        AudioManager audio = AudioManager.instance;
        if (audio != null) screen.Append($"music volume {audio.music.volume:F2}, last sound {Host.LastSound ?? "-"}\n");
        if (Player.instance != null)
            screen.Append($"player z {Player.instance.transform.position.z:F1}, speed {Player.instance.currentSpeed:F1}, {Player.instance.GetComponent<Animator>().State}\n");
        if (Advertisement.Banner.Showing != null) screen.Append($"banner {Advertisement.Banner.Showing}\n");
        screen.Append($"timeScale {Time.timeScale:F3}\n");
        foreach (string record in Host.TakeRecord()) screen.Append(record.Replace("\n", " / ")).Append('\n');
        // The trailing newline is dropped because Program prints the result with WriteLine.
        return screen.ToString().TrimEnd('\n');
    }
}
