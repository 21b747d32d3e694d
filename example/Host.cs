using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

// Plays the engine's part for one launch of the game: loads the scene, gives it the player's
// input from commands and runs its frames.
public class Host {
	/// <summary>
	/// Command words for body parts, mapped to the child names Level gives the enemy.
	/// </summary>
	static readonly Dictionary<string, string> Parts = new Dictionary<string, string> {
		{ "head", "Head" }, { "spine", "Spine" }, { "hand", "Hand" }, { "leg", "Leg" },
	};
	public readonly Level scene;
	Transform target;

	public Host (string weapon, bool online) {
		Engine.Reset ();
		Network (online);
		Input.touchCount = 0;
		scene = new Level (weapon);
		Engine.Begin ();
	}

	public bool Ended { get { return Engine.level != null; } }

	// Live enemies in spawn order, numbered from 1 by the commands.
	public static List<AnimControll> Enemies () {
		// The filter on enemyHP renumbers the rest when one dies: after enemy 1 dies, the former
		// enemy 2 becomes number 1.
		return UnityEngine.Object.FindObjectsOfType<AnimControll> ().Where (e => e.enemyHP > 0).ToList ();
	}

	static void Network (bool online) {
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
	}

	// Runs one command and answers with the status line, or says what was wrong with it.
	public string Do (string line) {
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		int n;
		// An empty line yields "", which falls through to the default reply.
		switch (w.Length == 0 ? "" : w [0]) {
		case "wait":
			if (w.Length < 2 || !float.TryParse (w [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				return "wait needs a number of seconds";
			}
			// With 0.02 s frames, wait 0.6 runs 30 frames; a zero or negative count runs none.
			Frames ((int)Math.Round (seconds / Time.deltaTime));
			break;
		case "fire":
			GvrViewer.Instance.Triggered = true;
			Frames (1);
			break;
		case "escape":
			Input.keyDown = KeyCode.Escape;
			Frames (1);
			break;
		case "aim":
			List<AnimControll> enemies = Enemies ();
			GameObject named = w.Length == 2 ? GameObject.Find (w [1]) : null;
			// The number-and-part form is tried first; it needs N between 1 and the live count,
			// and a known part.
			if (w.Length == 3 && int.TryParse (w [1], out n) && n >= 1 && n <= enemies.Count && Parts.ContainsKey (w [2])) {
				target = enemies [n - 1].transform.Find (Parts [w [2]]);
			} else if (named != null) {
				target = named.transform;
			} else {
				return "aim needs an enemy's number and head, spine, hand or leg, or the name of an object";
			}
			break;
		case "touch":
			if (w.Length < 2 || !int.TryParse (w [1], out n)) {
				return "touch needs a number of fingers";
			}
			Input.touchCount = n;
			break;
		case "online":
		case "offline":
			Network (w [0] == "online");
			break;
		default:
			return "unknown command: " + line + " (wait S, fire, aim N PART, aim NAME, touch N, escape, online, offline)";
		}
		return Ended ? "level loaded: " + Engine.level : Status ();
	}

	void Frames (int count) {
		// Stops as soon as a script loads a level, so a long wait returns early.
		for (int f = 0; f < count && !Ended; f++) {
			if (target != null) {
				// The player looks at the target: the markers go there, the muzzles turn to it.
				foreach (GameObject m in scene.marks) {
					m.transform.position = target.position;
				}
				Vector3 eye = scene.player.transform.position;
				foreach (GameObject m in scene.muzzles) {
					// One unit from the player toward the target: a player at (0, 1.5, -20) and a
					// target at (0, 1.5, -10) give (0, 1.5, -19).
					m.transform.position = eye + (target.position - eye).normalized;
					m.transform.LookAt (target);
				}
			}
			// Inputs are cleared only after the step, so a fire or escape is seen for exactly one
			// frame.
			Engine.Step ();
			GvrViewer.Instance.Triggered = false;
			Input.keyDown = KeyCode.None;
		}
	}

	public string Status () {
		var s = new StringBuilder ();
		s.AppendFormat (CultureInfo.InvariantCulture, "{0:F2}s HP {1} at {2} kills {3} Red {4} YOUWIN {5}", Time.time, scene.hp.text,
			scene.player.transform.position, PlayerNav.Enemyskiiled, scene.red.activeSelf ? "shown" : "hidden", scene.youWin.activeSelf ? "shown" : "hidden");
		// Numbered the same way as Enemies, so enemy N here is the one that aim N picks.
		int n = 1;
		foreach (AnimControll e in Enemies ()) {
			s.AppendFormat (" | enemy {0} HP {1} at {2}", n++, e.enemyHP, e.transform.position);
		}
		return s.ToString ();
	}
}
