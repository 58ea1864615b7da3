using UnityEngine;
using UnityEngine.UI;

public class UpdateCoinCount : MonoBehaviour
{
	public Text _CoinText ;
	/// <summary>
	/// Starting at -1 makes the first Update write the text, unless the total is also -1.
	/// </summary>
	private int currentCoinVal = -1 ;

	void OnAwake()
	{
		currentCoinVal = StaticVariables.iTotalCoins ;
		_CoinText.text = ""+ currentCoinVal ;
	}
	
	/// <summary>
	/// Polls every frame but only rewrites the text when the total has changed.
	/// </summary>
	void Update ()
	{
		if(currentCoinVal  != StaticVariables.iTotalCoins)
		{
			currentCoinVal  = StaticVariables.iTotalCoins ;
			_CoinText.text = ""+ currentCoinVal ;
		}
	}
}
