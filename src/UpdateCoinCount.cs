using UnityEngine;
using UnityEngine.UI;

public class UpdateCoinCount : MonoBehaviour
{
	public Text _CoinText ;
	/// <summary>
	/// Awake writes the starting total; Update rewrites it when the total changes.
	/// </summary>
	private int currentCoinVal = -1 ;

	void Awake()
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
