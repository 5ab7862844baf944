/*
 * Each frame writes the reset-currency income, prefixed with a plus, into the child text component
 * that Start found; if none was found nothing is written.
 */
using thelab.mvc;
using UnityEngine;

public class ResetCurrencyIconView : View<Game>
{
	private TMPro.TextMeshProUGUI _txtResetCurrency;

	private readonly Color RESET_NUM_COLOR = new Color(0.59765625f, 0.0f, 0.0f);

	public ResetCurrencyIconView()
	{
	}

	void Start()
    {
		_txtResetCurrency = GetComponentInChildren<TMPro.TextMeshProUGUI>();
	}

    void Update()
    {
        if (_txtResetCurrency != null)
        {
			_txtResetCurrency.text = "+" +  Big.BigString.ToString(app.model.CurrentResetCurrencyIncome, 2);
		}
    }
}
