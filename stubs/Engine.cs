// Stand-in for the Unity engine's player loop and services: Time, Application, Input, PlayerPrefs,
// JsonUtility and SceneManager, plus the host-facing part (Engine.RunFrame, Input.Hold/Release,
// PlayerPrefs.UseFile, SceneManager.AddScene) that a host program drives in Unity's place.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static bool inFrame;

        /// <summary>Host: runs one frame of 1/60 s; input, such as a UI click, is handled before the updates.</summary>
        public static void RunFrame(Action input = null)
        {
            inFrame = true;
            try
            {
                Physics2D.Step();
                input?.Invoke();
                List<MonoBehaviour> behaviours = GameObject.Active<MonoBehaviour>().ToList();
                foreach (MonoBehaviour b in behaviours.Where(b => Live(b) && !b.started))
                {
                    b.started = true;
                    b.Send("Start");
                }
                foreach (MonoBehaviour b in behaviours.Where(b => Live(b) && b.started))
                    b.Send("Update");
                foreach (MonoBehaviour b in GameObject.Active<MonoBehaviour>())
                    b.RunScheduled();
                Object.DestroyDue();
            }
            finally
            {
                Time.frameCount++;
                Time.now += Time.deltaTime;
                Input.EndFrame();
                inFrame = false;
            }
            SceneManager.LoadPending();
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
        public static float time => (float)now;
        /// <summary>
        /// Always 1/60 s times timeScale in this stub, where Unity measures each frame's real
        /// duration.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class Application
    {
        /// <summary>
        /// Stored but never read here; frames last 1/60 s whatever it holds.
        /// </summary>
        public static int targetFrameRate;
        public static int loadedLevel => SceneManager.buildIndex;
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }

    public enum KeyCode { S, UpArrow, RightArrow, LeftArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>Host: the key goes down, and GetKeyDown holds for the next frame.</summary>
        public static void Hold(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;

        /// <summary>Host: keeps the prefs in this file, reading what it holds.</summary>
        public static void UseFile(string file)
        {
            path = file;
            values.Clear();
            if (File.Exists(file))
                foreach (string[] pair in File.ReadAllLines(file).Select(l => l.Split('=')))
                    values[pair[0]] = int.Parse(pair[1]);
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            // Writes the file on every SetInt here, while Unity keeps changes in memory until Save
            // or quit.
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        public static void Save()
        {
            if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class JsonUtility
    {
        /// <summary>Sets the public fields that the JSON object names.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            var options = new JsonSerializerOptions { IncludeFields = true };
            foreach (KeyValuePair<string, JsonNode> p in JsonNode.Parse(json).AsObject())
            {
                // A key with no public field of that name makes SetValue throw on null here, where
                // Unity skips it; private SerializeField fields are never filled, unlike Unity.
                var field = objectToOverwrite.GetType().GetField(p.Key);
                field.SetValue(objectToOverwrite, p.Value.Deserialize(field.FieldType, options));
            }
            (objectToOverwrite as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scenes in build order; a load waits for the end of the frame that asks for it.</summary>
    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int pending = -1;
        public static int buildIndex { get; private set; } = -1;
        public static string sceneName => scenes[buildIndex].name;

        /// <summary>Host: registers the next scene in build order with the code that builds it.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>
        /// An unknown name gives index -1, so nothing loads and nothing is reported, where Unity
        /// logs an error.
        /// </summary>
        public static void LoadScene(string name) => LoadScene(scenes.FindIndex(s => s.name == name));

        public static void LoadScene(int index)
        {
            pending = index;
            if (!Engine.inFrame) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            buildIndex = pending;
            pending = -1;
            foreach (GameObject g in GameObject.roots.Where(g => !g.kept).ToList())
                Object.DestroyNow(g);
            GameObject.loading = true;
            try
            {
                scenes[buildIndex].build();
            }
            finally
            {
                GameObject.loading = false;
            }
            foreach (GameObject g in GameObject.roots.ToList())
                g.Wake();
        }
    }
}
