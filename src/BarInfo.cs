/*
 * Holds references to a boss name label and an icon sprite.
 */
using UnityEngine;

public class BarInfo : MonoBehaviour
{
    public UILabel BossName;
    public UISprite BossIcon;
}
