/*
 * Exposes three public parameterless methods, each invoking its matching UnityEvent. Awake
 * replaces all three events with new instances, so only listeners added after Awake are called.
 */
using UnityEngine;
using UnityEngine.Events;

public class ContentPlaneAnimationEventsController : MonoBehaviour
{
	public UnityEvent PlayParticles_0;
	public UnityEvent PlayParticles_1;
	public UnityEvent PlayParticles_2;

	private void Awake()
	{
		PlayParticles_0 = new UnityEvent();
		PlayParticles_1 = new UnityEvent();
		PlayParticles_2 = new UnityEvent();
	}

	public void PlayParticleSystem_0()
	{
		PlayParticles_0.Invoke();
	}

	public void PlayParticleSystem_1()
	{
		PlayParticles_1.Invoke();
	}

	public void PlayParticleSystem_2()
	{
		PlayParticles_2.Invoke();
	}
}
