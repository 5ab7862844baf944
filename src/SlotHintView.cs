using System.Collections;
using Localization;
using thelab.mvc;
using TMPro;
using UnityEngine;

/// <summary>
/// A hint about a slot's unit bonus, shown for a while and then destroyed.
/// </summary>
public class SlotHintView : View<Game>
{
    public GameObject MessageGO;

    private readonly float HINT_DURATION = 3f;

    /// <summary>
    /// The bonus description is a localization key; its placeholders take the bonus multipliers.
    /// </summary>
    public void Init(int slotId, UnitNuberBonusData data)
    {
        MessageGO.GetComponent<TextMeshProUGUI>().text = LocalizationManager.Instance.GetLocalizedValue(data.Description)
            .Replace("<ProfitMultiplier>", data.ProfitBonusMultiplier.ToString())
            .Replace("<SlotCutTimeMultiplier>", data.TimeBonusMultiplier.ToString());
    }

    public IEnumerator Show()
    {
        yield return new WaitForSeconds(HINT_DURATION);
        DestroyGO();
    }

    public void DestroyGO()
    {
        Destroy(gameObject);
    }
}
