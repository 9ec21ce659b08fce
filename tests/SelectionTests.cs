using System.Linq;
using UnityEngine;
using Xunit;

public class SelectionTests
{
	[Fact]
	public void EachPlayerJoinsOnItsOwnUpKeyAndIsKeptIntoTheMatch()
	{
		Game.Load("MenuWorldChoice");
		KeyCode[] upKeys = { KeyCode.W, KeyCode.UpArrow, KeyCode.Keypad8, KeyCode.I };
		for (int n = 1; n <= 4; n++) {
			Game.Run(0.02f, upKeys[n - 1]);
			// Sorted because Game.All gives no order. After the nth press, players 1 to n must all
			// be present.
			Assert.Equal(Enumerable.Range(1, n).Select(p => (PlayerNumber)p), Game.All<Character>().Select(c => c.player).OrderBy(p => p));
		}
		// Called before Play so that all four characters are still counted after SandboxLevel
		// loads.
		Game.Click<CharacterSelection>(c => c.dontDestroy());
		Game.Click<MenuManager>(m => m.Play());
		Assert.Equal("SandboxLevel", Application.loadedLevelName);
		Assert.Equal(4, Game.All<Character>().Count());
	}

	[Fact]
	public void HoldingAJoinKeySpawnsOneCharacter()
	{
		Game.Load("MenuWorldChoice");
		// The key is held ten times longer than a join press, yet it must still spawn only one
		// character.
		Game.Run(0.2f, KeyCode.W);
		Assert.Single(Game.All<Character>());
	}

	[Fact]
	public void WalkingIntoAChangerSwapsTheCharacterAndKeepsIt()
	{
		Game.Load("MenuWorldChoice");
		Game.Run(0.02f, KeyCode.W);
		Character joined = Game.Player(1);
		Game.Run(0.5f, KeyCode.W);
		Character picked = Game.Player(1);
		Assert.Equal("Red", picked.characterName);
		Assert.False(joined.gameObject.activeSelf);
		Assert.Equal(Scenes.platforms[0].x, picked.transform.position.x, 2);
		// Y matches only to whole units, while x matches to two decimals.
		Assert.Equal(Scenes.platforms[0].y, picked.transform.position.y, 0);
		Game.Click<MenuManager>(m => m.Play());
		Assert.Equal("Red", Game.Player(1).characterName);
	}
}
