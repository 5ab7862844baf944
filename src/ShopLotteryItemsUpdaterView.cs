/*
 * Each frame, shows the open-package control while gacha packages remain and the buy-package
 * control otherwise.
 */
using thelab.mvc;
using UnityEngine;

public class ShopLotteryItemsUpdaterView : View<Game>
{

	public GameObject OpenPackageGO;
	public GameObject BuyLotteryPackageGO;

	void Update()
	{
		OpenPackageGO.SetActive(app.model.GachaPackages > 0);
		BuyLotteryPackageGO.SetActive(app.model.GachaPackages <= 0);
	}
}
