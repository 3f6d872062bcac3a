using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// super, sprite animation from ngui
/// </summary>
[RequireComponent(typeof(UISprite))]
public class CustomSpriteAnimation : MonoBehaviour {
    public GameObject mGameObject;
    /// <summary>
    /// Message name sent to mGameObject each time an end is reached; both must be set.
    /// </summary>
    public string onComplete = null;
    private UISprite mSprite;
    private float mDelta = 0f;
    private int mIndex = 0;
    private UIButton buttonComponent;
    /// <summary>
    /// 1 plays forward, -1 in reverse, and 0 holds the frame. It starts at 0, so nothing plays
    /// until playForward or playReverse is called.
    /// </summary>
    public int direction = 0;

    /// <summary>
    /// Number of frames in the animation.
    /// </summary>
    public int frames { get { return mSpriteNames.Count; } }

    /// <summary>
    /// Seconds between frames. At 0 or below, one frame advances on every Update.
    /// </summary>
    public float delay = 1f;
    /// <summary>
    /// Delay between frames.
    /// </summary>
    public float mDelay { get { return delay; } set { delay = value; } }

    public string mPrefix = string.Empty;
    /// <summary>
    /// Set the name prefix used to filter the sprites.
    /// </summary>
    public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }

    public bool mLoop = true;
    /// <summary>
    /// Set the animation to be repeating or not.
    /// </summary>
    public bool loop { get { return mLoop; } set { mLoop = value; } }

    private bool mActive = true;

    /// <summary>
    /// Whether the animation is still playing.
    /// </summary>
    public bool isPlaying { get { return mActive; } }
    private List<string> mSpriteNames = new List<string>();
    public bool setMakePixelPerfect = true;

    /// <summary>
    /// Rebuild the sprite list first thing.
    /// </summary>

    private void Start() {
        RebuildSpriteList();
        buttonComponent = gameObject.GetComponent<UIButton>();
    }

    void Update() {
        // At least two sprites are needed to animate.
        if (mActive && mSpriteNames.Count > 1 && direction != 0 ) {
            // NGUI real time, so the animation runs even while Time.timeScale is 0.
            mDelta += RealTime.deltaTime;
            float rate = delay;

            if (rate <= mDelta) {
                // Leftover time carries into the next frame, e.g. a delay of 0.1 with 0.13 elapsed
                // leaves 0.03.
                mDelta = rate > 0f ? mDelta - rate : 0f;
                mIndex += direction;

                // Either end counts: stepping past the last frame going forward, or going back
                // reaching frame 0, or stepping past it when looping so frame 0 is shown.
                if (mIndex >= mSpriteNames.Count || mIndex < 0 || mIndex == 0 && !loop) {
                    if (loop) {
                        // Forward wraps to the first frame, reverse to the last.
                        mIndex = mIndex > 0? 0: mSpriteNames.Count - 1;
                    } else {
                        mActive = false;
                    }
                    // When looping, the message is sent at every wrap, not once.
                    if(mGameObject != null && onComplete != null) {
                        mGameObject.SendMessage(onComplete);
                    }
                }
                // The clamp keeps a stopped animation on its end frame.
                mIndex = Mathf.Clamp(mIndex, 0, mSpriteNames.Count - 1);
                mSprite.spriteName = mSpriteNames[mIndex];
                if(buttonComponent != null) {
                    // Keeps UIButton's normal sprite equal to the current frame, so the button
                    // shows this frame in its normal state.
                    buttonComponent.normalSprite = mSpriteNames[mIndex];
                }
                if(setMakePixelPerfect) {
                    mSprite.MakePixelPerfect();
                }
            }
        }
    }

    public void playForward() {
        direction = 1;
        mActive = true;
    }

    public void playReverse() {
        direction = -1;
        mActive = true;
    }

    public void stop() {
        direction = 0;
        mActive = false;
    }

    /// <summary>
    /// Takes the atlas sprites whose names start with the prefix (all of them if it is empty),
    /// sorted by name. "run2" sorts after "run10", so frame numbers need padding.
    /// </summary>
    private void RebuildSpriteList() {
        if (mSprite == null)
            mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();

        if (mSprite != null && mSprite.atlas != null) {
            List<UISpriteData> sprites = mSprite.atlas.spriteList;

            for (int i = 0, imax = sprites.Count; i < imax; ++i) {
                UISpriteData sprite = sprites[i];

                if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix)) {
                    mSpriteNames.Add(sprite.name);
                }
            }
            mSpriteNames.Sort();
        }
    }

    /// <summary>
    /// Reset the animation to the beginning.
    /// </summary>

    public void Reset() {
        // Restarts at frame 0 but keeps the direction, so with a direction of 0 nothing advances.
        mActive = true;
        mIndex = 0;

        if (mSprite != null && mSpriteNames.Count > 0) {
            mSprite.spriteName = mSpriteNames[mIndex];
            mSprite.MakePixelPerfect();
        }
    }
}
