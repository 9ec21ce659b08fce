using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ButtonTests
{
	static string[] Shown()
	{
		return Game.All<Image>().Where(i => i.enabled).Select(i => i.name).ToArray();
	}

	[Fact]
	public void AfterTheWaitTheWheelCyclesAndSevenFiresItsEffect()
	{
		Game.Match();
		Text wheel = Game.All<Text>().Single(t => t.name == "FortuneWheel");
		Game.Run(10.02f);
		Assert.True(wheel.enabled);
		Game.Run(1f);
		Assert.Equal("Crazy Boulder", wheel.text);
		Game.Run(0.02f, KeyCode.Alpha7);
		Assert.Single(Game.All<Boulder>());
		Game.Run(0.6f);
		Assert.Equal("Crazy Boulder", wheel.text);
		Assert.Equal(new[] { "IconBoulder" }, Shown());
		Game.Run(2.4f);
		Assert.False(wheel.enabled);
		Assert.Empty(Shown());
	}

	[Fact]
	public void EffectsSwapPlayersChangeTheArenaAndFlipTheScreen()
	{
		GameController controller = Game.Match();
		Game.Run(0.4f, KeyCode.D, KeyCode.LeftArrow, KeyCode.Keypad6);
		BigRedButton button = Object.FindObjectOfType<BigRedButton>();
		Vector3[] before = controller.allThePlayers.Select(p => p.transform.position).ToArray();
		button.currentChoice = 0;
		button.callEffect();
		Vector3[] after = controller.allThePlayers.Select(p => p.transform.position).ToArray();
		Assert.Equal(new[] { -before[0].x, before[0].x, before[1].x, before[2].x }, after.Select(p => p.x));
		button.currentChoice = 1;
		button.callEffect();
		Assert.False(button.Terrains[0].activeSelf);
		Assert.True(button.Terrains[1].activeSelf);
		button.currentChoice = 3;
		button.callEffect();
		Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		Assert.Equal(180, camera.rotation.eulerAngles.z);
		Game.Run(5.02f);
		Assert.Equal(0, camera.rotation.eulerAngles.z);
	}

	[Fact]
	public void NothingFiresBeforeTheWaitIsOver()
	{
		Game.Match();
		BigRedButton button = Object.FindObjectOfType<BigRedButton>();
		Game.Run(9.9f, KeyCode.Alpha7);
		Assert.False(button.canBePressed);
		Assert.Equal(9, button.counterAlone);
		Assert.Empty(Shown());
	}

	[Fact]
	public void HundredSecondsUntouchedFiresAnEffect()
	{
		GameController controller = Game.Match();
		controller.gameTime = 200;
		BigRedButton button = Object.FindObjectOfType<BigRedButton>();
		Game.Run(99.98f);
		Assert.True(button.canBePressed);
		Game.Run(0.1f);
		Assert.False(button.canBePressed);
		Assert.Equal(0, button.counterAlone);
	}
}
