/*
 * Removes 3 or 4 random passengers at start, then waits until every remaining passenger object is
 * inactive. At that point it destroys its parent object, hides the "OpenBusDoor2" tween and posts
 * the "BusPeopleGoInOver" notification.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BusParkMission : MonoBehaviour {
    public List<DancePeople> list;
    public BusRoadInfo info;
    private int nowindex = 0;
    bool detect =false;
    // Use this for initialization
    void Start () {
        // Integer Random.Range excludes its upper bound, so num is 3 or 4.
        int num = UnityEngine.Random.Range(3, 5);
        for (int i = 0; i < num; i++)
        {
            int index = UnityEngine.Random.Range(0, list.Count);
            Destroy(list[index].gameObject);
            list.RemoveAt(index);
        }
        detect = true;
  
    }
    void ParkOK(GameObject obj)
    {
      

    }
    void NextPeople()
    {
       
        

    }
    // Update is called once per frame
    void Update () {
        // The check waits until Start has trimmed the list.
        if(!detect)
        {
            return;
        }
	    for(int i=0;i<list.Count;i++)
        {
            if(list[i].gameObject.activeSelf)
            {
                return;
            }
        }
        Destroy(transform.parent.gameObject);
        UITween.HideTween("OpenBusDoor2");
        NotificationCenter.DefaultCenter.PostNotification(this,"BusPeopleGoInOver");

    }
}
