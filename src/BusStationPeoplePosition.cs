/*
 * Tags an object with one of three places around a bus station, UnderStation by default.
 */
using UnityEngine;

public class BusStationPeoplePosition : MonoBehaviour
{

    public PositionState state = PositionState.UnderStation;

    public enum PositionState
    {
        BesideSit,
        OnRoad,
        UnderStation
    }


}
