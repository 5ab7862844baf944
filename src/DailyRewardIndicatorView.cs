/*
 * Each frame shows the indicator while the current daily reward is unclaimed.
 */
using UnityEngine;
using thelab.mvc;

public class DailyRewardIndicatorView : View<Game> {

	public GameObject IndicatorGO;
	
	void Update () {
        IndicatorGO.SetActive(!app.model.IsCurrentDailyRewardClaimed);
	}
}
