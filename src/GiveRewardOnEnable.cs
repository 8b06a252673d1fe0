/*
 * Each time the object is enabled, its reward type is turned into a display name and passed with
 * RewardAmount and this object's local position to GUILogics.GivePopReward. The coroutine is
 * started on the GUILogics instance rather than on this component, so it is driven by that object
 * and not by this one.
 */
using UnityEngine;
public class GiveRewardOnEnable : MonoBehaviour
{   
    public enum _RewardType
    {
        Gold,
        Wood,
        Water,
        Sand,
        Diamond,
        Iron
    }

    public _RewardType RewardType;
    public int RewardAmount;
    /// <summary>
    /// Rewritten on every enable. A RewardType value that no case covers leaves the name from the
    /// previous enable, or null on the first one.
    /// </summary>
    string RewardString;

    void OnEnable()
    {
        // Paid out by the "+" popup, which pays what it shows: gold, diamonds, or raw blocks into
        // the inventory.
        switch (RewardType)
        {
            case _RewardType.Gold:
                RewardString = "Gold";
                break;
            case _RewardType.Wood:
                RewardString = "Raw Wood";
                break;
            case _RewardType.Water:
                RewardString = "Raw Water";
                break;
            case _RewardType.Sand:
                RewardString = "Raw Sand";
                break;
            case _RewardType.Iron:
                RewardString = "Raw Iron";
                break;
            case _RewardType.Diamond:
                RewardString = "Diamond";
                break;
        }
        GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward(RewardString, "+" , RewardAmount, transform.localPosition, 0f));
    }
}
