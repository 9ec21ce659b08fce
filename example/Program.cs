/*
 * Runs the game headlessly from standard input, one command per line, and prints a status line
 * after each one. "click Name" calls the first behaviour that has a public parameterless method of
 * that name, then runs one frame. "map" draws the tile grid with the players on it. Any other line
 * gives a duration in seconds, followed by the KeyCode names to hold while that many frames run. A
 * fixed culture and random seed keep the output repeatable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// The invariant culture makes double.Parse and the float formats use a dot as the decimal
		// mark on every machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		UnityEngine.Random.seed = 6;
		Scenes.Register();
		Engine.Load("SplashScreen");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try {
				if (words[0] == "click")
					Click(words[1]);
				else if (words[0] == "map")
					Map();
				else {
					KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
					// Seconds are rounded to whole frames. With a 0.02 s step, "1.5 UpArrow" runs
					// 75 frames holding UpArrow, and a quit ends the loop early.
					for (int frames = (int)Math.Round(double.Parse(words[0]) / Time.deltaTime); frames > 0 && !Engine.quit; frames--)
						Engine.Frame(keys);
				}
			} catch (Exception e) {
				// Reflection wraps an exception thrown inside an invoked method, so the inner
				// exception carries the real message. A missing argument or an unknown key name
				// also ends up here.
				Console.WriteLine("? " + (e.InnerException ?? e).Message);
			}
			Console.WriteLine(Status());
		}
	}

	static void Click(string method)
	{
		// Objects are checked in the order FindObjectsOfType returns them, and only the first
		// match is invoked.
		foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour))) {
			MethodInfo m = behaviour.GetType().GetMethod(method, Type.EmptyTypes);
			if (m != null) {
				m.Invoke(behaviour, null);
				Engine.Frame();
				return;
			}
		}
		Console.WriteLine("? no button calls " + method);
	}

	static void Map()
	{
		List<CenterTile> tiles = UnityEngine.Object.FindObjectsOfType(typeof(CenterTile)).Cast<CenterTile>().ToList();
		List<float> xs = tiles.Select(t => t.transform.position.x).Distinct().OrderBy(x => x).ToList();
		List<float> ys = tiles.Select(t => t.transform.position.y).Distinct().OrderByDescending(y => y).ToList();
		char[][] rows = ys.Select(y => new char[xs.Count]).ToArray();
		// Rows are ordered from highest y down, so the map prints top first. O marks a hole, '.' a
		// tile whose centerTileState is true, and '~' any other tile; a cell with no tile stays
		// '\0'.
		foreach (CenterTile t in tiles)
			rows[ys.IndexOf(t.transform.position.y)][xs.IndexOf(t.transform.position.x)] = t.GetComponent<Hole>().hole ? 'O' : t.centerTileState ? '.' : '~';
		foreach (Character c in Players()) {
			// A player is drawn as its digit (player 2 gives '2') in the cell within 0.515 across
			// and 0.51 down. Players come in number order, so the higher number wins a shared
			// cell; a player off the grid is not drawn.
			int column = xs.FindIndex(x => Math.Abs(x - c.transform.position.x) <= 0.515f), row = ys.FindIndex(y => Math.Abs(y - c.transform.position.y) <= 0.51f);
			if (column >= 0 && row >= 0)
				rows[row][column] = (char)('0' + (int)c.player);
		}
		foreach (char[] row in rows)
			Console.WriteLine(new string(row));
	}

	static IEnumerable<Character> Players()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(Character)).Cast<Character>().OrderBy(c => c.player);
	}

	static string Status()
	{
		var parts = new List<string> { Application.loadedLevelName, "t=" + Time.time.ToString("0.00") };
		parts.AddRange(UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Where(t => t.enabled).Select(t => t.name + " \"" + t.text + "\""));
		parts.AddRange(UnityEngine.Object.FindObjectsOfType(typeof(Image)).Cast<Image>().Where(i => i.enabled).Select(i => i.name));
		foreach (Character c in Players())
			parts.Add(string.Format("P{0} ({1:0.0}, {2:0.0}) {3} {4}", (int)c.player, c.transform.position.x, c.transform.position.y, c.IsDead() ? "dead" : "alive", c.characterName));
		if (Application.loadedLevelName == "SandboxLevel") {
			parts.Add("camera " + GameObject.FindGameObjectWithTag("MainCamera").transform.rotation.eulerAngles.z);
			parts.Add("terrain " + UnityEngine.Object.FindObjectOfType<BigRedButton>().Terrains.First(t => t.activeSelf).name);
		}
		return string.Join(" | ", parts);
	}
}
