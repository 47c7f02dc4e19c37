/*
 * Picks one of several map images from the current scene number. It copies that image's sprite and
 * size onto the shown map and sets the centring offset on either the minimap or the map selector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeMiniMap : MonoBehaviour
{

    public Image[] maps;
    public RectTransform mapParent;
    public Image map;
    public MapSelectCreater mapSelectCreater;
    public MiniMap miniMap;
    public bool isMiniMap = true;

    void Awake()
    {
        print( Main.Sington().GetUserData().nowScene);
        // Cuts the first five characters from the scene name and parses the rest, e.g. "scene3"
        // gives 3.
        SetMap(int.Parse(Main.Sington().GetUserData().nowScene.Remove(0, 5)));
    }

    public void SetMap(int _map)
    {
        // Scene numbers start at 1 and the array at 0, so 3 selects maps[2].
        _map--;
        for (int i = 0; i < maps.Length; i++)
        {
            if (i==_map)
            {
                map.sprite = maps[i].sprite;
                map.rectTransform.sizeDelta = maps[i].rectTransform.sizeDelta;
                if (isMiniMap)
                {
                    // The offset is the chosen map image's anchored position, negated.
                    miniMap.centeroffset = -maps[i].rectTransform.anchoredPosition;
                }
                else
                {
                    mapSelectCreater.centeroffset = -maps[i].rectTransform.anchoredPosition;
                }
                
            }
        }
        mapParent.sizeDelta = maps[_map].rectTransform.sizeDelta;
    }
}
