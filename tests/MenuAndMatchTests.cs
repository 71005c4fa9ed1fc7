using UnityEngine;
using Xunit;

// 001: the main menu, the bet scene, the online match and the scenery.
public class MenuAndMatchTests : GameTest
{
    [Fact]
    public void GrassSpannerSpawnsGrassThatMovesRightAndIsRemovedPastEleven()
    {
        var grass = Host.Prefab("grass");
        grass.AddComponent<BackGrassScript>();
        var spanner = At("BackGrassSpanner", 8, -3).AddComponent<GrassSpannerScript>();
        spanner.grass = new[] { grass };
        spanner.moveSpeed = 0.5f;
        Host.Run(1.04f);
        var spawned = GameObject.Find("grass(Clone)");
        Assert.Equal(new Vector2(8.5f, -3), (Vector2)spawned.transform.position);
        Host.Run(0.2f);
        Assert.False(spawned);
    }
}
