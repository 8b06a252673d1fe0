using UnityEngine;
/// <summary>
/// Pays its reward each time the object is enabled, so re-enabling a pooled instance pays again.
/// </summary>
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
    string RewardString;

    void OnEnable()
    {
        // Only Gold and Diamond are paid out, by the "+" popup, which pays what it shows. Other
        // reward types show the amount with the label left from an earlier enable, or null on the
        // first one.
        switch (RewardType)
        {
            case _RewardType.Gold:
                RewardString = "Gold";
                break;
            case _RewardType.Diamond:
                RewardString = "Diamond";
                break;
        }
        GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward(RewardString, "+" , RewardAmount, transform.localPosition, 0f));
    }
}
