/*
 * Plays the heal effect when enabled, and shows and plays the damage effect when disabled.
 */
using UnityEngine;


public class HeartRender : MonoBehaviour
{
    public ParticleSystem Damage;
    public ParticleSystem Heal;

    void OnEnable()
    {
        Damage.gameObject.SetActive(false);
        Heal.gameObject.SetActive(true);

        Heal.Play();
    }

    private void OnDisable()
    {
        Damage.gameObject.SetActive(true);
        Damage.Play();
    }
}
