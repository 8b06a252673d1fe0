/*
 * When Commence is ticked, renames each object to the text before its first '|', followed by '|'
 * and its local position, so running it again replaces the old suffix.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenameObjects : MonoBehaviour
{
    public bool Commence;
    public GameObject[] Objects;

    void StartRenaming()
    {
        foreach (GameObject child in Objects)
        {
            char cutLetter = '|';
            string[] parts = child.name.Split(cutLetter);
            child.name = parts[0] + "|" + child.transform.localPosition.ToString();
        }
    }

    void Update()
    {
        if (Commence)
        {
            Commence = false;
            StartRenaming();
        }
    }
}
