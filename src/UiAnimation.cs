/*
 * Plays the frames on the object's Image: PlayOnce starts it, and Update advances a timer on
 * scaled or unscaled time. Frame index is timer / frameTime. When the timer reaches frames ×
 * frameTime, play either stops or wraps, and a pending onEnd is fired.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UiAnimation : MonoBehaviour
{
    public Sprite[] frames;
    public float frameTime = 0.1f;
    // 0 plays once; any other value loops.
    public int loop;

    Image image;
    UnityAction onEnd;
    bool isPlaying;
    bool ignoreTimeScale;
    float timer;

    public void PlayOnce(bool ignoreTimeScale)
    {
        PlayOnce(null, ignoreTimeScale);
    }

    public void PlayOnce(UnityAction onEnd, bool ignoreTimeScale)
    {
        this.onEnd = onEnd;
        this.ignoreTimeScale = ignoreTimeScale;
        timer = 0;
        isPlaying = true;
        // Shows frame 0 at once, before the first Update.
        ShowFrame(0);
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        timer += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        int count = frames == null ? 0 : frames.Length;
        // With 4 frames of 0.1 s the end is reached once the timer hits 0.4 s; with no frames, on
        // the first Update.
        if (timer >= count * frameTime)
        {
            // onEnd comes once, after the first play.
            UnityAction end = onEnd;
            onEnd = null;
            if (loop == 0)
            {
                isPlaying = false;
            }
            else
            {
                // A loop wraps the timer: 0.43 % 0.4 gives 0.03, so frame 0; with no frames it
                // resets to 0 instead of taking a remainder by zero.
                timer = count == 0 ? 0 : timer % (count * frameTime);
            }
            if (end != null)
            {
                end();
            }
            // end() may call PlayOnce, which sets isPlaying again; a stopped animation keeps its
            // last shown frame because no ShowFrame follows.
            if (!isPlaying)
            {
                return;
            }
        }
        // A timer of 0.25 with frameTime 0.1 shows frame 2.
        ShowFrame((int)(timer / frameTime));
    }

    void ShowFrame(int index)
    {
        if (frames == null || index >= frames.Length)
        {
            return;
        }
        if (image == null)
        {
            image = GetComponent<Image>();
        }
        image.sprite = frames[index];
    }
}
