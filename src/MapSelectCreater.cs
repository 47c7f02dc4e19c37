/*
 * Builds the station rows and map nodes from BusMissionManage's stops and keeps the two in step.
 * placeNodes, run at the start of openInitMissionPanel and refreshMiniMapPoint, creates one node
 * per stop only once, so initMapPosition and automaticDragPosition need one of those two to have
 * run first. Picking a row deselects every other row and node and scrolls mapContent to the picked
 * node. refreshMiniMapPoint then highlights the saved station or the picked one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapSelectCreater : MonoBehaviour
{
    public static MapSelectCreater single;

    public int currentMissionNum;
    public int nextMissionReward;
    public UITween playUiTween;
    public Vector2 centeroffset;
    // Node positions per map: btns[i] is the node of the stop with mission ID i.
    public List<MapBtns> mapBtns = new List<MapBtns>();

    public BusStationMappingButton rowPrefab;
    public Transform rowParent;
    public BusStationNodeBtn nodePrefab;
    public RectTransform mapContent;

    /// <summary>
    /// Rows are rebuilt on each opening; nodes are made once and kept.
    /// </summary>
    List<BusStationMappingButton> rows = new List<BusStationMappingButton>();
    List<BusStationNodeBtn> nodes = new List<BusStationNodeBtn>();

    void Awake()
    {
        single = this;
    }

    public void openInitMissionPanel()
    {
        placeNodes();
        // Rows from an earlier opening are destroyed first, so reopening never stacks a second
        // set.
        for (int i = 0; i < rows.Count; i++)
        {
            Destroy(rows[i].gameObject);
        }
        rows.Clear();

        // Nearest first, so the stop where the bus stands gets sortID 1.
        Vector3 here = BusMissionManage.single.nextMission.transform.position;
        foreach (MissionItem stop in BusMissionManage.single.missionItems.OrderBy(s => Vector3.Distance(s.transform.position, here)))
        {
            BusStationNodeBtn node = findNode(stop.ID);
            string stationName = stop.GetComponent<BusMissionItem>().stationName;
            BusStationMappingButton row = Instantiate(rowPrefab);
            row.gameObject.name = stationName;
            row.transform.SetParent(rowParent);
            row.gameObject.SetActive(true);
            row.initBtn(stationName, Vector3.Distance(stop.transform.position, here),
                BusMissionManage.single.passengeMulti, node, node.GetComponentInChildren<MiniMapPoint>(true));
            // rows.Count before the Add is the row's place in the sorted list: 0 for the nearest
            // stop, 1 for the next.
            row.setBtnBg(rows.Count);
            rows.Add(row);
        }
    }

    public void initMapPosition()
    {
        centreOn(findNode(BusMissionManage.single.nextMissionID));
    }

    public void automaticDragPosition(BusStationMappingButton btn, BusStationNodeBtn node, MiniMapPoint point)
    {
        // The picked row's station becomes the target refreshMiniMapPoint uses when fromSave is
        // false; the picked row and node themselves are not changed here.
        currentMissionNum = btn.busStationID;
        for (int i = 0; i < rows.Count; i++)
        {
            if (rows[i] != btn)
            {
                rows[i].reverseClickBg();
            }
        }
        for (int i = 0; i < nodes.Count; i++)
        {
            if (nodes[i] != node)
            {
                nodes[i].noSelectClick();
            }
        }
        centreOn(node);
    }

    public void refreshMiniMapPoint(bool fromSave)
    {
        placeNodes();
        int target = fromSave ? MultiSceneManage.GetSingle().nowScene.nextMissionIndex : currentMissionNum;
        for (int i = 0; i < nodes.Count; i++)
        {
            if (nodes[i].stationNum == target)
            {
                nodes[i].miniMapPointSelect();
            }
            else
            {
                nodes[i].noSelectClick();
            }
        }
    }

    // One node per stop, placed once at the positions listed for the map now loaded ("sceneN" -> N).
    void placeNodes()
    {
        if (nodes.Count > 0)
        {
            return;
        }
        // Remove(0, 5) drops the first five characters, so "scene12" gives 12; any other text
        // after them makes int.Parse throw.
        int map = int.Parse(MultiSceneManage.GetSingle().nowScene.sceneName.Remove(0, 5));
        List<BtnPosition> positions = mapBtns.Find(m => m.mapNum == map).btns;
        foreach (MissionItem stop in BusMissionManage.single.missionItems)
        {
            BusStationNodeBtn node = Instantiate(nodePrefab);
            node.transform.SetParent(mapContent);
            node.gameObject.SetActive(true);
            // The stop with ID 4 takes btns[4], whatever its place in missionItems.
            node.GetComponent<RectTransform>().anchoredPosition = positions[stop.ID].position;
            node.setBusStationNum(stop.ID);
            nodes.Add(node);
        }
    }

    BusStationNodeBtn findNode(int id)
    {
        return nodes.Find(n => n.stationNum == id);
    }

    void centreOn(BusStationNodeBtn node)
    {
        // A node at (200, -150) with centeroffset (0, 50) gives content (-200, 200): the content
        // moves opposite to the node, by the offset on top.
        mapContent.anchoredPosition = -node.GetComponent<RectTransform>().anchoredPosition + centeroffset;
    }
}
