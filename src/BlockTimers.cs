/*
 * Drives a pooled UI block that shows a timer and a diamond price for finishing work early.
 * UpdateLabel writes the price into the label. FastFinish reads the price back from that label,
 * charges the saved diamonds, and tells SenderObject to finish, so SenderObject must be set first.
 * Spawning moves the block to layer 5 and registers it with the UI manager, and despawning
 * unregisters it.
 */
using UnityEngine;
using PathologicalGames;

public class BlockTimers : MonoBehaviour
{
    public UILabel TimerLabel;
    public UILabel DiamondLabel;        

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DiamondAmount;
    public UISprite AlphaSprite;



    private GameObject _SenderObject;
    public GameObject SenderObject
    {
        get
        {
            return _SenderObject;
        }
        set
        {
            _SenderObject = value;
        }
    }


    public void UpdateLabel(string Time, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Diamond)
    {
        TimerLabel.text = Time;
        // A zero price shows as 1. The label only reads 0 when the free-upgrade promo is on.
        if (Diamond == 0)
            Diamond = 1;

        if (!DatabaseController.Instance.GetPromo.FreeUpgrade)
            DiamondLabel.text = Diamond.ToString();
        else
            DiamondLabel.text = "0";
    }

    // ====== Finish Rule =============
    void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        // Recurses depth first, so every descendant gets the layer, not only the direct children.
        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    void OnSpawned()
    {
        SetLayerRecursively(gameObject, 5);

        // Turns AlphaSprite and its collider back on, since a successful FastFinish turns them off
        // and a pooled block is reused.
        AlphaSprite.GetComponent<BoxCollider>().enabled = true;
        NGUITools.SetActive(AlphaSprite.gameObject, true);

        GUILogics.Instance.UIManager.Add(gameObject);
    }

    void OnDespawned()
    {
        GUILogics.Instance.UIManager.Remove(gameObject);
    }

    public void FastFinish()
    {
        // Convert Label text to Int32
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt price = System.Convert.ToInt32(DiamondLabel.text);
        DiamondAmount = price;

        if (DatabaseController.Instance.GetSaveSystem.DiamondAmount >= DiamondAmount)
        {
            AlphaSprite.GetComponent<BoxCollider>().enabled = false;
            NGUITools.SetActive(AlphaSprite.gameObject, false);

            if (DatabaseController.Instance.GetPromo.FreeUpgrade)
                DiamondAmount = 0;
            else
                DatabaseController.Instance.GetSaveSystem.DiamondAmount -= DiamondAmount;

            // Layer 18 senders must carry CreateTimer and layer 24 senders must carry BuildScript;
            // any other layer gets FinishWork by message.
            switch (SenderObject.layer)
            {
                case 18: SenderObject.GetComponent<CreateTimer>().FinishWork(); break;
                case 24: SenderObject.GetComponent<BuildScript>().FinishWork(); break;
                default: SenderObject.SendMessage("FinishWork"); break;
            }
        }
        else
        {
            PoolManager.Pools["ProjectileAudio"].Spawn("UIError", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource>().Play();

            // Pops up the shortfall; for example, a price of 50 with 30 diamonds shows 20.
            GUILogics.Instance.StartCoroutine(GUILogics.Instance.GivePopReward("Diamond", "[ff0000]", ((int)price - DatabaseController.Instance.GetSaveSystem.DiamondAmount), transform.localPosition, 0));
        }
    }
}
