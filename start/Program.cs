/*
 * The start: does Unity's part for this game and no more. It registers the scenes (Scenes.cs builds
 * them in code), loads the menu, runs the frame loop at a fixed step and takes typed commands for
 * the player's input and screen:
 *   click NAME [X Y]   click the object NAME (or path a/b) at screen point X Y, then one frame
 *   wait SECONDS       run frames for that many seconds
 *   show               print every active, non-empty Text with its path
 *   quit               end (so does the end of input)
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	const float Step = 0.02f;
	const string Help = "命令：click 名称或路径 [X Y] | wait 秒数 | show | quit";

	public static void Main () {
		Scenes.Register ();
		Host.LoadScene (Scenes.First);
		Host.Frame (Step);
		Console.WriteLine (Help);

		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] word = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) {
				continue;
			}
			if (word [0] == "quit") {
				break;
			}
			try {
				Run (word);
			} catch (Exception e) {
				// as Unity's console would: report and go on
				Console.WriteLine ("异常：" + e);
			}
		}
	}

	static void Run (string[] word) {
		float x = 0, y = 0, seconds = 0;
		if (word [0] == "click" && (word.Length == 2 || word.Length == 4 && Number (word [2], out x) && Number (word [3], out y))) {
			GameObject go = GameObject.Find (word [1]);
			if (go == null) {
				Console.WriteLine ("找不到：" + word [1]);
			} else if (!(word.Length == 4 ? Host.Click (go, new Vector2 (x, y)) : Host.Click (go))) {
				Console.WriteLine ("未命中：" + word [1]);
			}
			Host.Frame (Step);
		} else if (word [0] == "wait" && word.Length == 2 && Number (word [1], out seconds)) {
			Host.Wait (seconds, Step);
		} else if (word [0] == "show" && word.Length == 1) {
			foreach (GameObject go in Host.Objects) {
				Text text = go.GetComponent<Text> ();
				if (go.activeInHierarchy && text != null && text.enabled && !string.IsNullOrEmpty (text.text)) {
					Console.WriteLine (Host.PathOf (go) + ": " + text.text);
				}
			}
		} else {
			Console.WriteLine (Help);
		}
	}

	static bool Number (string s, out float value) {
		return float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
