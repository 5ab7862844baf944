/*
 * Keeps a list of popup instances spawned from Resources by prefab name under this container, so
 * ShowPopup creates a popup on first request and reuses the existing instance after that. HideAll
 * hides every active popup and then either shifts the gacha view down or hides the shared tint,
 * and the tint stays visible while the shop is active. Start allocates the list, so it must run
 * before any popup is created or shown.
 */
using System.Collections;
using System.Collections.Generic;
using thelab.mvc;
using UnityEngine;

public class PopUpContainerView : View<Game>
{
	public GameObject TintImageGO;

	/// <summary>
	/// Entries are keyed by prefab name, and calling CreatePopup directly more than once can leave
	/// several entries with the same name.
	/// </summary>
	private List<PopUp> _popUpList;

	[System.Serializable]
	public struct PopUp
	{
		public string PrefabName;
		public string CallBackNotification;
		public Transform PopupViewTransform;
	}

	void Start()
	{
		_popUpList = new List<PopUp>();
		TintImageGO.SetActive(false);
	}

	public PopUp CreatePopup(string prefabName, string onSubmitNotification = "")
	{
		var g = Instantiate(Resources.Load(prefabName)) as GameObject;
		// Passing false keeps the prefab's local layout relative to the container instead of
		// preserving its world position.
		g.transform.SetParent(transform, false);
		var w = g.GetComponent<PopUpView>();
		w.CallBackNotification = onSubmitNotification;
		var p = new PopUp();
		p.PrefabName = prefabName;
		p.CallBackNotification = onSubmitNotification;
		p.PopupViewTransform = g.transform;
		_popUpList.Add(p);
		return p;
	}

	public void DestroyPopup(string prefabName)
	{
		var popups = _popUpList.FindAll(t => t.PrefabName == prefabName);
		foreach(var popup in popups)
		{
			// Destroy only takes effect at the end of the frame, so detaching first takes the
			// popup out of the container's children right away.
			popup.PopupViewTransform.SetParent(null);
			Destroy(popup.PopupViewTransform.gameObject);
		}
		_popUpList.RemoveAll(t => t.PrefabName == prefabName);
	}

	public IEnumerator ShowPopup(string prefabName, string onSubmitNotification = "")
	{
		PopUp popup;
		if (_popUpList.FindAll(t => t.PrefabName == prefabName).Count == 0)
		{
			popup = CreatePopup(prefabName, onSubmitNotification);
			// Waiting one frame lets the new instance's Start cache its text fields and deactivate
			// itself before ShowMessage runs.
			yield return null;
		}
		else
		{
			// If several entries share the name, Find returns the first one added.
			popup = _popUpList.Find(t => t.PrefabName == prefabName);
		}
		popup.PopupViewTransform.GetComponent<PopUpView>().ShowMessage();
	}

	public void HideAll()
	{
		foreach(var p in _popUpList)
		{
			if (p.PopupViewTransform.gameObject.activeSelf)
			{
				p.PopupViewTransform.GetComponent<PopUpView>().Hide();
			}
		}

		// The tint is hidden only when the gacha view is inactive, because a shifted gacha view is
		// moved down instead.
		if (app.view.GachaView.ShiftedUp)
		{
			app.view.GachaView.ShiftDown();
		}
		else if (!app.view.GachaView.gameObject.activeSelf)
		{
			HideTintImage();   
		}
	}

	public void HideTintImage()
	{
		if(!app.model.IsShopActive) TintImageGO.SetActive(false);
	}

	/// <summary>
	/// This overload only turns on the tint; the coroutine overload is the one that creates and
	/// shows a popup.
	/// </summary>
	public void ShowPopup()
	{
		TintImageGO.SetActive(true);
	}
}
