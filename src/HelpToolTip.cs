/*
 * Keeps tooltip text and, at Start, falls back to its own UISprite if no icon is set.
 */
using UnityEngine;

public class HelpToolTip : MonoBehaviour
{
    public UISprite IconSprite;
    public string ToolTipString;

    void Start()
    {
        if(IconSprite == null)
        {
            IconSprite = gameObject.GetComponent<UISprite>();
        }
    }

    public void OnTooltip()
    {
    }
}
