/*
 * Runs in the editor each time StartFunc is ticked, then clears the flag. It walks BlocksTran,
 * records the first transform found for each name in NewBlocksTran, and deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class DubTest : MonoBehaviour
{
    public bool StartFunc;
    public Transform PreviousTran;
    public Transform NewTran;
    public List<Transform> BlocksTran = new List<Transform>();
    public List<Transform> NewBlocksTran = new List<Transform>();
    public List<string> NewBlocks = new List<string>();

    void StartMethod()
    {
        foreach (Transform child in BlocksTran)
        {
            // Check if any child are dub

            if (!NewBlocks.Contains(child.name))
            {
                NewBlocks.Add(child.name);
                NewBlocksTran.Add(child);
                child.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        if (StartFunc)
        {
            StartMethod();
            StartFunc = false;
        }
    }
}
