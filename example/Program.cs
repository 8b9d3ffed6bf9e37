// The host: does Unity's part. It loads a scene (Scene.cs), runs its frames and reads the player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// One simulated frame is a thirtieth of a second.
	/// </summary>
	const float frameTime = 1f / 30f;

	static void Main(string[] args)
	{
		// Invariant culture makes number parsing and printing use a dot on any machine locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length > 0 && args[0] == "CropTesting")
			Engine.loadScene(Scene.buildCropTesting);
		else
			Engine.loadScene(Scene.buildGame);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Repeated spaces are harmless; blank lines and lines starting with # are skipped.
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
				continue;
			if (w[0] == "quit")
				break;
			// A bad number or a missing argument prints "? " and the line, then reading continues.
			try
			{
				run(w);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("? " + line);
			}
		}
		Engine.quit();
	}

	static float f(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void run(string[] w)
	{
		switch (w[0])
		{
			// tap takes world x and z on the plane y = 0, while drag takes screen coordinates;
			// Began and Ended each get their own frame.
			case "tap":
				Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(f(w[1]), 0, f(w[2])));
				Input.mousePosition = p;
				touch(new Touch { position = p, phase = TouchPhase.Began });
				touch(new Touch { position = p, phase = TouchPhase.Ended });
				Input.setTouches();
				break;
			case "drag":
				Vector2 a = new Vector2(f(w[1]), f(w[2])), b = new Vector2(f(w[3]), f(w[4]));
				Input.mousePosition = a;
				touch(new Touch { position = a, phase = TouchPhase.Began });
				// The finger reaches b at i = 15, and Min(i, 15) holds it there with zero delta
				// for the last five Moved frames.
				for (int i = 1; i <= 20; i++)
				{
					Vector2 at = Vector2.Lerp(a, b, Mathf.Min(i, 15) / 15f);
					Vector2 delta = at - (Vector2)Input.mousePosition;
					Input.mousePosition = at;
					touch(new Touch { position = at, deltaPosition = delta, phase = TouchPhase.Moved });
				}
				touch(new Touch { position = b, phase = TouchPhase.Ended });
				Input.setTouches();
				break;
			case "pinch":
				Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
				// The fingers start 800 px apart around the screen centre and spread by w[1] px in
				// all: w[1] = 150 gives d = 10, so each finger moves 5 px per frame and they are
				// 950 px apart at i = 15.
				float d = f(w[1]) / 15f;
				for (int i = 0; i <= 15; i++)
				{
					Vector2 half = new Vector2(400 + d * i / 2f, 0), step = new Vector2(i == 0 ? 0 : d / 2f, 0);
					TouchPhase phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved;
					touch(new Touch { position = centre - half, deltaPosition = -step, phase = phase, fingerId = 0 },
						new Touch { position = centre + half, deltaPosition = step, phase = phase, fingerId = 1 });
				}
				Input.setTouches();
				frame();
				break;
			case "press":
				press(w[1]);
				break;
			case "wait":
				// Seconds are rounded to whole frames: 0.5 gives 15 frames.
				for (int n = Mathf.RoundToInt(f(w[1]) / frameTime); n > 0; n--)
					frame();
				break;
			case "show":
				if (w.Length > 1)
					showObject(string.Join(" ", w.Skip(1)));
				else
					foreach (Text text in all<Text>().Where(t => t.gameObject.activeInHierarchy))
						Console.WriteLine(path(text.transform) + ": " + text.text);
				Console.WriteLine(".");
				break;
			default:
				Console.WriteLine("? " + string.Join(" ", w));
				break;
		}
	}

	static void frame() => Engine.frame(frameTime);

	/// <summary>
	/// Each call advances one frame, so every touch phase lands in its own frame.
	/// </summary>
	static void touch(params Touch[] touches)
	{
		Input.setTouches(touches);
		frame();
	}

	static void press(string name)
	{
		// Matches by name or by path suffix, so "MoreDialog/Close" singles out one of several
		// Close buttons; the first active, enabled match wins.
		Component target = all<Selectable>().FirstOrDefault(s => s.gameObject.activeInHierarchy && s.enabled
			&& (s.name == name || path(s.transform).EndsWith("/" + name)));
		if (target == null)
		{
			Console.WriteLine("no active button " + name);
			return;
		}
		EventSystem.current.SetSelectedGameObject(target.gameObject);
		// Toggles are flipped; anything else is taken to be a Button.
		if (target is Toggle toggle)
			toggle.isOn = !toggle.isOn;
		else
			((Button)target).onClick.Invoke();
	}

	static void showObject(string name)
	{
		// The "/" prefix lets a full root path match too, e.g. "Canvas/MoneyDialog".
		foreach (Transform t in all<Transform>().Where(t => t.name == name || ("/" + path(t)).EndsWith("/" + name)))
		{
			Text text = t.GetComponent<Text>();
			Console.WriteLine(path(t) + (t.gameObject.activeInHierarchy ? " active " : " inactive ") + t.position
				+ (text != null ? " " + text.text : "") + (t.GetComponent<Camera>() is Camera c ? " fov " + c.fieldOfView : "")
				+ (t.GetComponent<MeshFilter>()?.sharedMesh is Mesh me ? " mesh " + me.name + " angle " + Mathf.RoundToInt(t.eulerAngles.y) : "")
				+ (t.GetComponent<Renderer>()?.sharedMaterial is Material m ? " material " + m.name : "")
				+ (t.GetComponent<Image>()?.sprite is Sprite s ? " sprite " + s.name : ""));
		}
	}

	/// <summary>
	/// Includes inactive objects; callers filter by activeInHierarchy.
	/// </summary>
	static IEnumerable<T> all<T>() where T : Component
	{
		foreach (GameObject root in Engine.roots)
			foreach (T c in root.GetComponentsInChildren<T>(true))
				yield return c;
	}

	/// <summary>
	/// Slash-joined names from the root, e.g. Canvas/MainMenu/Close.
	/// </summary>
	static string path(Transform t) => t.parent == null ? t.name : path(t.parent) + "/" + t.name;
}
