/*
 * Shows only the hammer model and impact effect that match the saved hammer level. Each pound then
 * plays that effect and its sound, and briefly squashes the block's Y scale.
 */
using UnityEngine;


using DG.Tweening;
using UnityEngine.EventSystems;

public class HammerAI : MonoBehaviour
{
    public Transform BlockTransform;

    public ParticleSystem[] Impact;
    public GameObject[] HammerLevel;

    private void OnEnable()
    {
        // Everything is hidden first so that only the current level's pieces stay visible after a
        // level change.
        foreach (GameObject go in HammerLevel)
            go.SetActive(false);

        foreach (ParticleSystem ps in Impact)
            ps.gameObject.SetActive(false);

        if (DatabaseController.Instance != null)
        {
            // Both arrays are indexed by the same saved level, so each needs one entry per level
            // in matching order.
            HammerLevel[(int)DatabaseController.Instance.GetSaveSystem.HammerLevel].SetActive(true);
            Impact[(int)DatabaseController.Instance.GetSaveSystem.HammerLevel].gameObject.SetActive(true);
        }
    }

    public void PlayPoundParticle()
    {
        Impact[(int)DatabaseController.Instance.GetSaveSystem.HammerLevel].Play();
        Impact[(int)DatabaseController.Instance.GetSaveSystem.HammerLevel].GetComponent<AudioSource>().Play();

        if (BlockTransform.gameObject != null)
            BlockWorking(BlockTransform.gameObject);
    }

    void BlockWorking(GameObject picked)
    {
        if (picked != null && picked.layer == 24)
        {
            // Layer 24 blocks go from Y scale 1 to 0.9; others from 0.1 to 0.09.
            picked.transform.DOScaleY(0.9f, 0.1f);
            // The 0.3s delay lets the 0.1s squash finish and hold before restoring.
            picked.transform.DOScaleY(1f, 0.1f).SetDelay(0.3f);
        }
        else
        {
            picked.transform.DOScaleY(0.09f, 0.1f);
            picked.transform.DOScaleY(0.1f, 0.1f).SetDelay(0.3f);
        }
    }
}
