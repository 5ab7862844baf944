using thelab.mvc;
using UnityEngine;

/// <summary>
/// Reward particles that fly from one place to another and vanish on arrival.
/// </summary>
public class RewardView : View<Game>
{
    public GameObject ParticleGO;

    private readonly float FLIGHT_TIME = 0.5f;
    private readonly float FLIGHT_STEP = 0.1f;

    public void SpawnParticles(Transform from, Transform to, int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject particle = Instantiate(ParticleGO);
            particle.transform.SetParent(transform, false);
            particle.transform.position = from.position;
            particle.SetActive(true);
            // Each particle leaves a little after the one before it.
            LeanTween.move(particle, to.position, FLIGHT_TIME + FLIGHT_STEP * i).setOnComplete(() => Destroy(particle));
        }
    }
}
