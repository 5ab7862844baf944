/*
 * Shows one shop bonus entry: its description and its soft, hard and reset costs. The entry's
 * button is enabled only when the model's balances cover all three costs. Start caches the Text
 * components and wires the click. Update then re-checks affordability and rewrites every label
 * each frame, so changes to the public fields show up on the next frame. Pressing the item
 * destroys its GameObject.
 */
using Big;
using thelab.mvc;
using UnityEngine;
using UnityEngine.UI;

public class ShopBonusItemView : View<Game>
{
    public GameObject                                                                                                   DescriptionGO;
    public GameObject                                                                                                   SoftCostGO;
    public GameObject                                                                                                   HardCostGO;
    public GameObject                                                                                                   ResetCostGO;

    public uint                                                                                                         Id;
    public string                                                                                                       Description;
    public double                                                                                                       SoftCost;
    /// <summary>
    /// The affordability check and the soft-cost label both read this BigDouble value.
    /// </summary>
    public BigDouble                                                                                                    BigSoftCost;
    public double                                                                                                       HardCost;
    public double                                                                                                       ResetCost;

    private Text _txtDescription;
    private Text _txtSoftCost;
    private Text _txtHardCost;
    private Text _txtResetCost;
    private Button _btnItem;

    private void Start()
    {
        _txtDescription = DescriptionGO.GetComponent<Text>();
        _txtSoftCost = SoftCostGO.GetComponent<Text>();
        _txtHardCost = HardCostGO.GetComponent<Text>();
        _txtResetCost = ResetCostGO.GetComponent<Text>();

        _btnItem = gameObject.GetComponent<Button>();

        // scale item to default
        GetComponent<RectTransform>().localScale = Vector3.one;

        // Must run after _btnItem is fetched above, since it registers the click handler on that
        // button.
        addListeners();
    }

    private void Update()
    {
        // All three costs must be covered. For example, BigSoftCost 100 with SoftVale 150 passes,
        // but HardCost 5 with HardValue 3 fails, so the button is disabled. Equal amounts count as
        // affordable.
        if (BigSoftCost <= app.model.SoftVale && HardCost <= app.model.HardValue && ResetCost <= app.model.ResetValue)
            _btnItem.interactable = true;
        else
            _btnItem.interactable = false;

        _txtDescription.text = Description;
        _txtSoftCost.text = BigSoftCost.ToString();
        _txtHardCost.text = HardCost.ToString();
        _txtResetCost.text = ResetCost.ToString();
    }

    private void addListeners()
    {
        _btnItem.onClick.AddListener(onItemPressed);
    }

    private void removeListeners()
    {
        // RemoveAllListeners clears every listener on the button's onClick, not only
        // onItemPressed.
        _btnItem.onClick.RemoveAllListeners();
    }

    void onItemPressed()
    {
        // Unity destroys the object at the end of the current frame, so this frame's Update can
        // still run.
        Destroy(gameObject);
    }
}
