/*
 * Plays reward items one after another in a single DOTween sequence and calls back when all are
 * done. For each item whose value text is not "0", it snaps the item to startPosition and appends
 * its Show, a pause of animIntervalTime, then its Hide, each move taking 0.35 s.
 */
using UnityEngine;
using DG.Tweening;
using System;
using DarkTonic.MasterAudio;

public class InGameRewardPanel : MonoBehaviour
{
    public RewardAnimItem[] RewardAnimItem;

    public Transform startPosition;
    public Transform showPosition;
    public Transform hidePosition;

    public float animIntervalTime=0.5f;



    // Use this for initialization
    void Start()
    {

    }

    [ContextMenu("ShowInfos")]
    public void TestShow()
    {
        ShowInfos();
    }

    public void ShowInfos(Action _callBack = null)
    {
        var sequence = DOTween.Sequence();

        for (int i = 0; i < RewardAnimItem.Length; i++)
        {
            if (RewardAnimItem[i].valueText.text != "0")
            {
                RewardAnimItem[i].transform.position = startPosition.position;


                sequence.Append(RewardAnimItem[i].Show(showPosition, 0.35f));

                sequence.AppendInterval(animIntervalTime);

                sequence.Append(RewardAnimItem[i].Hide(hidePosition, 0.35f));

            }




        }


        sequence.PlayForward();

        // The callback runs once the whole sequence, including the last Hide, has completed.
        sequence.OnComplete(delegate
        {
            if (_callBack != null)
            {
                _callBack();
            }
        });
    }
}
