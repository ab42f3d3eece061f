// The start: does the host's part. It opens the title scene, then plays one frame
// (Engine.Frame(0.02f)) per line of standard input and prints the state after each frame.
// A line "N: items" plays the items N frames. Items, comma-separated: a KeyCode name is a key
// held (Mouse0, R, Escape); `Axis=value` an axis (Horizontal=1, Mouse X=20); `grounded` the
// player's controller on ground; `A>B` object A entering B's trigger; `click Name` a button's
// onClick; `slide Name=value` a slider's value; another word a button held (Fire2).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Hook();
Scenes.Open(new Scene { buildIndex = 0 });
var releases = new List<Action>();
string line;
while (!Scenes.quit && (line = Console.ReadLine()) != null)
{
    int colon = line.IndexOf(':'), repeat = 1;
    if (colon > 0 && int.TryParse(line[..colon], out repeat)) line = line[(colon + 1)..];
    else repeat = 1;
    for (int i = 0; i < repeat && !Scenes.quit; i++)
    {
        releases.ForEach(release => release());
        releases.Clear();
        foreach (string item in line.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0)) Apply(item);
        Engine.Frame(0.02f);
        Console.WriteLine(State());
    }
}

GameObject Named(string name)
{
    GameObject go = GameObject.Find(name.Trim());
    if (!go) Console.WriteLine("no " + name.Trim() + " in the scene");
    return go;
}

void Apply(string item)
{
    string[] pair = item.Split('=', 2);
    if (item.StartsWith("click "))
    {
        Named(item[6..])?.GetComponent<Button>()?.onClick.Invoke();
    }
    else if (item.StartsWith("slide ") && pair.Length == 2)
    {
        Slider slider = Named(pair[0][6..])?.GetComponent<Slider>();
        if (slider) slider.value = float.Parse(pair[1], CultureInfo.InvariantCulture);
    }
    else if (item.Contains('>'))
    {
        string[] names = item.Split('>', 2);
        GameObject a = Named(names[0]), b = Named(names[1]);
        if (!a || !b) return;
        a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
    }
    else if (pair.Length == 2)
    {
        Input.SetAxis(pair[0], float.Parse(pair[1], CultureInfo.InvariantCulture));
        releases.Add(() => Input.SetAxis(pair[0], 0));
    }
    else if (item == "grounded")
    {
        var controller = GameObject.FindWithTag("Player")?.GetComponent<CharacterController>();
        if (!controller) { Console.WriteLine("no player in the scene"); return; }
        controller.isGrounded = true;
        releases.Add(() => controller.isGrounded = false);
    }
    else if (Enum.TryParse(item, out KeyCode key))
    {
        Input.SetKey(key, true);
        releases.Add(() => Input.SetKey(key, false));
    }
    else
    {
        Input.SetButton(item, true);
        releases.Add(() => Input.SetButton(item, false));
    }
}

string State()
{
    var menu = GameObject.Find("Menu")?.GetComponent<TitleScreenBehavior>();
    GameObject player = GameObject.FindWithTag("Player");
    if (menu)
    {
        GameObject.Find("Volume").GetComponent<SetVolume>().mixer.GetFloat("MasterVol", out float volume);
        return FormattableString.Invariant($"{Time.frameCount} title: play button {(menu.playButton.enabled ? "shown" : "hidden")}, music {(menu.Audio.isPlaying ? "playing" : "stopped")}, MasterVol {volume:F2} dB");
    }
    if (!player) return Time.frameCount + " (no scene)";
    var movement = player.GetComponent<PlayerMovement>();
    return FormattableString.Invariant($"{Time.frameCount} MainScene: {movement.gameState} at {player.transform.position}, {movement.scoreText.text}, timeScale {Time.timeScale:F2}, slow power {player.GetComponent<TimeSlow>().timeSlowPower:F1}");
}
