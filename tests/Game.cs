using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Drives the example's scenes as its loop does: the host's input, contacts and frames.
static class Game
{
    // Loads a scene afresh, with what the engine and the scripts keep between tests reset.
    public static void Load(int buildIndex)
    {
        GameObject music = GameObject.Find("Music Player");
        if (music) UnityEngine.Object.Destroy(music);
        typeof(MusicManager).GetField("exists", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        foreach (KeyCode key in Enum.GetValues<KeyCode>()) Input.SetKey(key, false);
        Input.SetButton("Fire2", false);
        foreach (string axis in new[] { "Horizontal", "Mouse X", "Mouse Y" }) Input.SetAxis(axis, 0);
        Scenes.Hook();
        SceneManager.LoadScene(buildIndex);
        Engine.Frame(0.02f);
        Time.time = Time.frameCount = 0;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        UnityEngine.Random.InitState(1);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(0.02f);
    }

    // What the action prints: logs, and clips played.
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static GameObject Player => GameObject.FindWithTag("Player");
    public static PlayerMovement Movement => Player.GetComponent<PlayerMovement>();
    public static void Click(string button) => Find<Button>(button).onClick.Invoke();

    public static void Enter(string a, string b)
    {
        GameObject first = GameObject.Find(a), second = GameObject.Find(b);
        first.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
        second.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
    }

    public static T Get<T>(object script, string field) => (T)script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script);

    // Lands and takes the jump pad; 0.4 s into the jump, when the plunger can be fired, it looks
    // down at the building ahead.
    public static void Jump()
    {
        Load(1);
        Frames(1);
        Player.GetComponent<CharacterController>().isGrounded = true;
        Frames(1);
        Player.GetComponent<CharacterController>().isGrounded = false;
        Enter("Player", "Jump Pad");
        Frames(23);
        Movement.cameraTransform.Rotate(20, 0, 0);
    }

    public static GameObject FirePlunger()
    {
        Jump();
        Input.SetKey(KeyCode.Mouse0, true);
        Frames(1);
        return GameObject.Find("Plunger(Clone)");
    }
}
