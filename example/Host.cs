// The host's part: opens the menu, carries out typed taps, touches and waits, and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    public static void Start() {
        Scenes.Register();
        Engine.Open(0);
        Engine.Frame();
    }

    // Carries out one typed line; says why when it can't.
    public static string Do(string line) {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var n = new float[w.Length];
        bool numbers = w.Skip(1).Select((s, i) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out n[i + 1])).All(ok => ok);
        switch (w.FirstOrDefault()) {
            case "tap" when w.Length == 2: return Tap(w[1]);
            case "touch" when w.Length == 3 && numbers: Touch(n[1], n[2]); return null;
            case "lift" when w.Length == 1: Touch(); return null;
            case "wait" when w.Length == 2 && numbers && n[1] >= 0: Engine.Run(n[1]); return null;
        }
        return "can't do: " + line + " (tap NAME, touch X Y, lift, wait SECONDS)";
    }

    // Taps the active button NAME or flips the active toggle NAME, then runs a frame.
    public static string Tap(string name) {
        var named = Engine.Active().Where(g => g.name == name).ToList();
        Button button = named.Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b is not null);
        Toggle toggle = named.Select(g => g.GetComponent<Toggle>()).FirstOrDefault(t => t is not null);
        if (button is not null && !button.interactable) return name + " is not interactable";
        if (button is not null) button.onClick.Invoke();
        else if (toggle is not null) toggle.isOn = !toggle.isOn;
        else return "no active button or toggle " + name;
        Step();
        return null;
    }

    // Holds one finger at screen pixel x, y (none when no position is given), then runs a frame.
    public static void Touch(params float[] at) {
        Input.touches = at.Length == 2 ? new[] { new Touch { position = new Vector2(at[0], at[1]) } } : new Touch[0];
        Step();
    }

    // Runs a frame, and one more when that frame replaced the scene (its first object is then gone), so that
    // the new scene has started.
    static void Step() {
        GameObject first = Engine.objects[0];
        Engine.Frame();
        if (first == null) Engine.Frame();
    }

    public static string Show() {
        var s = new StringBuilder("----\n");
        var active = Engine.Active();
        foreach (GameObject g in active) {
            if (g.GetComponent<Text>() is Text t && t.enabled) s.AppendLine(g.name + ": " + t.text);
            if (g.GetComponent<Button>() is Button b) s.AppendLine("[" + g.name + "]" + (b.interactable ? "" : " (not interactable)"));
            if (g.GetComponent<Toggle>() is Toggle o) s.AppendLine(g.name + ": " + (o.isOn ? "on" : "off"));
            if (g.GetComponent<Image>() is Image i && i.enabled && (i.type == Image.Type.Filled || i.sprite is not null))
                s.AppendLine(g.name + ": " + (i.type == Image.Type.Filled ? "fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : i.sprite.name));
        }
        foreach (string label in GUI.labels) s.AppendLine("label: " + label);
        foreach (var kind in active.Where(g => !OnCanvas(g.transform) && (g.GetComponent<MonoBehaviour>() is not null || g.GetComponent<Rigidbody2D>() is not null))
                     .GroupBy(g => g.name))
            s.AppendLine(kind.Key + ": " + string.Join(" ", kind.Select(g => g.transform.position)));
        if (AudioSource.played.Count > 0) s.AppendLine("sounds: " + string.Join(", ", AudioSource.played));
        AudioSource.played.Clear();
        return s.ToString();
    }

    static bool OnCanvas(Transform t) => t is not null && (t.GetComponent<Canvas>() is not null || OnCanvas(t.parent));
}
