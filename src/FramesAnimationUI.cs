/*
 * Plays a list of textures as a flipbook on a sibling Image, one frame every delay seconds. play
 * sets the direction and an optional end callback. The animation wraps when loop is set, and
 * otherwise stops at either end and runs the callback once. stop halts it and drops the callback.
 * SortTextures orders the frames by name from the component's context menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FramesAnimationUI : MonoBehaviour
{
    public Texture2D[] textures;

    private Image image;
    private float mDelta = 0f;
    private int mIndex = 0;
    /// <summary>
    /// Zero means not started, so nothing plays until play is called, even with mActive true.
    /// </summary>
    private int direction = 0;
    private Action endAction = null;
    private Sprite mSprite = null;


    public float delay = 1f;
    public bool loop = true;

    bool mActive = true;

    [ContextMenu("Sort Textures")]
    public void SortTextures() {
        Array.Sort(textures, delegate (Texture2D x, Texture2D y) {
            return String.Compare(x.name, y.name);
        });

    }



    private void Start()
    {
        image = GetComponent<Image>();
    }

    private void Update()
    {
        // Needs at least two textures, since a single frame has nothing to switch to.
        if (mActive && textures.Length > 1 && direction != 0)
        {
            mDelta += Time.deltaTime;
            if (delay <= mDelta)
            {
                // Keeps the overshoot so the timing doesn't drift. With a delay of 0 or less, a
                // frame advances on every Update.
                mDelta = (delay > 0f) ? (mDelta - delay) : 0;
                mIndex = mIndex + direction;
                if (mIndex >= textures.Length || mIndex < 0) {
                    if(loop) {
                        // Wraps to the other end. Example: stepping back from frame 0 with 5
                        // textures goes to 4.
                        mIndex = ((mIndex < 0) ? textures.Length - 1 : 0);
                    } else {
                        // Without looping, playback stops once it passes either end, and the
                        // callback is cleared so it runs only once.
                        mActive = false;
                        if(endAction != null) {
                            endAction();
                            endAction = null;
                        }
                    }
                }

                // After a non-looping stop this pulls the index back in range, so the end frame is
                // shown last.
                mIndex = Mathf.Clamp(mIndex, 0, textures.Length - 1);
                // Each step allocates a new Sprite and destroys the one it made before.
                if (mSprite != null) {
                    Destroy(mSprite);
                }
                image.sprite = mSprite = Sprite.Create(textures[mIndex], new Rect(0, 0, textures[mIndex].width, textures[mIndex].height), new Vector2(0.5f, 0.5f));
            }
        }
    }

    /// <summary>
    /// Does not reset mIndex or mDelta, so playback goes on from the current frame.
    /// </summary>
    public void play(bool pDirection = true, Action pEndAction = null)
    {
        this.direction = pDirection ? 1 : -1;
        mActive = true;
        endAction = pEndAction;
    }
    
    public void stop()
    {
        this.direction = 0;
        mActive = false;
        endAction = null;
    }
}
