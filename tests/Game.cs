using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	public static void Load(string scene)
	{
		Engine.Reset();
		Scenes.Register();
		Random.seed = 6;
		Engine.Load(scene);
	}

	public static void Run(float seconds, params KeyCode[] keys)
	{
		for (int frames = (int)System.Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
			Engine.Frame(keys);
	}

	public static void Click<T>(System.Action<T> button) where T : MonoBehaviour
	{
		button(Object.FindObjectOfType<T>());
		Engine.Frame();
	}

	public static void Join()
	{
		Load("MenuWorldChoice");
		Run(0.02f, KeyCode.W, KeyCode.UpArrow, KeyCode.Keypad8, KeyCode.I);
	}

	public static GameController Match()
	{
		Join();
		Run(0.5f, KeyCode.J);
		Run(0.5f, KeyCode.Keypad5);
		Run(0.5f, KeyCode.RightArrow);
		Run(0.5f, KeyCode.W);
		Click<MenuManager>(m => m.Play());
		return Object.FindObjectOfType<GameController>();
	}

	public static IEnumerable<T> All<T>() where T : Component
	{
		return Object.FindObjectsOfType(typeof(T)).Cast<T>();
	}

	public static Character Player(int number)
	{
		return All<Character>().Single(c => c.player == (PlayerNumber)number);
	}

	public static IEnumerable<GameObject> Named(string name)
	{
		return Engine.Objects.Where(o => o.name == name);
	}

	public static string Text(string name)
	{
		return All<Text>().Single(t => t.name == name).text;
	}

	public static string Sprite(CenterTile tile)
	{
		return tile.GetComponent<SpriteRenderer>().sprite.name;
	}

	public static CenterTile Tile(int column, int row)
	{
		return All<CenterTile>().Single(t => System.Math.Abs(t.transform.position.x - (-12.875f + 1.03f * column)) < 0.1f && System.Math.Abs(t.transform.position.y - (9.69f - 1.02f * row)) < 0.1f);
	}
}
