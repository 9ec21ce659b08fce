using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ArenaTests
{
	static Transform Corner(float x, float y)
	{
		Transform corner = new GameObject("Corner").transform;
		corner.position = new Vector3(x, y);
		return corner;
	}

	[Fact]
	public void GeneratesLinkedTilesWithWaterGroups()
	{
		Engine.Reset();
		Random.seed = 3;
		Engine.AddScene("Arena", () => {
			GameObject tile = Engine.Prefab("Tile");
			tile.tag = "Ground";
			CenterTile center = tile.AddComponent<CenterTile>();
			foreach (var field in typeof(CenterTile).GetFields().Where(f => f.FieldType == typeof(Sprite)))
				field.SetValue(center, new Sprite { name = field.Name });
			tile.AddComponent<SpriteRenderer>().sprite = center.grassZero;
			BaseGenerator generator = new GameObject("Generator").AddComponent<BaseGenerator>();
			generator.centerTile = tile;
			generator.upLeft = Corner(0, 0);
			generator.downRight = Corner(25 * 1.03f + 0.5f, -19 * 1.02f - 0.5f);
		});
		Engine.Load("Arena");
		Engine.Frame();

		CenterTile[] tiles = Object.FindObjectsOfType(typeof(CenterTile)).Cast<CenterTile>().ToArray();
		Assert.Equal(520, tiles.Length);
		Assert.All(tiles, t => Assert.True((t.neighbourUp == null || t.neighbourUp.neighbourDown == t) && (t.neighbourLeft == null || t.neighbourLeft.neighbourRight == t)));
		Assert.Equal(26, tiles.Count(t => t.neighbourUp == null));
		CenterTile[] water = tiles.Where(t => !t.centerTileState).ToArray();
		Assert.NotEmpty(water);
		Assert.All(water, t => Assert.StartsWith("water", t.GetComponent<SpriteRenderer>().sprite.name));
		var shore = water.SelectMany(t => new[] { t.neighbourUp, t.neighbourDown, t.neighbourLeft, t.neighbourRight }).Where(n => n != null && n.centerTileState);
		Assert.All(shore, t => Assert.NotEqual("grassZero", t.GetComponent<SpriteRenderer>().sprite.name));
	}
}
