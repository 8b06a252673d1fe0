/*
 * Connects a turret to a pooled "HudText" object: Mount notifies the turret and despawns that
 * object, which otherwise despawns five seconds after spawning if active.
 */
using UnityEngine;
using PathologicalGames;

public class MountSender : MonoBehaviour {
    public TurretAI SetTurret;
    public Transform DisableTransform;
    
    #region Methods

    public void Mount() {
        SetTurret.TurretIsMounted();
        PoolManager.Pools["HudText"].Despawn(DisableTransform);
    }

    void OnSpawned() {
        if (DisableTransform.gameObject.activeInHierarchy) {
            PoolManager.Pools["HudText"].Despawn(DisableTransform, 5f);
        }
    }

    void OnDespawned() {
        // A reused pooled instance needs SetTurret assigned again before Mount is called.
        SetTurret = null;
    }
    #endregion
}
