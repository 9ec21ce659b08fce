using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
	[Fact]
	public void ClockCountsDownAndActivePlayersScoreEachSecond()
	{
		Game.Match();
		Game.Run(0.4f, KeyCode.D, KeyCode.LeftArrow, KeyCode.Keypad6, KeyCode.J);
		Game.Run(2.62f);
		Assert.Equal("57", Game.Text("Timer"));
		Assert.All(Enumerable.Range(1, 4), n => Assert.Equal("3", Game.Text("PlayerScore" + n)));
	}

	[Fact]
	public void StacksRaiseTheMultiplierAndShortenTheButtonWait()
	{
		GameController controller = Game.Match();
		BigRedButton button = Object.FindObjectOfType<BigRedButton>();
		controller.gameTime = 6;
		controller.firstStack = 4;
		controller.secondStack = 2;
		Game.Run(0.4f, KeyCode.D);
		Game.Run(0.62f);
		Assert.Equal(1, controller.scoreMultiplier);
		Assert.Equal(button.secondsToWait1, button.secondsToWait);
		Game.Run(1f);
		Assert.Equal(2, controller.scoreMultiplier);
		Assert.Equal(button.secondsToWait2, button.secondsToWait);
		Game.Run(2f);
		Assert.Equal(3, controller.scoreMultiplier);
		Assert.Equal(button.secondsToWait3, button.secondsToWait);
		Assert.Equal(1 + 1 + 2 + 2, controller.playersScores[0]);
	}

	[Fact]
	public void DeadPlayersAndPlayersOnTheirPlatformGainNothing()
	{
		GameController controller = Game.Match();
		Game.Run(0.4f, KeyCode.D);
		controller.playerDeadRespawn(PlayerNumber.PLAYER2);
		Game.Run(2f);
		Assert.True(controller.player2Active);
		Assert.Equal(new[] { 2, 0, 0, 0 }, controller.playersScores);
	}

	[Fact]
	public void KilledPlayerRespawnsOnItsPlatformAndScoresOnceItWalksOff()
	{
		GameController controller = Game.Match();
		Game.Run(0.4f, KeyCode.D);
		Game.Run(0.1f);
		controller.playerDeadRespawn(PlayerNumber.PLAYER1);
		Character red = Game.Player(1);
		Assert.True(red.IsDead());
		Assert.Equal(100, red.transform.position.x);
		BigRedButton button = Object.FindObjectOfType<BigRedButton>();
		button.currentChoice = 4;
		button.callEffect();
		Game.Run(5.1f);
		Assert.False(red.IsDead());
		Assert.Equal(Scenes.platforms[0].x, red.transform.position.x);
		int score = controller.playersScores[0];
		Game.Run(2f);
		Assert.Equal(score, controller.playersScores[0]);
		Game.Run(0.4f, KeyCode.D);
		Game.Run(1f);
		Assert.True(controller.playersScores[0] > score);
		Assert.False(controller.allThePlatforms[0].GetComponent<BoxCollider2D>().isTrigger);
	}

	[Fact]
	public void MatchEndsWithGameOverThenShowsTheResultsAndGoesBackToTheMenu()
	{
		GameController controller = Game.Match();
		controller.gameTime = 3;
		Game.Run(0.4f, KeyCode.LeftArrow);
		Game.Run(2.7f);
		Assert.True(Game.All<Text>().Single(t => t.name == "GameOverText").enabled);
		FinalScore final = Object.FindObjectOfType<FinalScore>();
		Assert.Equal(new[] { 0, 7, 0, 0 }, new[] { final.score1, final.score2, final.score3, final.score4 });
		Game.Run(3f);
		Assert.Equal("Ending", Application.loadedLevelName);
		Game.Run(0.02f);
		Assert.Equal("7", Game.Text("Score2"));
		Assert.Equal(new[] { "Normal1", "Winner2", "Normal3", "Normal4" }, Game.All<Image>().Where(i => i.enabled).Select(i => i.name).OrderBy(n => n.Substring(n.Length - 1)));
		Game.Click<EndingMenuManager>(e => e.backToMainMenu());
		Assert.Equal("StartingMenu", Application.loadedLevelName);
		Assert.True(final == null);
	}

	[Fact]
	public void MaxScoreNamesTheWinnerAndTiesGoToTheLaterPlayer()
	{
		Engine.Reset();
		FinalScore score = new GameObject("FinalScore").AddComponent<FinalScore>();
		score.setScore1(5);
		score.setScore2(9);
		score.setScore3(2);
		score.setScore4(1);
		Assert.Equal(2, score.maxScore());
		score.setScore3(9);
		Assert.Equal(3, score.maxScore());
		score.setScore1(9);
		score.setScore4(9);
		Assert.Equal(4, score.maxScore());
	}
}
