// The host: plays the engine's part. It builds each scene's objects (Scenes.cs), runs frames at 30 a
// second in the engine's order, and passes on taps, keys, collisions and sprite clips' events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class Host
{
	public string scene;

	private readonly HashSet<GameObject> awoken = new HashSet<GameObject>();
	private readonly HashSet<GameObject> started = new HashSet<GameObject>();

	public Host()
	{
		GameObject.live.Clear();
		Object.delayed.Clear();
		AndroidJNI.calls.Clear();
		exSpriteAnimation.started.Clear();
		Input.multiTouchEnabled = false;
		AndroidJNI.activityClass = "com/eltania/game/bmxriderhero/UnityActive";
		for (int n = 0; n < 12; n++)
		{
			int level = n;
			scenes.Add("Level" + n, () => Level(level));
		}
		Application.LoadLevel(0);
		Run(1);
	}

	// One frame: time advances and the last frame's local JNI references are gone; Awake once, Start
	// before the first Update; Update, FixedUpdate, OnGUI twice; due destroys; then a requested load.
	// True when a scene was loaded.
	private bool Step()
	{
		AndroidJNI.DropLocalRefs();
		Time.deltaTime = 1f / 30;
		Time.time += Time.deltaTime;
		GUI.drawn.Clear();
		List<GameObject> objects = GameObject.live.Where(go => go.active).ToList();
		foreach (GameObject go in objects)
		{
			if (awoken.Add(go))
				go.SendMessage("Awake");
		}
		foreach (GameObject go in objects)
		{
			if (!started.Add(go))
				continue;
			foreach (Component c in go.components.ToArray())
			{
				MethodInfo start = c.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				IEnumerator routine = start == null ? null : start.Invoke(c, null) as IEnumerator;
				while (routine != null && routine.MoveNext())
				{
				}
			}
		}
		string[] messages = { "Update", "FixedUpdate", "OnGUI", "OnGUI" };
		for (int m = 0; m < messages.Length; m++)
		{
			// The first OnGUI is the layout pass, the second the repaint pass.
			Event.current.type = m == 2 ? EventType.Layout : EventType.Repaint;
			foreach (GameObject go in objects.Where(GameObject.live.Contains))
				go.SendMessage(messages[m]);
		}
		GUI.tap = null;
		Input.keyDown = KeyCode.None;
		foreach (KeyValuePair<Object, float> due in Object.delayed.Where(d => d.Value <= Time.time).ToList())
		{
			Object.delayed.Remove(due);
			Object.DestroyImmediate(due.Key);
		}
		object requested = Application.requested;
		if (requested == null)
			return false;
		Application.requested = null;
		string name = requested is int ? Order[(int)requested] : (string)requested;
		Action build;
		if (!scenes.TryGetValue(name, out build))
			throw new ArgumentException("no scene named '" + name + "'");
		foreach (GameObject go in GameObject.live.Where(go => !go.kept).ToList())
			Object.DestroyImmediate(go);
		scene = name;
		build();
		return true;
	}

	// Runs the frames, then more until no scene is loading, so the last one drawn is on screen.
	public void Run(int frames)
	{
		bool loaded = false;
		for (int i = 0; i < frames || loaded; i++)
			loaded = Step();
	}

	public string Do(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The command's own frame, and one that draws its result.
		int frames = 2;
		switch (w[0])
		{
		case "tap":
			GUI.tap = w[1].Contains('#') ? w[1] : w[1] + "#1";
			break;
		case "back":
			Input.keyDown = KeyCode.Escape;
			break;
		case "wait":
			frames = (int)Math.Round(Number(w[1]) * 30);
			break;
		case "move":
			Transform t = Find(w[1]).transform;
			t.position = new Vector3(Number(w[2]), Number(w[3]), t.position.z);
			if (w.Length > 4)
				t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, Number(w[4]));
			if (w.Length > 6)
				t.rigidbody.velocity = new Vector3(Number(w[5]), Number(w[6]), t.rigidbody.velocity.z);
			break;
		case "ground":
			foreach (string wheel in new[] { "front", "back" })
				Find(wheel).GetComponent<WheelCollider>().isGrounded = w[1] == "on";
			break;
		case "touch":
			GameObject role = Find("Role"), other = Find(w[1]);
			role.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
			other.SendMessage("OnTriggerEnter", role.GetComponent<Collider>());
			break;
		case "hit":
			Find("Role").SendMessage("OnCollisionEnter", new Collision { gameObject = Find(w[1]) });
			break;
		case "send":
			Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
			break;
		case "open":
			Application.LoadLevel(w[1]);
			break;
		default:
			throw new ArgumentException("unknown command '" + w[0] + "'");
		}
		Run(frames);
		return Report();
	}

	// The scene, what the last frame drew (buttons in brackets), and the clips started and the
	// activity calls made since the last report.
	public string Report()
	{
		string report = "scene: " + scene
			+ "\ngui: " + string.Join(" ", GUI.drawn.Select(d => d.kind == "Button" ? "[" + d.style + (d.texture == null ? "" : ":" + d.texture) + "]" : d.texture ?? d.style))
			+ "\nclips: " + string.Join(" ", exSpriteAnimation.started)
			+ "\ncalls: " + string.Join(" ", AndroidJNI.calls);
		exSpriteAnimation.started.Clear();
		AndroidJNI.calls.Clear();
		return report;
	}

	private static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			throw new ArgumentException("no object named '" + name + "'");
		return go;
	}

	private static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
