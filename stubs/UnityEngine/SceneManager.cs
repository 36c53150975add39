// A stand-in for the Unity engine: the scene and its frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static List<GameObject> objects = new();
    public static Dictionary<string, Action> builders = new();
    internal static List<GameObject> destroyed = new();
    static HashSet<MonoBehaviour> started = new();
    static string next;

    public static void LoadScene(string sceneName) => next = sceneName;

    /// <summary>
    /// Unity also calls Awake and may run FixedUpdate zero or several times a frame; here each
    /// frame runs FixedUpdate, Update and LateUpdate once.
    /// </summary>
    public static void Frame(Action contacts = null)
    {
        List<Component> components = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
        List<MonoBehaviour> scripts = components.OfType<MonoBehaviour>().ToList();
        Run(scripts, "Start");
        Run(scripts, "FixedUpdate");
        components.OfType<Rigidbody>().ToList().ForEach(b => b.Step());
        contacts?.Invoke();
        Run(scripts, "Update");
        Run(scripts, "LateUpdate");
        destroyed.ForEach(o => o.Remove());
        destroyed.Clear();
        Input.keysDown.Clear();
        Time.time += Time.deltaTime;
        if (next != null)
        {
            objects.Clear();
            builders[next]();
            next = null;
        }
    }

    static void Run(List<MonoBehaviour> scripts, string method)
    {
        foreach (MonoBehaviour script in scripts.Where(s => s.enabled && (method != "Start" || started.Add(s))))
        {
            script.Call(method);
        }
    }
}
