/*
 * Creates slot and package hint prefabs from Resources as children of this object. It keeps only
 * the three most recent and destroys the oldest when a fourth is added. Both coroutines wait a
 * frame after instantiating before reading the SlotHintView and starting its Show coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using thelab.mvc;
using UnityEngine;
using UnityEngine.UI;

public class SlotHintContainerView : View<Game> {

    private List<SlotHintView> _hints;
    private readonly string _prefabName = "SlotHint"; 
    private string _profitMultiplierPlaceHolder = "<ProfitMultiplier>";
    private string _timeMultiplierPlaceHolder = "<SlotCutTimeMultiplier>";

    // Use this for initialization
    void Start ()
    {
        _hints = new List<SlotHintView>();
    }

    // Update is called once per frame
    void Update () 
    {
	}

    public  IEnumerator ShowSlotHint(uint slotId, UnitNuberBonusData data)
    {
        GameObject hint = Instantiate(Resources.Load(_prefabName)) as GameObject;
        // Passing false keeps the prefab's local position, rotation and scale under the new parent
        // instead of its world values.
        hint.transform.SetParent(transform,false);

        yield return null;

        SlotHintView hintView = hint.GetComponent<SlotHintView>();
        hintView.Init((int)slotId, data);

        StartCoroutine(hintView.Show());

        _hints.Add(hintView);

        // With three hints already listed, adding a fourth makes the count 4, so the oldest is
        // removed and destroyed, leaving 3.
        if(_hints.Count>3)
        {
            SlotHintView oldHint = _hints[0];
            _hints.RemoveAt(0);
            // A destroyed Unity object compares equal to null, so a hint that is already gone is
            // just dropped from the list.
            if (oldHint != null)
            {
                oldHint.DestroyGO();
            }
        }
        
        yield return null;
    }

    public IEnumerator ShowPackageHint()
    {
        if (_hints.Count <= 3)
        {
            GameObject hint = Instantiate(Resources.Load("PackageHint")) as GameObject;
            hint.transform.SetParent(transform, false);

            yield return null;

            SlotHintView hintView = hint.GetComponent<SlotHintView>();
            StartCoroutine(hintView.Show());
            _hints.Add(hintView);

            if (_hints.Count > 3)
            {
                SlotHintView oldHint = _hints[0];
                _hints.RemoveAt(0);
                if (oldHint != null)
                {
                    oldHint.DestroyGO();
                }
            }
        }
        yield return null;
    }
}
