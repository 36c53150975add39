/*
 * Builds the SampleScene objects, wires the scripts' private fields by reflection, and registers
 * that builder so a scene load can rebuild it. Main reads console lines. Run turns each line into
 * axis values, pressed keys and optional trigger or collision messages, then advances
 * SceneManager.Frame the requested number of times. Screen then prints every active object. All of
 * this goes through static state in Input, Time and SceneManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the Unity engine's part: builds SampleScene and runs frames from typed lines.
public static class Play
{
    /// <summary>
    /// Command words are matched exactly, so "Jump" or "JUMP" presses nothing.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new()
    {
        ["jump"] = KeyCode.Space, ["shift"] = KeyCode.LeftShift, ["enter"] = KeyCode.Return, ["escape"] = KeyCode.Escape
    };

    public static void Main()
    {
        Load();
        string line;
        // Stops when a script calls Application.Quit, or when ReadLine gives null at end of input.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Load()
    {
        // Frame clears the object list before calling this builder, so the builder must recreate
        // every object itself.
        SceneManager.builders["SampleScene"] = BuildSampleScene;
        BuildSampleScene();
    }

    static void BuildSampleScene()
    {
        Add("GameController").AddComponent<GameControl>();
        GameObject ball = Solid("Player", 0, 1, 0);
        ball.tag = "Player";
        ball.AddComponent<Rigidbody>();
        Pmovement movement = ball.AddComponent<Pmovement>();
        (movement.speed, movement.maxSpeed, movement.jumpPower) = (10, 10, 5);
        ball.AddComponent<BallController>();
        Add("Main Camera", 0, 4, -8).AddComponent<CameraController>().player = ball;

        Text coinText = Add("CoinText").AddComponent<Text>();
        Set(coinText.gameObject.AddComponent<CoinDisplay>(), "coinText", coinText);
        GameObject countdown = Add("Countdown");
        countdown.AddComponent<Text>();
        GameStart start = countdown.AddComponent<GameStart>();
        Set(start, "startPlatform1", Solid("StartPlatform1"));
        Set(start, "startPlatform2", Solid("StartPlatform2", 0, 0, 5));
        Text over = Add("GameOverText").AddComponent<Text>();
        over.enabled = false;
        for (int i = 1; i <= 3; i++)
        {
            // Coins go to x = 8 * (i - 2) and z = 10 * i, giving (-8, 1, 10), (0, 1, 20) and (8,
            // 1, 30).
            Solid("Coin" + i, 8 * (i - 2), 1, 10 * i).AddComponent<Coin>();
        }
        GameEnd end = Solid("End", 0, 0, 200).AddComponent<GameEnd>();
        Set(end, "over", over);
        Set(end, "coins", coinText);

        // Prefabs are made with new rather than Add, so they stay out of SceneManager.objects and
        // get no frames. Only copies made by Instantiate join the scene, together with copies of
        // their inactive Obstacle children.
        GameObject[] prefabs = new GameObject[3];
        for (int i = 0; i < prefabs.Length; i++)
        {
            prefabs[i] = new("Platform" + (i + 1));
            prefabs[i].AddComponent<Collider>();
            prefabs[i].AddComponent<PlatformMovementScript>();
            for (int j = 0; j < 2; j++)
            {
                GameObject obstacle = new("Obstacle");
                obstacle.SetActive(false);
                prefabs[i].transform.children.Add(obstacle.transform);
            }
        }
        Set(Add("LaneSpawner", 0, 0, 60).AddComponent<PlatformSpawn2>(), "platforms", prefabs);
        Set(Add("PlatformSpawner", 0, 0, 80).AddComponent<PlatformSpawnScript>(), "platforms", prefabs);
        Solid("Despawner", 0, 0, -20).AddComponent<PlatformDespawner>();
    }

    static GameObject Add(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new(name);
        obj.transform.position = new(x, y, z);
        SceneManager.objects.Add(obj);
        return obj;
    }

    static GameObject Solid(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = Add(name, x, y, z);
        obj.AddComponent<Collider>();
        return obj;
    }

    /// <summary>
    /// Looks up a non-public instance field by its exact name. A wrong or public name makes
    /// GetField return null, and the call then throws NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public static void Run(string line)
    {
        List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        // A leading integer is the frame count; otherwise one frame runs. "20 right up" runs 20
        // frames and "land" runs 1. A count of 0 runs none, so pressed keys wait in Input.keysDown
        // for the next frame.
        int frames = int.TryParse(words.FirstOrDefault(), out int count) ? count : 1;
        Input.axes["Horizontal"] = (words.Contains("right") ? 1 : 0) - (words.Contains("left") ? 1 : 0);
        Input.axes["Vertical"] = (words.Contains("up") ? 1 : 0) - (words.Contains("down") ? 1 : 0);
        // Frame clears keysDown after its first frame, so a key counts as pressed only once per
        // line, whatever the frame count.
        Input.keysDown.UnionWith(keys.Where(k => words.Contains(k.Key)).Select(k => k.Value));

        Action contacts = null;
        GameObject ball = GameObject.Find("Player");
        int touch = words.IndexOf("touch");
        GameObject trigger = touch < 0 ? null : GameObject.Find(words.ElementAtOrDefault(touch + 1));
        Collider other = (touch + 2 < words.Count ? GameObject.Find(words[touch + 2]) : ball)?.GetComponent<Collider>();
        if (trigger != null && other != null)
        {
            contacts += () => trigger.SendMessage("OnTriggerEnter", other);
        }
        if (words.Contains("land") && ball != null)
        {
            contacts += () => ball.SendMessage("OnCollisionEnter", new Collision());
        }
        for (int i = 0; i < frames && !Application.quitRequested; i++)
        {
            SceneManager.Frame(contacts);
            contacts = null;
        }
    }

    public static string Screen()
    {
        List<string> lines = new() { $"time {Time.time:F2}, gravity {Physics.gravity}" };
        foreach (GameObject obj in SceneManager.objects.Where(o => o.activeSelf))
        {
            Rigidbody body = obj.GetComponent<Rigidbody>();
            Text text = obj.GetComponent<Text>();
            // Velocity appears only for objects with a Rigidbody, and text only while the Text is
            // enabled. Newlines print as " / ", as in "Starting in / 5".
            lines.Add($"  {obj.name} {obj.transform.position}" + (body == null ? "" : $", velocity {body.velocity}") + (text?.enabled == true ? $": {text.text?.Replace("\n", " / ")}" : ""));
        }
        return string.Join("\n", lines);
    }
}
