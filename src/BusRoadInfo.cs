using UnityEngine;

public class BusRoadInfo : MonoBehaviour
{
    // The passengers aboard now, as saved for the map.
    public string PeopleInfoStr
    {
        get { return MultiSceneManage.GetSingle().nowScene.nowPeopleNumber.ToString(); }
    }
}
