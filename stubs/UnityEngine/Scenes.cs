// A stand-in for the Unity engine, not the engine: scene loading, the UI controls and the audio
// mixer. The host builds each scene when sceneLoaded is raised.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    // A scene asked for by name holds buildIndex -1; one asked for by index holds no name.
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = new Scene { buildIndex = sceneBuildIndex };
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = new Scene { name = sceneName, buildIndex = -1 };

        internal static void Raise(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    public class Button : Behaviour
    {
        public Image image;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            event Action handlers;

            public void AddListener(Action call) { handlers += call; }
            public void Invoke() => handlers?.Invoke();
        }
    }

    public class Slider : Behaviour
    {
        float current;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => current;
            // Unlike Unity's Slider, which clamps the value to minValue..maxValue, this stores any
            // float.
            set { if (value == current) return; current = value; onValueChanged.Invoke(value); }
        }

        public class SliderEvent
        {
            event Action<float> handlers;

            public void AddListener(Action<float> call) { handlers += call; }
            public void Invoke(float value) => handlers?.Invoke(value);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Accepts any name and returns true, unlike Unity, which returns false for a parameter the
        /// mixer doesn't expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
