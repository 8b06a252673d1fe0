/*
 * Passes its Attack call on to the linked EnemiesAI's TriggerAttack.
 */
using UnityEngine;

public class ForwardAttackEvent : MonoBehaviour {

    public EnemiesAI GetAI;
    public void Attack()
    {
        GetAI.TriggerAttack();
    }
}
