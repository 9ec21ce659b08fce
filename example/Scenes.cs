/*
 * Registers a builder for every scene name with Engine; each builder creates the scene's objects
 * in code and fills the public fields the game scripts read. Make, Add, Box and Blank are the
 * shared helpers: Make places a tagged object, Add gives it one component, Box adds a sized
 * collider, and Blank fills sprite and sound fields with named empty assets. Character builds a
 * player prefab used by both the menu and the sandbox. The platforms array ties scenes together:
 * colour changers are offset toward it and respawn platforms stand on it.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Four corner positions. Index k belongs to player k+1 in SandboxLevel and to colour names[k]
	/// in MenuWorldChoice.
	/// </summary>
	public static readonly Vector3[] platforms = { new Vector3(-10.815f, 7.65f), new Vector3(10.815f, 7.65f), new Vector3(-10.815f, -7.65f), new Vector3(10.815f, -7.65f) };
	/// <summary>
	/// Changers sit 3 units from the origin: up, right, down and left, in the same order as
	/// platforms.
	/// </summary>
	static readonly Vector3[] changers = { new Vector3(0, 3), new Vector3(3, 0), new Vector3(0, -3), new Vector3(-3, 0) };
	static readonly string[] names = { "Red", "Blue", "Green", "Yellow" };

	public static void Register()
	{
		// Naming layer 8 lets NameToLayer("Player") in Character return 8; without the name it
		// returns -1.
		LayerMask.names[8] = "Player";
		Engine.AddScene("SplashScreen", () => {
			SplashScreen splash = Add<SplashScreen>("SplashScreen");
			splash.splash = Add<Image>("Splash").gameObject;
			splash.valdenor = Add<Image>("Valdenor").gameObject;
			splash.guests = Add<Image>("Guests").gameObject;
			splash.next_scene = "StartingMenu";
		});
		Engine.AddScene("StartingMenu", () => Add<MenuManager>("MenuManager"));
		Engine.AddScene("MenuWorldChoice", MenuWorldChoice);
		Engine.AddScene("SandboxLevel", SandboxLevel);
		Engine.AddScene("Ending", Ending);
		Engine.AddScene("Credits", () => Add<CreditsBack>("CreditsBack").nextScene = "StartingMenu");
		Engine.AddScene("Tutorial00", () => { });
	}

	static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y);
		return go;
	}

	/// <summary>
	/// Creates a new untagged-or-tagged object at the origin that carries this one component,
	/// besides its Transform.
	/// </summary>
	static T Add<T>(string name, string tag = "Untagged") where T : Component, new()
	{
		return Make(name, tag).AddComponent<T>();
	}

	/// <summary>
	/// Gives every public Sprite or AudioClip field of T a fresh empty asset named after the field,
	/// so scripts reading those fields get a non-null object. Only fields visible on the static
	/// type T are filled, and the component itself is returned, so calls can be chained.
	/// </summary>
	static T Blank<T>(T component) where T : Component
	{
		foreach (FieldInfo field in typeof(T).GetFields())
			if (field.FieldType == typeof(Sprite) || field.FieldType == typeof(AudioClip)) {
				UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				blank.name = field.Name;
				field.SetValue(component, blank);
			}
		return component;
	}

	static BoxCollider2D Box(GameObject go, bool isTrigger, float width = 1, float height = 1)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.isTrigger = isTrigger;
		box.size = new Vector2(width, height);
		return box;
	}

	/// <summary>
	/// Builds a player prefab from Engine.Prefab(name). Two Animators are added:
	/// GetComponent&lt;Animator&gt; returns the first, and headAnimator holds the second.
	/// </summary>
	public static GameObject Character(string name)
	{
		GameObject prefab = Engine.Prefab(name);
		prefab.tag = "Player";
		prefab.layer = LayerMask.NameToLayer("Player");
		prefab.AddComponent<Animator>();
		Character character = Blank(prefab.AddComponent<Character>());
		character.characterName = name;
		character.headAnimator = prefab.AddComponent<Animator>();
		// Each chained assignment evaluates Engine.Prefab once, so all four directions share one
		// Missile prefab; the same holds for Recoil and Harpoon.
		character.prefab_upMissile = character.prefab_downMissile = character.prefab_leftMissile = character.prefab_rightMissile = Engine.Prefab("Missile");
		character.prefab_upRecoil = character.prefab_downRecoil = character.prefab_leftRecoil = character.prefab_rightRecoil = Engine.Prefab("Recoil");
		character.prefab_upHarpoon = character.prefab_downHarpoon = character.prefab_leftHarpoon = character.prefab_rightHarpoon = Engine.Prefab("Harpoon");
		character.offset = 1;
		character.maxSpeed = 5;
		character.moveForce = 50;
		character.cutMovementSpeed = 0;
		character.recoilForce = 300;
		character.pushRadius = 2;
		character.pushForce = 200;
		prefab.AddComponent<Rigidbody2D>();
		Box(prefab, false);
		prefab.AddComponent<AudioSource>();
		return prefab;
	}

	static void MenuWorldChoice()
	{
		// The selection screen gets a prefab named "Character", while each changer gets its own
		// prefab named after its colour.
		Add<CharacterSelection>("CharacterSelection").characterPrefab = Character("Character");
		for (int k = 0; k < 4; k++) {
			GameObject go = Make("ColorChanger" + (k + 1), "Untagged", changers[k].x, changers[k].y);
			Box(go, true);
			ColorChanger changer = go.AddComponent<ColorChanger>();
			changer.playerPrefab = Character(names[k]);
			changer.playerName = names[k];
			// The offset leads from a changer to its platform. For k = 0 it is (-10.815 - 0, 7.65
			// - 3) = (-10.815, 4.65).
			changer.xOffset = platforms[k].x - changers[k].x;
			changer.yOffset = platforms[k].y - changers[k].y;
		}
		Add<MenuManager>("MenuManager");
	}

	static void SandboxLevel()
	{
		GameObject tile = Engine.Prefab("Tile");
		tile.tag = "Ground";
		// Blank runs first, so grassZero is already a named empty sprite when the renderer
		// receives it.
		tile.AddComponent<SpriteRenderer>().sprite = Blank(tile.AddComponent<CenterTile>()).grassZero;
		Blank(tile.AddComponent<Hole>());
		Box(tile, true);
		tile.AddComponent<AudioSource>();
		BaseGenerator generator = Add<BaseGenerator>("BaseGenerator");
		generator.centerTile = tile;
		// These two corners bound the area the generator fills with tiles.
		generator.upLeft = Make("UpLeft", "Untagged", -12.875f, 9.69f).transform;
		generator.downRight = Make("DownRight", "Untagged", 13.39f, -10.2f).transform;

		GameController controller = Blank(Add<GameController>("GameController", "GameController"));
		controller.gameObject.AddComponent<AudioSource>();
		controller.respawnPoints = new Transform[4];
		controller.allThePlatforms = new RespawnPlatform[4];
		controller.scoreDisplays = new PlayerScore[4];
		for (int k = 0; k < 4; k++) {
			GameObject platform = Make("RespawnPlatform" + (k + 1), "Untagged", platforms[k].x, platforms[k].y);
			Box(platform, true);
			controller.respawnPoints[k] = platform.transform;
			controller.allThePlatforms[k] = platform.AddComponent<RespawnPlatform>();
			// PlayerNumber values start at 1, so platform k+1 belongs to player k+1.
			controller.allThePlatforms[k].playerAssociated = (PlayerNumber)(k + 1);
			controller.scoreDisplays[k] = Add<PlayerScore>("PlayerScore" + (k + 1));
			controller.scoreDisplays[k].playerNumber = (PlayerNumber)(k + 1);
			controller.scoreDisplays[k].gameObject.AddComponent<Text>().text = "0";
		}
		// The controller's gameTime and the timer's totalTime below are both 60.
		controller.gameTime = 60;
		controller.firstMultiplier = 1;
		controller.secondMultiplier = 2;
		controller.thirdMultiplier = 3;
		controller.firstStack = 40;
		controller.secondStack = 20;
		controller.nextScene = "Ending";

		BigRedButton button = Blank(Add<BigRedButton>("BigRedButton", "BRB"));
		button.gameObject.AddComponent<AudioSource>();
		GameObject boulder = Engine.Prefab("Boulder");
		Boulder rock = Blank(boulder.AddComponent<Boulder>());
		rock.min = 150;
		rock.max = 350;
		rock.duration = 10;
		boulder.AddComponent<Rigidbody2D>();
		Box(boulder, false, 2, 2);
		boulder.AddComponent<AudioSource>();
		button.prefabBoulder = boulder;
		button.prefabThunder = Engine.Prefab("Thunder");
		button.prefabThunder.AddComponent<Thunder>();
		button.prefabThunder.AddComponent<Animator>();
		button.Terrains = new[] { Make("Meadow"), Make("Marsh") };
		// Meadow starts as the only active terrain, and Status reports the first active one.
		button.Terrains[1].SetActive(false);
		button.boulderSpawnPoint = Make("BoulderSpawnPoint").transform;
		button.flipDuration = 5;

		Timer timer = Add<Timer>("Timer", "GameTimer");
		timer.totalTime = 60;
		timer.gameObject.AddComponent<Text>();
		Text gameOver = Add<Text>("GameOverText", "GameOverText");
		gameOver.text = "GAME OVER";
		gameOver.enabled = false;
		Add<Text>("FortuneWheel", "FortuneWheel");
		foreach (string icon in new[] { "IconChange", "IconFlip", "IconSwap", "IconBoulder", "IconThunder" })
			Add<Image>(icon, icon);
		Add<FinalScore>("FinalScore", "FinalScore");
		Make("MainCamera", "MainCamera");
		// Four solid borders frame the field: top and bottom 30 wide at y = ±11, left and right 23
		// tall at x = ±14.
		Box(Make("BoulderBorder", "BoulderBorder", 0, 11), false, 30, 1);
		Box(Make("BoulderBorder", "BoulderBorder", 0, -11), false, 30, 1);
		Box(Make("BoulderBorder", "BoulderBorder", -14, 0), false, 1, 23);
		Box(Make("BoulderBorder", "BoulderBorder", 14, 0), false, 1, 23);
	}

	static void Ending()
	{
		EndingMenuManager ending = Add<EndingMenuManager>("EndingMenuManager");
		for (int k = 1; k <= 4; k++) {
			// Fields are found by name (score1..score4, normal1..normal4, winner1..winner4).
			// GetField gives null for a missing name, and SetValue on null then throws.
			typeof(EndingMenuManager).GetField("score" + k).SetValue(ending, Add<Text>("Score" + k));
			typeof(EndingMenuManager).GetField("normal" + k).SetValue(ending, Add<Image>("Normal" + k));
			Image winner = Add<Image>("Winner" + k);
			// Winner images start disabled, so Status lists only the normal images until the
			// scripts enable a winner.
			winner.enabled = false;
			typeof(EndingMenuManager).GetField("winner" + k).SetValue(ending, winner);
		}
		Add<MenuManager>("MenuManager");
	}
}
