/*
 * A pooled particle effect for a collision between two Chargers or two Predators. It sits at their
 * midpoint, at height 3, and is rotated from the line joining them. It plays the bump sound, emits
 * 15 particles from both its own and a child particle system, and returns itself to
 * ParticleEffectsPool after 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class ChargersBump : MonoBehaviour {

    private ParticleSystem childParticleSystem;

    private void Awake() {
        // The child system is found by name once and reused on every Initialize.
        childParticleSystem = transform.Find("Chargers Bump Child").particleSystem;
    }

    public void Initialize(Charger charger1, Charger charger2) {

        Vector2 center = (charger1.GetPosition_Vector2() +  charger2.GetPosition_Vector2())*0.5f;
        Vector2 dif    = charger2.GetPosition_Vector2() - charger1.GetPosition_Vector2();

        // Direction from charger1 to charger2 in degrees; for example, charger2 straight along +x
        // gives 0, so the Y rotation is 90.
        float angle = Mathf.Atan2(dif.y, dif.x)*Mathf.Rad2Deg;

        SoundManager.PlayDumbSound(SoundManager.chargerBumpClip);
        transform.eulerAngles = new Vector3(0f, angle + 90f, 0f);
        transform.position = new Vector3(center.x, 3f, center.y);
        particleSystem.Emit(15);
        childParticleSystem.Emit(15);

        StartCoroutine(DelayedReturnToPool(2f));
    }

    /// <summary>
    /// Same steps as the Charger overload, for two Predators.
    /// </summary>
    public void Initialize(Predator charger1, Predator charger2) {

        Vector2 center = (charger1.GetPosition_Vector2() + charger2.GetPosition_Vector2())*0.5f;
        Vector2 dif    = charger2.GetPosition_Vector2() - charger1.GetPosition_Vector2();

        float angle = Mathf.Atan2(dif.y, dif.x)*Mathf.Rad2Deg;

        SoundManager.PlayDumbSound(SoundManager.chargerBumpClip);
        transform.eulerAngles = new Vector3(0f, angle + 90f, 0f);
        transform.position = new Vector3(center.x, 3f, center.y);
        particleSystem.Emit(15);
        childParticleSystem.Emit(15);

        StartCoroutine(DelayedReturnToPool(2f));
    }

    private IEnumerator DelayedReturnToPool(float delay) {
        yield return new WaitForSeconds(delay);
        // Runs 2 seconds after Initialize, handing this effect back for reuse.
        ParticleEffectsPool.ReturnChargersBump(this);
    }
}
