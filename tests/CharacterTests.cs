using System.Linq;
using UnityEngine;
using Xunit;

public class CharacterTests
{
	[Fact]
	public void EachPlayersKeysMoveItUpToTopSpeedAndReleaseCutsIt()
	{
		Game.Join();
		Game.Run(0.3f, KeyCode.D, KeyCode.LeftArrow, KeyCode.Keypad8, KeyCode.K);
		Assert.Equal(5, Game.Player(1).rigidbody2D.velocity.x, 3);
		Assert.Equal(-5, Game.Player(2).rigidbody2D.velocity.x, 3);
		Assert.Equal(5, Game.Player(3).rigidbody2D.velocity.y, 3);
		Assert.Equal(-5, Game.Player(4).rigidbody2D.velocity.y, 3);
		Assert.True(Game.Player(1).headAnimator.GetBool("lookingRight") && Game.Player(1).bodyAnimator.GetBool("right"));
		Assert.True(Game.Player(2).headAnimator.GetBool("lookingLeft") && Game.Player(3).headAnimator.GetBool("lookingUp") && Game.Player(4).headAnimator.GetBool("lookingDown"));
		Assert.True(Game.Player(1).transform.position.x > 1 && Game.Player(2).transform.position.x < -1);
		Game.Run(0.1f);
		Assert.All(Game.All<Character>(), c => Assert.Equal(0, c.rigidbody2D.velocity.x + c.rigidbody2D.velocity.y));
	}

	[Fact]
	public void EachPlayerAttacksInItsOwnWay()
	{
		Game.Join();
		Game.Run(0.06f, KeyCode.D, KeyCode.LeftArrow, KeyCode.Keypad5, KeyCode.I);
		Game.Run(0.1f);
		Game.Run(0.02f, KeyCode.E, KeyCode.RightShift, KeyCode.Keypad9);
		Assert.Equal(Game.Player(1).transform.position.x + 1, Game.Named("Missile(Clone)").Single().transform.position.x, 3);
		Assert.Equal(Game.Player(3).transform.position.y - 1, Game.Named("Harpoon(Clone)").Single().transform.position.y, 3);
		Assert.Single(Game.Named("Recoil(Clone)"));
		Assert.True(Game.Player(2).rigidbody2D.velocity.x > 0);
		Game.Run(0.02f, KeyCode.O);
		Vector3 pusher = Game.Player(4).transform.position;
		Assert.All(Game.All<Character>().Where(c => c.player != PlayerNumber.PLAYER4), c => {
			Vector2 v = c.rigidbody2D.velocity;
			Assert.True(v.x * (c.transform.position.x - pusher.x) + v.y * (c.transform.position.y - pusher.y) > 0);
		});
	}

	[Fact]
	public void KnockedBackPlayerCanNeitherMoveNorAttack()
	{
		Game.Join();
		Game.Run(0.1f, KeyCode.I);
		Game.Run(0.1f);
		Game.Run(0.02f, KeyCode.O);
		Vector2 pushed = Game.Player(1).rigidbody2D.velocity;
		Assert.True(pushed.y < 0);
		Game.Run(0.3f, KeyCode.W, KeyCode.E);
		Assert.Equal(pushed, Game.Player(1).rigidbody2D.velocity);
		Assert.Empty(Game.Named("Missile(Clone)"));
		Game.Run(0.3f, KeyCode.W, KeyCode.E);
		Assert.Single(Game.Named("Missile(Clone)"));
	}

	[Fact]
	public void SecondAttackWaitsForTheCooldown()
	{
		Game.Join();
		Game.Run(0.9f, KeyCode.E);
		Assert.Single(Game.Named("Missile(Clone)"));
		Game.Run(0.2f, KeyCode.E);
		Assert.Equal(2, Game.Named("Missile(Clone)").Count());
	}
}
