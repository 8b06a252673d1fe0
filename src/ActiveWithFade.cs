/*
 * Holds an active flag and target objects; on Start it removes itself if the first target has no
 * UISprite, UIPanel or UILabel.
 */
using UnityEngine;

public class ActiveWithFade : MonoBehaviour
{
    public bool ActiveStatus;
    public GameObject[] Target;

    void Start()
    {
        if (Target[0].GetComponent<UISprite>() == null && Target[0].GetComponent<UIPanel>() == null && Target[0].GetComponent<UILabel>() == null)
        {
            Debug.LogWarning("You need a UISprite, UIPanel or UILabel for this script to work.");
            DestroyImmediate(this);
        }
    }
}
