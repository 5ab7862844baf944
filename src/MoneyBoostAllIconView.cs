/*
 * Shows the permanent bonus multiplier as a previous-to-next pair joined by an arrow, all hidden
 * while the multiplier is at most 1. Start caches the two text components; Update refreshes
 * visibility and text every frame.
 */
using thelab.mvc;
using UnityEngine;

public class MoneyBoostAllIconView : View<Game>
{
	public GameObject PrevValueGO, NextValueGO;
	public GameObject ArrowGO;

	private TMPro.TextMeshProUGUI _txtPrevValue, _txtNextValue;

	public MoneyBoostAllIconView()
	{
	}

	void Start()
    {
		_txtPrevValue = PrevValueGO.GetComponent<TMPro.TextMeshProUGUI>();
		_txtNextValue = NextValueGO.GetComponent<TMPro.TextMeshProUGUI>();
	}

    void Update()
    {
		if (app.model.PermanentBonusMultiplier <= 1.0f)
		{
			PrevValueGO.SetActive(false);
			NextValueGO.SetActive(false);
			ArrowGO.SetActive(false);
		}
        else
        {
			PrevValueGO.SetActive(true);
			NextValueGO.SetActive(true);
			ArrowGO.SetActive(true);

			if (_txtPrevValue != null)
			{
				_txtPrevValue.text = app.model.PermanentBonusMultiplier.ToString() + "x";
			}
			if (_txtNextValue != null)
			{
				// Next value is the current one plus 3, so 2x shows 5x.
				_txtNextValue.text = (app.model.PermanentBonusMultiplier + 3.0f).ToString() + "x";
			}
		}
	}
}
