using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests
{
	static int Water()
	{
		return Game.All<CenterTile>().Count(t => !t.centerTileState);
	}

	[Fact]
	public void GeneratesLinkedTilesWithWaterGroups()
	{
		Game.Load("SandboxLevel");
		CenterTile[] tiles = Game.All<CenterTile>().ToArray();
		Assert.Equal(520, tiles.Length);
		Assert.All(tiles, t => Assert.True((t.neighbourUp == null || t.neighbourUp.neighbourDown == t) && (t.neighbourLeft == null || t.neighbourLeft.neighbourRight == t)));
		Assert.Equal(26, tiles.Count(t => t.neighbourUp == null));
		Assert.Equal(20, tiles.Count(t => t.neighbourLeft == null));
		CenterTile[] water = tiles.Where(t => !t.centerTileState).ToArray();
		Assert.NotEmpty(water);
		Assert.All(water, t => Assert.StartsWith("water", Game.Sprite(t)));
		var shore = water.SelectMany(t => new[] { t.neighbourUp, t.neighbourDown, t.neighbourLeft, t.neighbourRight }).Where(n => n != null && n.centerTileState);
		Assert.All(shore, t => Assert.NotEqual("grassZero", Game.Sprite(t)));

		BaseGenerator generator = Object.FindObjectOfType<BaseGenerator>();
		CenterTile last = tiles.Single(t => t.neighbourDown == null && t.neighbourRight == null);
		int before = Water();
		generator.RandomizeLevel(last);
		Assert.True(Water() > before);
		before = Water();
		generator.PercentageRandomize(last, 50);
		Assert.True(Water() > before);
	}

	[Fact]
	public void ProvaTileTurnsItsTileToWaterAndBordersItsNeighbours()
	{
		Game.Load("SandboxLevel");
		CenterTile tile = Game.Tile(4, 4);
		new GameObject("ProvaTile").AddComponent<ProvaTile>().tileProva = tile;
		Game.Run(0.1f);
		Assert.Equal("waterFour", Game.Sprite(tile));
		Assert.All(new[] { tile.neighbourUp, tile.neighbourDown, tile.neighbourLeft, tile.neighbourRight }, n => Assert.Equal("grassOne", Game.Sprite(n)));
	}

	[Fact]
	public void GrassBordersFollowTheWaterAround()
	{
		Game.Load("SandboxLevel");
		CenterTile tile = Game.Tile(4, 4);
		tile.neighbourUp.changeState();
		Assert.Equal("grassOne", Game.Sprite(tile));
		tile.neighbourLeft.changeState();
		Assert.Equal("grassTwoDownRight", Game.Sprite(tile));
		tile.neighbourDown.changeState();
		Assert.Equal("grassThreeDown", Game.Sprite(tile));

		CenterTile shore = Game.Tile(10, 4);
		shore.neighbourUp.changeState();
		shore.changeState();
		Assert.Equal("waterThreeUp", Game.Sprite(shore));
		Assert.Equal("waterThreeDown", Game.Sprite(shore.neighbourUp));
	}
}
