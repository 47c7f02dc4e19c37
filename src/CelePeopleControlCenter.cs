/*
 * Keeps a static instance that maps a group number from 0 to 6 onto a set of passenger indexes
 * taken from 1 to 4. It does this once for the current group and once for a group saved in
 * PlayerPrefs under "oncarindex". Every group contains index 1, and each count field matches the
 * length of its array.
 */
using UnityEngine;

public class CelePeopleControlCenter : MonoBehaviour {
    public static CelePeopleControlCenter _instance;
    public int index =0;
    public int usdIndex = 0;
    public int[] peopleIndexs;
    public int[] uesdPeopleIndexs;
    public int peoplecount = 1;
    public int usedPeopleCount = 1;
    void Awake()
    {
        _instance = this;
        // Group 4, {1, 2, 3}, is the default current set. The saved group is loaded only when the
        // stored value is non-zero, and PlayerPrefs.GetInt returns 0 for a missing key, so a saved
        // 0 looks the same as no saved group.
        GetCelePeopleGroup(4);

        if(PlayerPrefs.GetInt("oncarindex")!=0)
        {
            GetUsedCelePeopleGroup(PlayerPrefs.GetInt("oncarindex"));

        }
    }
    // Use this for initialization
	void Start () {
	
    }
	
    // Update is called once per frame
	void Update () {
	   
    }

    public void RandomPeople()
    {
        // Integer Random.Range excludes 6, so case 6, {1, 3, 4}, is never picked here.
        int newindex = Random.Range(0,6);
        Debug.Log("Now People Group is :"+ newindex);
        GetCelePeopleGroup(newindex);
    }
    public void GetUsedCelePeopleGroup(int index)
    {
        usdIndex = index;
        // Values outside 0 to 6 match no case: usdIndex is still updated, but the count and the
        // array keep their previous contents.
        switch (index)
        {
            case 0:
                usedPeopleCount = 1;
                uesdPeopleIndexs = new int[] { 1};
                break;
            case 1:
                usedPeopleCount = 2;
                uesdPeopleIndexs = new int[] { 1, 2} ;
                break;
            case 2:
                usedPeopleCount = 2;
                uesdPeopleIndexs = new int[] { 1, 3};
                break;
            case 3:
                usedPeopleCount = 2;
                uesdPeopleIndexs = new int[] { 1, 4};
                break;
            case 4:
                usedPeopleCount = 3;
                uesdPeopleIndexs = new int[] { 1, 2, 3};
                break;
            case 5:
                usedPeopleCount = 3;
                uesdPeopleIndexs = new int[] { 1, 2, 4 };
                break;
            case 6:
                usedPeopleCount = 3;
                uesdPeopleIndexs = new int[] { 1, 3, 4 };
                break;
        }
    }
    public void GetCelePeopleGroup(int index)
    {
        this.index = index;
        // Uses the same table as GetUsedCelePeopleGroup but writes the current-group fields.
        switch (index)
        {
            case 0:
                peoplecount =1;
                peopleIndexs = new int[] { 1 };
                break;
            case 1:
                peoplecount = 2;
                peopleIndexs = new int[] { 1, 2};
                break;
            case 2:
                peoplecount = 2;
                peopleIndexs = new int[] {1, 3};
                break;
            case 3:
                peoplecount = 2;
                peopleIndexs = new int[] { 1, 4};
                break;
            case 4:
                peoplecount = 3;
                peopleIndexs = new int[] { 1, 2, 3 };
                break;
            case 5:
                peoplecount = 3;
                peopleIndexs = new int[] { 1, 2, 4 };
                break;
            case 6:
                peoplecount = 3;
                peopleIndexs = new int[] { 1, 3, 4};
                break;
        }
    }

}
