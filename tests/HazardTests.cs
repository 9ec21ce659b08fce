using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests
{
	[Fact]
	public void WalkingOntoAnOpenedHoleKills()
	{
		Game.Match();
		Game.Run(0.1f);
		Hole hole = Game.Tile(3, 2).GetComponent<Hole>();
		hole.ActivateHole();
		Game.Tile(3, 1).GetComponent<Hole>().ActivateHole();
		Assert.False(hole.renderer.enabled);
		Game.Run(0.3f, KeyCode.D);
		Assert.True(Game.Player(1).IsDead());
		Assert.False(Game.Player(2).IsDead());
	}

	[Fact]
	public void BoulderKillsPlayersItHitsBouncesOffBordersAndGoes()
	{
		Game.Match();
		Game.Run(0.02f);
		BigRedButton button = Object.FindObjectOfType<BigRedButton>();
		button.currentChoice = 2;
		button.callEffect();
		Boulder boulder = Object.FindObjectOfType<Boulder>();
		Game.Run(0.1f);
		Vector2 flying = boulder.rigidbody2D.velocity;
		Assert.True(flying.x > 0 && flying.y > 0);
		boulder.transform.position = Game.Player(2).transform.position;
		Game.Run(0.02f);
		Assert.True(Game.Player(2).IsDead());
		boulder.transform.position = new Vector3(0, 10);
		Game.Run(0.02f);
		Assert.NotEqual(flying, boulder.rigidbody2D.velocity);
		boulder.transform.position = Game.Player(2).transform.position;
		Game.Run(0.02f);
		Assert.True(Game.Player(2).IsDead());
		Game.Run(10f);
		Assert.True(boulder == null);
	}

	[Fact]
	public void ThunderFollowsItsPlayerThenKillsAndOpensHoles()
	{
		Game.Match();
		Game.Run(0.4f, KeyCode.D, KeyCode.LeftArrow, KeyCode.Keypad6, KeyCode.J);
		BigRedButton button = Object.FindObjectOfType<BigRedButton>();
		button.currentChoice = 4;
		button.callEffect();
		Assert.Equal(4, Game.All<Thunder>().Count());
		Game.Run(0.6f);
		Vector3 struck = Game.Player(1).transform.position;
		Assert.Contains(Game.All<Thunder>(), t => t.transform.position.x == struck.x && t.transform.position.y == struck.y);
		Game.Run(0.5f, KeyCode.LeftArrow, KeyCode.Keypad6, KeyCode.J);
		Game.Run(2.2f);
		Assert.Empty(Game.All<Thunder>());
		Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(1, 4).Select(n => Game.Player(n).IsDead()));
		Assert.Contains(Game.All<Hole>(), h => h.hole && Mathf.Abs(h.transform.position.x - struck.x) < 1 && Mathf.Abs(h.transform.position.y - struck.y) < 1);
	}
}
