/*
 * Plays particle effects from the Effects array, either through direct calls or once after a
 * delay. When CanPlayAtTime is set, Update accumulates elapsed seconds and fires the first effect
 * one time.
 */
using UnityEngine;

public class EffectsController : MonoBehaviour {

	  float delta ;
		public float time ;
		public bool CanPlayAtTime ;
		bool animationPlayed;
		public ParticleSystem[] Effects;

		public void PlayFirstEffect() {
			Effects [0].Play (true);
		}

		public void PlaySecondEffect() {
			Effects [1].Play (true);
		}

		/// <summary>
		/// Effects needs at least three entries for this call.
		/// </summary>
		public void PlayThirdEffect() {
			Effects [2].Play (true);
		}

		public void Awake(){
			delta = 0;
		}
	
		public void Update () {
		if(!CanPlayAtTime)
				return;
		if(animationPlayed)
			return;
		delta += Time.deltaTime;
		// With time 2, this fires on the first frame after the running total passes 2 seconds.
		if(delta>time){
				PlayAnimationAtTime (time);
				animationPlayed = true;
			}
		}

	void PlayAnimationAtTime(float time){
			Effects [0].Play (true);
	}
}
