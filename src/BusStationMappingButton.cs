/*
 * Drives one row of a station list. initBtn fills the name, distance and reward labels and links
 * the row to a map node and a minimap point. setBtnBg places the row and gives it an alternating
 * background. A click runs jumpToMapMission, which moves the map to this station, toggles the
 * shared "next" tween and switches both the node and this row to their selected look. The
 * background Image is cached in Awake, so the background methods need Awake to have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class BusStationMappingButton : MonoBehaviour
{

    //txt reference
    public string name;
    public float distance;
    public int reward;

    //race bg
    public Sprite bgspWhite;
    public Sprite bgspBlack;
    public Sprite bgspSelectWhite;
    public Sprite bgspSelectBlack;


    //global ui
    public Text stationName;
    public Text stationDistance;
    public Text stationMoney;

    //btn sign and minimap sign
    public BusStationNodeBtn mappingNode;
    public MiniMapPoint point;

    public int busStationID;

    public int sortID;
    private Image bg;
    public Image gou;

    void Awake()
    {
        bg = GetComponent<Image>();
    }

    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { jumpToMapMission(); });
        gou.gameObject.SetActive(false);
    }

    //sign btn all information
    public void initBtn(string name, float distance, int reward, BusStationNodeBtn node, MiniMapPoint point)
    {
        setName(name);
        setDistance(distance);
        setReward(reward);
        setNode(node);
        setPoint(point);
        // The station id is read from the node's stationNum, so a null node throws here after the
        // labels are already set.
        busStationID = node.stationNum;
    }

    public void setBtnBg(int id)
    {
        // sortID is one-based. id 0 gives sortID 1 and the black sprite, and id 1 gives sortID 2
        // and the white sprite.
        sortID = id + 1;
        transform.SetSiblingIndex(id);
        if (sortID % 2 == 0)
        {
            bg.sprite = bgspWhite;
        }
        else
        {
            bg.sprite = bgspBlack;
        }
    }

    public void setName(string name)
    {
        this.name = name;
        stationName.text = name;
    }

    public void setDistance(float dis)
    {
        this.distance = (int)dis;
        // The label shows dis / 100 truncated, with a fixed ".00": 1234 shows "12.00 km", while
        // the distance field keeps 1234.
        stationDistance.text = (int)(dis / 100) + ".00 km";
    }

    /// <summary>
    /// 设置奖励
    /// </summary>
    /// <param name="reward"></param>
    public void setReward(int reward)
    {
        this.reward = reward;
        stationMoney.text = " " + reward;
    }

    public void setNode(BusStationNodeBtn node)
    {
        mappingNode = node;
    }

    public void setPoint(MiniMapPoint point)
    {
        this.point = point;
    }

    /// <summary>
    /// Keeps setBtnBg's parity choice but uses the selected sprites, and turns on the name outline
    /// and check mark. reverseClickBg undoes all three.
    /// </summary>
    public void clickBg()
    {
        if (sortID % 2 == 0)
        {
            bg.sprite = bgspSelectWhite;
        }
        else
        {
            bg.sprite = bgspSelectBlack;
        }
        stationName.GetComponent<Outline>().enabled = true;
        gou.gameObject.SetActive(true);
    }

    public void reverseClickBg()
    {
        if (sortID % 2 == 0)
        {
            bg.sprite = bgspWhite;
        }
        else
        {
            bg.sprite = bgspBlack;
        }
        stationName.GetComponent<Outline>().enabled = false;
        gou.gameObject.SetActive(false);
    }

    #region 切换地图按钮事件
    /// <summary>
    /// 切换地图按钮事件
    /// </summary>
    public void jumpToMapMission()
    {
        CarParkUICtrl _uiCtrl = CarParkGameRule.single.uiCtrl;
        MapSelectCreater _mapSelectInstance = MapSelectCreater.single;
        _mapSelectInstance.automaticDragPosition(this, mappingNode, point);
        // The first row, sortID 1, stores -1 here.
        _mapSelectInstance.nextMissionReward = sortID - 2;

        // The saved flag lets destroyTip run only while the stored value is still 0.
        if (PlayerPrefs.GetInt("FristTimeTipdestroy", 0) == 0)
        {
            PlayerPrefs.SetInt("FristTimeTipdestroy", 1);
            CarParkGameRule.single.uiCtrl.destroyTip();
        }

        //show next btn
        if (sortID == 1)
        {
            // Row 1 hides the "next" tween if it is shown. Any other row shows it if it is hidden
            // and also calls showleve1Tip(3).
            if (_mapSelectInstance.playUiTween.isShow == true)
            {
                UITween.HideTween("next");
            }
        }
        else
        {
            if (_mapSelectInstance.playUiTween.isHide)
            {
                UITween.ShowTween("next");
                _uiCtrl.showleve1Tip(3);
            }
        }

        mappingNode.selectClick();
        clickBg();
    }
    #endregion
}
