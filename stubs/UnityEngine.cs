// A stand-in for the Unity engine (not served, not rebuilt): what the scripts call, and Player, the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;
	public static readonly Vector3 left = new(-1, 0, 0), right = new(1, 0, 0), down = new(0, -1, 0);

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public struct Rect { public Rect(float x, float y, float width, float height) { } }
public struct Ray { public Vector3 origin; }
public struct RaycastHit { public Collider collider; }
public struct Touch { public Vector3 position; public TouchPhase phase; }
public enum TouchPhase { Began }
public class GUIStyle { }
public class Gyroscope { public bool enabled; }
public static class Time { public static float deltaTime; }

public static class Mathf
{
	public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
	static readonly System.Random generator = new();

	public static int Range(int min, int max) => generator.Next(min, max);
}

public class Object
{
	public string name;

	public static Object Instantiate(Object original)
	{
		var source = (GameObject)original;
		var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
		copy.transform.position = source.transform.position;
		source.components.ForEach(c => copy.Attach((Component)c.MemberwiseClone()));
		return copy;
	}
}

public class GameObject : Object
{
	internal readonly List<Component> components = new();
	public readonly Transform transform = new();
	public string tag = "Untagged";
	public bool activeSelf = true;

	public GameObject(string name) { this.name = name; Player.Scene.Add(this); }

	public Rigidbody rigidbody => GetComponent<Rigidbody>();

	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T AddComponent<T>() where T : Component, new() => Attach(new T());

	internal T Attach<T>(T component) where T : Component
	{
		component.gameObject = this;
		components.Add(component);
		return component;
	}
}

public class Transform
{
	public Vector3 position;

	public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component { }
public class Collider : Component { }

// a unit mass without gravity
public class Rigidbody : Component
{
	public Vector3 velocity;

	public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
	/// <summary>
	/// Velocity is applied once per frame with Time.deltaTime, unlike Unity, which integrates
	/// physics in fixed steps.
	/// </summary>
	void Update() => transform.position += velocity * Time.deltaTime;
}

public static class Input
{
	public static Vector3 acceleration;
	public static Touch[] touches = [];
	public static readonly Gyroscope gyro = new();

	public static int touchCount => touches.Length;
	public static Touch GetTouch(int index) => touches[index];
}

// a 720 x 1280 screen, 128 pixels to a unit, the origin at its centre
public class Camera
{
	public static readonly Camera main = new();

	public Ray ScreenPointToRay(Vector3 point) => new Ray { origin = new((point.x - 360) / 128, (point.y - 640) / 128, 0) };
	public Vector3 WorldToScreenPoint(Vector3 point) => new(point.x * 128 + 360, point.y * 128 + 640, 0);
}

public static class Physics
{
	// hits a unit square about an active object with a Collider
	public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
	{
		// The distance is ignored and the ray has no direction, whereas Unity tests colliders
		// along the ray up to that distance.
		hit.collider = Player.Scene.Where(o => o.activeSelf && Math.Abs(o.transform.position.x - ray.origin.x) <= .5f
			&& Math.Abs(o.transform.position.y - ray.origin.y) <= .5f).Select(o => o.GetComponent<Collider>()).FirstOrDefault(c => c != null);
		return hit.collider != null;
	}
}

public static class GUI
{
	/// <summary>
	/// Position and style are ignored and the text goes to standard output, unlike Unity, which
	/// draws the label on screen.
	/// </summary>
	public static void Label(Rect position, string text, GUIStyle style) => Console.WriteLine(text);
}

public static class PlayerPrefs
{
	public static int GetInt(string key) => File.Exists("PlayerPrefs." + key) ? int.Parse(File.ReadAllText("PlayerPrefs." + key)) : 0;
	public static void SetInt(string key, int value) => File.WriteAllText("PlayerPrefs." + key, value.ToString());
}

public static class Player
{
	public static readonly List<GameObject> Scene = new();
	static readonly HashSet<Component> started = new();

	public static void Frame(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		foreach (var component in Components())
		{
			if (started.Add(component))
			{
				Call(component, "Start");
			}
			Call(component, "Update");
		}
	}

	public static void Draw()
	{
		foreach (var component in Components())
		{
			Call(component, "OnGUI");
		}
	}

	static IEnumerable<Component> Components()
	{
		return Scene.ToList().SelectMany(o => o.components).Where(c => c.gameObject.activeSelf);
	}

	// private, and maybe in a base class
	static void Call(Component component, string method)
	{
		for (var type = component.GetType(); type != null; type = type.BaseType)
		{
			// Only non-public methods are found, so a public Start or Update is never called here,
			// unlike Unity, which calls them either way.
			var found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (found != null)
			{
				found.Invoke(component, null);
				return;
			}
		}
	}
}
