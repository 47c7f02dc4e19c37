/*
 * Shows a number in a Text and counts it toward each new target. Subclasses override DoUpdate, a
 * coroutine started on enable and stopped on disable, and feed targets through FreashCoins. The
 * first target is written directly. A later change starts a one-second count and plays the
 * GetReward sound, and new targets are ignored until that count ends and FreshFlag is set again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberShowWithAnim : MonoBehaviour
{
    public Text text;
    int money = 232;
    bool firstEnter = true;
    bool FreshFlag = true;
    Coroutine updateRoutine;
    // Use this for initialization


    void Start()
    {

    }

    public virtual void OnEnable()
    {
        StartUpdate();
    }

    public virtual void OnDisable()
    {
        StopUpdate();
        // Hiding stops the count, so show its end value and take new targets again.
        if (!FreshFlag)
        {
            text.text = money.ToString();
            FreshFlag = true;
        }
    }

    public void StartUpdate()
    {
        updateRoutine = StartCoroutine(DoUpdate());
    }

    public void StopUpdate()
    {
        if (updateRoutine != null)
        {
            StopCoroutine(updateRoutine);
            updateRoutine = null;
        }
    }


    public virtual IEnumerator DoUpdate()
    {
        yield return null;
    }


    public static class CoroutineUtil
    {

        /// <summary>
        /// Measures with Time.realtimeSinceStartup, so the wait ignores time scale.
        /// </summary>
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }


    public void FreashCoins(int targetNumber)
    {
        if (!FreshFlag)
        {
            return;
        }


        if (firstEnter)
        {
            text.text = targetNumber.ToString();
            money = targetNumber;
            firstEnter = false;

        }

        if (targetNumber != money)
        {
            FreshFlag = false;


            money = targetNumber;
            // The count starts from whatever the text shows, so it must hold a plain integer or
            // int.Parse throws.
            int i = int.Parse(text.text);
            StartCoroutine(DoAnim(text, i, targetNumber, 1f, delegate
            {
                FreshFlag = true;
            }));

            DarkTonic.MasterAudio.MasterAudio.PlaySound("GetReward");
        }
    }
    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, Action callback = null)
    {
        float timer = 0f;
        while (timer <= time)
        {
            if (TimeManager.scale == 0)
            {
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }
            // Linear step: from 100 to 200 over 1 s, timer 0.25 shows 125. The last step can pass
            // the target, so the exact value is written after the loop.
            numberText.text = ((int)(from + (timer / time) * (to - from))).ToString();
            yield return null;
        }
        numberText.text = to.ToString();

        if (callback != null)
            callback();
    }
}
