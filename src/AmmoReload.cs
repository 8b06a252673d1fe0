using UnityEngine;
using System.Collections;
using UnityStandardAssets.Cameras;
using UnityEngine.EventSystems;
using PathologicalGames;

using CodeStage.AntiCheat.ObscuredTypes;

public class AmmoReload : MonoBehaviour
{
    public ObscuredFloat ReloadTimer;
    public bool BeginReload;
    UISprite GetSprite;

    // Use this for initialization
    void Start()
    {
        GetSprite = GetComponent<UISprite>();
    }

    /// <summary>
    /// Must be started with StartCoroutine. It acts only while BeginReload is false, that is while
    /// the clip is not already reloading.
    /// </summary>
    public IEnumerator SetReload()
    {
        if (!BeginReload)
        {
            BeginReload = true;
            GetSprite.color = Color.black;
            // One ammo is held back while the sprite shows black. It is returned after ReloadTimer
            // seconds of scaled time.
            DatabaseController.Instance.GetSaveSystem.MasterShotAmmo--;
            yield return new WaitForSeconds(ReloadTimer);
            DatabaseController.Instance.GetSaveSystem.MasterShotAmmo++;
            GetSprite.color = Color.white;
            BeginReload = false;
        }
    }
}
