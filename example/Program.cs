// The start: registers the scenes, loads scene 0 and runs the frame loop at real pace, carrying out
// a user's typed commands as the engine and its input would. It holds no game rule of its own.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static Trigger gazed;

	public static void Main()
	{
		Scenes.register();
		Engine.load(0);
		Console.WriteLine("Commands: look NAME, click NAME, press NAME SECONDS, tap, hold SECONDS, toggle NAME, wait SECONDS, show, quit");
		var lines = new BlockingCollection<string>();
		new Thread(() => {
			for (string line; (line = Console.ReadLine()) != null;) {
				lines.Add(line);
			}
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		while (!lines.IsCompleted) {
			if (lines.TryTake(out string line)) {
				try {
					if (!execute(line)) {
						return;
					}
				} catch (Exception e) {
					Console.WriteLine(e.GetType().Name + ": " + e.Message);
				}
			} else {
				Engine.run(Engine.frameLength);
			}
		}
	}

	/// <summary>Carries out one command; false on quit.</summary>
	public static bool execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		string name = string.Join(" ", words.Skip(1));
		float seconds = 0;
		if (words[0] == "press" && words.Length > 2) {
			name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
		}
		if ((words[0] == "press" || words[0] == "hold" || words[0] == "wait") && !float.TryParse(words[^1], out seconds)) {
			Console.WriteLine(words[0] + " needs a number of seconds");
			return true;
		}
		GameObject target = GameObject.Find(name);
		if ((words[0] == "look" || words[0] == "click" || words[0] == "press" || words[0] == "toggle") && target == null) {
			Console.WriteLine("nothing called '" + name + "' is shown here");
			return true;
		}
		string scene = Engine.sceneName;
		switch (words[0]) {
		case "look":
			look(target);
			break;
		case "click":
			Trigger button = target.GetComponent<Trigger>();
			Trigger touched = item(target);
			if (button != null && button.click != null) {
				button.click();
			} else if (Engine.message(target, "OnMouseDown")) {
				// The finger or mouse button is down on the frame of the click.
				tap();
			} else if (GameObject.Find("GvrReticlePointer") == null && touched?.enter != null) {
				// A touch on the phone screen: the pointer enters, taps and leaves.
				touched.enter();
				tap();
				if (Engine.sceneName == scene) {
					touched.exit?.Invoke();
				}
			}
			break;
		case "press":
			target.GetComponent<Trigger>()?.down?.Invoke();
			Engine.run(seconds);
			target.GetComponent<Trigger>()?.up?.Invoke();
			break;
		case "tap":
			tap();
			break;
		case "hold":
			Input.tapped = true;
			Input.touchCount = 1;
			Engine.run(seconds);
			Input.touchCount = 0;
			break;
		case "toggle":
			Toggle toggle = target.GetComponent<Toggle>();
			if (toggle != null) {
				toggle.isOn = !toggle.isOn;
				Console.WriteLine(name + (toggle.isOn ? " on" : " off"));
			}
			break;
		case "wait":
			Engine.run(seconds);
			break;
		case "show":
			Console.Write(show());
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command '" + words[0] + "'");
			break;
		}
		if (Engine.sceneName != scene) {
			gazed = null;
		}
		return true;
	}

	static void tap()
	{
		Input.tapped = true;
		Input.touchCount = 1;
		Engine.frame();
		Input.touchCount = 0;
	}

	/// <summary>The pointer handlers of the object, or of its first child that has them.</summary>
	static Trigger item(GameObject target)
	{
		Trigger item = target.GetComponent<Trigger>();
		for (int i = 0; item == null && i < target.transform.childCount; i++) {
			item = target.transform.GetChild(i).GetComponent<Trigger>();
		}
		return item;
	}

	/// <summary>
	/// The head turns to the object; in VR the reticle leaves the last item and enters this one. The
	/// reticle sits on the camera, so nothing moves while the camera is off.
	/// </summary>
	static void look(GameObject target)
	{
		Camera head = Camera.main;
		if (head == null) {
			Console.WriteLine("no camera is on here: look changes nothing");
			return;
		}
		head.transform.rotation = Quaternion.LookRotation(target.transform.position - head.transform.position);
		Trigger looked = item(target);
		if (GameObject.Find("GvrReticlePointer") == null || looked == gazed) {
			return;
		}
		gazed?.exit?.Invoke();
		gazed = looked;
		gazed?.enter?.Invoke();
	}

	static string text(string name)
	{
		GameObject o = GameObject.Find(name);
		if (o == null) {
			return null;
		}
		if (o.GetComponent<Text>() != null) {
			return o.GetComponent<Text>().enabled ? o.GetComponent<Text>().text : null;
		}
		return o.GetComponent<TextMesh>()?.text;
	}

	/// <summary>What the screen shows.</summary>
	public static string show()
	{
		string screen = "scene: " + Engine.sceneName + "\n";
		if (GameObject.Find("SaveChoice") != null) {
			return screen + "save choice: " + (GameObject.Find("SaveChoice").GetComponent<Toggle>().isOn ? "on" : "off") + "\n";
		}
		foreach (string name in new[] { "MyTimeText", "Team 1 Score", "Team 2 Score", "GameStatus", "StartGame", "Practice", "TimeText" }) {
			if (!string.IsNullOrEmpty(text(name))) {
				screen += name + ": " + text(name).Replace("\n", " / ") + "\n";
			}
		}
		screen += "position: " + main.position.name + ", team: " + main.myTeamColor + (main.start ? ", rival: " + main.otherTeamColor : "") + "\n";
		screen += "buttons: " + string.Join(" ", new[] { "pause", "play", "end" }.Where(b => GameObject.Find(b) != null)) + "\n";
		GameObject quaffle = GameObject.Find("quaffle");
		screen += "ball: " + (main.index != -1 ? "held by " + main.players[main.index].getTransform().name : quaffle != null ? "loose at " + quaffle.transform.position : "caught") + "\n";
		Transform me = main.players[3].getTransform();
		screen += "you: at " + me.position + ", looking " + me.GetChild(0).forward + "\n";
		screen += "help boards: " + string.Join(" ", Scenes.helps.Where(h => GameObject.Find(h).GetComponent<MeshRenderer>().enabled)) + "\n";
		screen += "time menu: " + (GameObject.Find("TimeMenu") != null ? "open" : "closed") + "\n";
		Transform snitch = GameObject.Find("snitch").transform;
		var parts = new Dictionary<string, Renderer> { ["quaffle"] = quaffle?.GetComponent<MeshRenderer>(), ["snitch"] = snitch.GetComponent<MeshRenderer>() };
		for (int i = 0; i < snitch.childCount; i++) {
			parts[snitch.GetChild(i).name] = snitch.GetChild(i).GetChild(0).GetComponent<MeshRenderer>();
		}
		foreach (Transform player in main.players.Select(p => p.getTransform())) {
			parts[player.name] = player.Find("Tops").GetComponent<SkinnedMeshRenderer>();
		}
		return screen + "hidden: " + string.Join(" ", parts.Where(p => p.Value != null && !p.Value.enabled).Select(p => p.Key)) + "\n";
	}
}
