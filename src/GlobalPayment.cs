using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The diamond store. It keeps the six packs the server prices (DatabaseController.GetPremiumContent);
/// a purchase goes to the server's Google Play receipt check (DatabaseController.SaveRecipe).
/// </summary>
public class GlobalPayment : MonoBehaviour {

	public static GlobalPayment Instance;

	public string userCurrency = "USD";

	//HandfulOfDiamond, SackOfDiamond, PotOfDiamond, ChestOfDiamond, VaultOfDiamond, CastleOfDiamond
	public ObscuredInt[] CoinAmount = new ObscuredInt[6];
	public string[] CoinPrice = new string[6];
	public string[] CoinCurrency = new string[6];
	public string EachDiamond;

	//A purchase waiting for the Google sign-in; CommunityConnection resends it once signed in.
	public bool CommitToBuy;

	void Awake(){
		Instance = this;
	}

	public void SetCoinContentFromGS(int index, ObscuredInt amount, string price, string currency, string eachDiamond){
		CoinAmount[index] = amount;
		CoinPrice[index] = price;
		CoinCurrency[index] = currency;
		EachDiamond = eachDiamond;
	}

	//A diamond pack's Buy: sent while Google Play is connected, else it waits for the Google sign-in, which starts here.
	public void Purchase(){
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED){
			ResendBuy();
		}else{
			CommitToBuy = true;
			DatabaseController.Instance.GameCommunityCenter.GameCenterConnect();
		}
	}

	// No billing hands over a signed receipt here, so the server's check refuses the purchase.
	public void ResendBuy(){
		DatabaseController.Instance.SaveRecipe(string.Empty, string.Empty);
	}

	//The player closed the Google account dialog: the waiting purchase is dropped.
	public void PlayerCancelConnection(){
		CommitToBuy = false;
	}
}
