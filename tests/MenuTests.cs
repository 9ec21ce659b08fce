using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashHidesItsImageThenLoadsTheMenu()
	{
		Game.Load("SplashScreen");
		GameObject splash = UnityEngine.Object.FindObjectOfType<SplashScreen>().splash;
		Game.Run(1.9f);
		Assert.True(splash.activeSelf);
		Game.Run(0.2f);
		Assert.False(splash.activeSelf);
		Assert.Equal("SplashScreen", Application.loadedLevelName);
		Game.Run(2f);
		Assert.Equal("StartingMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuButtonsLoadTheirScenesAndMainMenuClearsEveryObject()
	{
		var buttons = new Tuple<Action<MenuManager>, string, bool>[] {
			Tuple.Create<Action<MenuManager>, string, bool>(m => m.Play(), "SandboxLevel", false),
			Tuple.Create<Action<MenuManager>, string, bool>(m => m.MainMenu(), "MenuWorldChoice", true),
			Tuple.Create<Action<MenuManager>, string, bool>(m => m.Credits(), "Credits", false),
			Tuple.Create<Action<MenuManager>, string, bool>(m => m.Tutorial(), "Tutorial00", false),
		};
		foreach (var button in buttons) {
			Game.Load("StartingMenu");
			GameObject kept = new GameObject("Kept");
			UnityEngine.Object.DontDestroyOnLoad(kept);
			Game.Click(button.Item1);
			Assert.Equal(button.Item2, Application.loadedLevelName);
			Assert.Equal(button.Item3, kept == null);
		}
	}

	[Fact]
	public void RestartGoesBackWherePlayersJoinedAndExitQuits()
	{
		Game.Join();
		Game.Click<CharacterSelection>(c => c.dontDestroy());
		Character joined = Game.Player(1);
		Game.Click<MenuManager>(m => m.Credits());
		Game.Run(0.1f, KeyCode.Alpha7);
		Game.Click<MenuManager>(m => m.RestartLevel());
		Assert.Equal("MenuWorldChoice", Application.loadedLevelName);
		Assert.True(joined == null);
		Game.Click<MenuManager>(m => m.Exit());
		Assert.True(Engine.quit);
	}

	[Fact]
	public void CreditsGoBackOnSeven()
	{
		Game.Load("Credits");
		Game.Run(0.1f);
		Assert.Equal("Credits", Application.loadedLevelName);
		Game.Run(0.02f, KeyCode.Alpha7);
		Assert.Equal("StartingMenu", Application.loadedLevelName);
	}
}
