using UnityEngine;
using Xunit;

public class LevelStartTests : GameTest
{
	[Fact]
	public void LoadingTheLevelSavesItsTargetScore()
	{
		LoadLevel();
		Engine.Step();

		// 3 ninjas of 1000, 2 enemies of 500, wood 100 + 100 and stone 150: 3000/2.3 + 1000 + 350/4.
		Assert.Equal(Mathf.RoundToInt(3000 / 2.3f + 1000 + 350 / 4), PlayerPrefs.GetInt("GoodScoreLevel1Clan1"));
	}
}
