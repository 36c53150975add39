// A stand-in for the Unity engine: only what the game's scripts and its host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Unity's Destroy also takes a component and removes only that component; this stub casts to
    /// GameObject, so passing a component throws InvalidCastException.
    /// </summary>
    public static void Destroy(Object obj) => SceneManager.destroyed.Add((GameObject)obj);

    public static GameObject Instantiate(GameObject original) => original.Copy(original.name + "(Clone)");

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        Transform copy = Instantiate(original).transform;
        (copy.position, copy.rotation) = (position, rotation);
        return copy.gameObject;
    }
}

public class GameObject : Object
{
    public string tag;
    public Transform transform;
    public bool activeSelf { get; private set; } = true;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// By default Unity logs an error when no component has the method; this stub silently skips
    /// components without it.
    /// </summary>
    public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call(methodName, value));

    public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

    internal GameObject Copy(string copyName)
    {
        GameObject copy = (GameObject)MemberwiseClone();
        copy.name = copyName;
        copy.components = components.Select(c => c.CopyFor(copy)).ToList();
        copy.transform = copy.GetComponent<Transform>();
        SceneManager.objects.Add(copy);
        copy.transform.children = transform.children.Select(c => c.gameObject.Copy(c.gameObject.name).transform).ToList();
        return copy;
    }

    internal void Remove()
    {
        SceneManager.objects.Remove(this);
        transform.children.ForEach(c => c.gameObject.Remove());
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyFor(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal void Call(string methodName, object value = null)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
    }
}

public class Collider : Component
{
}

public class Collision
{
}

public class Transform : Component
{
    public Quaternion rotation;
    public List<Transform> children = new();
    private Vector3 place;

    public Vector3 position
    {
        get => place;
        set
        {
            children.ForEach(c => c.position += value - place);
            place = value;
        }
    }

    public Transform GetChild(int index) => children[index];

    public void Translate(Vector3 translation) => position += rotation * translation;

    public void Translate(float x, float y, float z) => Translate(new(x, y, z));
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float maxAngularVelocity = 7;
    private Vector3 change;

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => change += mode == ForceMode.Impulse ? force : force * Time.deltaTime;

    internal void Step()
    {
        velocity += change + Physics.gravity * Time.deltaTime;
        change = default;
        transform.position += velocity * Time.deltaTime;
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => new(0, -1, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) => vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    private Vector3 euler;

    public static Quaternion identity => default;

    public static Quaternion Euler(float x, float y, float z) => new() { euler = new(x, y, z) };

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        (v.x, v.y) = Turn(v.x, v.y, q.euler.z);
        (v.y, v.z) = Turn(v.y, v.z, q.euler.x);
        (v.z, v.x) = Turn(v.z, v.x, q.euler.y);
        return v;
    }

    static (float, float) Turn(float a, float b, float degrees)
    {
        double r = degrees * Math.PI / 180;
        return ((float)(a * Math.Cos(r) - b * Math.Sin(r)), (float)(a * Math.Sin(r) + b * Math.Cos(r)));
    }
}

public static class Physics
{
    public static Vector3 gravity = new(0, -9.81f, 0);
}

public static class Time
{
    /// <summary>
    /// Unity's deltaTime changes from frame to frame; here it is fixed at 0.02 seconds, so every
    /// frame advances time by the same step.
    /// </summary>
    public static float deltaTime = 0.02f;
    public static float time;
}

public static class Random
{
    static readonly System.Random generator = new();

    public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
}

public enum KeyCode
{
    Space, Return, Escape, LeftShift
}

public enum ForceMode
{
    Force, Impulse
}

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<KeyCode> keysDown = new();

    /// <summary>
    /// Unity throws ArgumentException for an axis that is not set up; this stub returns 0 for an
    /// unknown name.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

    /// <summary>
    /// Unity reads buttons from its input settings and throws for an undefined one; this stub knows
    /// only Jump, bound to Space, and returns false for any other name.
    /// </summary>
    public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);
}

public static class Application
{
    public static bool quitRequested;

    public static void Quit() => quitRequested = true;
}

public class SerializeField : Attribute
{
}
