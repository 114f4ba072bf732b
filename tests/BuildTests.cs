/*
 * Drives the game through the shared Play helpers and checks three rules: a custom race accepts
 * only a whole track length above zero, lane numbers map to mirrored anchor positions, and saved
 * cash is clamped when it is reloaded.
 */
using UnityEngine;
using Xunit;

public class BuildTests : Play
{
	[Theory]
	[InlineData("25", 3, 25)]
	[InlineData("abc", 2, 0)]
	[InlineData("0", 2, 0)]
	public void CustomRaceTakesOnlyAWholeTrackLengthAboveZero(string typed, int level, int length)
	{
		PlayerPrefs.SetInt("UnlockedToLevel", 9);
		Load(2);
		Do("click", "Custom Game");
		Do("type", typed);
		Do("click", "Race!");
		// "abc" and "0" leave the game on level 2, and TrackLength reads 0 because Play's
		// constructor deleted all PlayerPrefs before the test.
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(length, PlayerPrefs.GetInt("TrackLength"));
	}

	[Fact]
	public void LanesMapToAnchorsMirroredAcrossTheRoadAndLaneZeroKeepsTheAnchor()
	{
		var car = new GameObject("car").AddComponent<CarAINonRigid>();
		car.lane = 4;
		car.CorrelateLaneToPosition();
		Assert.Equal(47, car.anchorPoint);
		car.lane = -4;
		car.CorrelateLaneToPosition();
		Assert.Equal(-47, car.anchorPoint);
		car.lane = 0;
		car.CorrelateLaneToPosition();
		// Lane 0 leaves the anchor from the previous lane, which is -47, rather than moving it to
		// the road's centre.
		Assert.Equal(-47, car.anchorPoint);
	}

	[Theory]
	[InlineData(20000000, 10000000)]
	[InlineData(-5, 0)]
	public void ReloadCashClampsSavedMoney(int saved, int cash)
	{
		PlayerPrefs.SetInt("PlayerMoney", saved);
		GlobalMoney.ReloadCash();
		Assert.Equal(cash, GlobalMoney.cash);
		Assert.Equal(cash, PlayerPrefs.GetInt("PlayerMoney"));
	}
}
