/*
 * Checks the game's start and one trip: the station map lists stops nearest the bus first, and a
 * trip from Harbour to Market updates Map, the saved bus position, the played-level count and
 * money.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RouteTests : GameTest
{
    [Fact]
    public void InGameStartOpensTheStationMapNearestFirst()
    {
        Play();
        Assert.Equal(new[] { "Harbour", "Market", "School", "Park" }, Rows());
        Assert.True(Find<MapSelectUIControl>("StationMap").gameObject.activeInHierarchy);
    }

    [Fact]
    public void TripCarriesPassengersToTheChosenStop()
    {
        Play();
        Board("Market");
        Assert.Equal(1, Map.nowPeopleNumber);
        Assert.Equal(1, Map.nextMissionIndex);
        Drive(1, 3.9f);
        EngineHost.Run(8);
        Assert.Equal(0, Map.nowPeopleNumber);
        Assert.Equal(1, Map.nowMissionIndex);
        Assert.Equal(new Vector3(0, 0, Scenes.StopSpacing), Map.oldCarPosition());
        Assert.Equal(1, RatemeLevelHandler.PlayedLevelCount());
        Assert.Equal(101, Main.Sington().GetUserData().money);
        Assert.True(Find<Transform>("ScenePanel").gameObject.activeInHierarchy);
        Program.Click("Map");
        // Reopening the map from stop 1 reorders the rows by distance from the new position.
        Assert.Equal(new[] { "Market", "Harbour", "School", "Park" }, Rows());
    }
}
