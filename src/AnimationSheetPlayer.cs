/*
 * Steps a UISprite through a list of sprite names on a timer, either once or forever. Separately,
 * it plays a fixed three-frame touch animation on request. Awake caches the sprite so both
 * coroutines can use it.
 */
using UnityEngine;
using System.Collections;

public class AnimationSheetPlayer : MonoBehaviour
{
    public enum _PlayMode { Once, Loop }
    public _PlayMode PlayMode;
    public bool PlayOnStart = true;
    public float AnimationSpeed = 0.1f;
    public string[] SpriteName;
    UISprite getSprite;

    void Awake()
    {
        getSprite = GetComponent<UISprite>();
    }

    void Start()
    {
        if (PlayOnStart)
        {
            StartCoroutine(PlayAnimation());
        }
    }

    public void PlayClick()
    {
        StartCoroutine(ITPlayClick());
    }

    IEnumerator ITPlayClick()
    {
        // The touch cue shows frame A for half a second, then B for a tenth of a second, then
        // returns to A.
        getSprite.spriteName = "1_Finger_Touch_A";
        yield return new WaitForSeconds(0.5f);
        getSprite.spriteName = "1_Finger_Touch_B";
        yield return new WaitForSeconds(0.1f);
        getSprite.spriteName = "1_Finger_Touch_A";
    }

    IEnumerator PlayAnimation()
    {
        if (PlayMode == _PlayMode.Loop)
        {
            while (true)
            {
                for (int i = 0; i < SpriteName.Length; i++)
                {
                    getSprite.spriteName = SpriteName[i];
                    yield return new WaitForSeconds(AnimationSpeed);
                }
                // This sets the first frame again between passes, and the next pass sets it at
                // once, so no extra wait is added.
                getSprite.spriteName = SpriteName[0];
            }
        }
        else
        {
            for (int i = 0; i < SpriteName.Length; i++)
            {
                getSprite.spriteName = SpriteName[i];
                yield return new WaitForSeconds(AnimationSpeed);
            }
        }
        // Only Once mode reaches this line, because the loop never exits; after the last frame's
        // wait, the sprite goes back to its first frame.
        getSprite.spriteName = SpriteName[0];
    }
}
