/*
 * Fills the store labels from current values each time the object is enabled: price strings for
 * five coin packs and three unlock offers come from ExternalInterfaceHandler by index, and coin
 * amounts come from StaticVariables.
 */
using UnityEngine;
using UnityEngine.UI ;

public class StoreHandler : MonoBehaviour 
{
	public Text txt_Buy1, txt_Buy2, txt_Buy3, txt_Buy4, txt_Buy5 ;
	public Text txt_UnlockLevels, txt_UpgradeComplete, txt_UnlockAll ;
	public Text txt_Coin1, txt_Coin2, txt_Coin3, txt_Coin4, txt_Coin5 ;
	public Text txt_VideoCoins ;


	public GameObject btn_UnlockLevels, btn_Upgrades, btn_UnlockAll ;

	/// <summary>
	/// Runs on every enable rather than once, so reopening the store shows fresh values.
	/// </summary>
	void OnEnable ()
	{
		SetValues();
	}

	void  SetValues ()
	{
		// Indices 3 to 7 feed the five buy labels and 0 to 2 the unlock-levels, upgrade and
		// unlock-all labels; each label left unassigned is skipped without error, and prefixing ""
		// turns each value into a string.
		if(txt_Buy1) txt_Buy1.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(3) ;
		if(txt_Buy2) txt_Buy2.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(4) ;
		if(txt_Buy3) txt_Buy3.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(5) ;
		if(txt_Buy4) txt_Buy4.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(6) ;
		if(txt_Buy5) txt_Buy5.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(7) ;

		if(txt_UnlockLevels) txt_UnlockLevels.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(0) ;
		if(txt_UpgradeComplete) txt_UpgradeComplete.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(1) ;
		if(txt_UnlockAll) txt_UnlockAll.text = "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons(2) ;

		if(txt_Coin1) txt_Coin1.text = "" + StaticVariables.iCoin_Shop1 ;
		if(txt_Coin2) txt_Coin2.text = "" + StaticVariables.iCoin_Shop2 ;
		if(txt_Coin3) txt_Coin3.text = "" + StaticVariables.iCoin_Shop3 ;
		if(txt_Coin4) txt_Coin4.text = "" + StaticVariables.iCoin_Shop4 ;
		if(txt_Coin5) txt_Coin5.text = "" + StaticVariables.iCoin_Shop5 ;

		if(txt_VideoCoins) txt_VideoCoins.text = "" + StaticVariables.iCoin_ShopVideo ;
	}
	
}
