/*
 * Shows one consumable item at a fixed price. UpdateInfo reads the owned amount from PlayerInfo by
 * item name, then shows the name, description, icon, count and price, plus an arrow that appears
 * only when coins cover the price. A click opens a confirmation or a "more coins" pop-up. Confirm
 * takes the coins, adds one to the amount, and stores it back through BuyItem, which saves.
 */
using UnityEngine;

public class StoreSingleUseItem : MonoBehaviour
{
	public StoreSingleUse item;
	
	public GameObject Store;
	public GameObject Amount;
	public GameObject Cost;
	public GameObject Name;
	public GameObject Description;
	public GameObject Icon;
	public GameObject Arrow;

	private int cost = -1;
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void SetItem ( StoreSingleUse singleuse )
	{
		item = singleuse;

		UpdateInfo ();
	}

	void OnClick ()
	{
		int coins = PlayerInfo.Instance.CurrentCoins;
		
		string message;
		
		if ( cost <= coins )
		{
			message = "ConfirmScreenText" + item.Name;
			Store.GetComponent<Store> ().ShowConfirmation (this.gameObject, message);
		} else
		{
			message = "ConfirmScreenTextMoreCoins";
			Store.GetComponent<Store> ().ShowPopUp (this.gameObject, message);
		}
	}

	void Confirm ()
	{
		int coins = PlayerInfo.Instance.CurrentCoins;

		// If coins fall short at confirmation, the buy-coins screen is shown and nothing changes.
		if ( coins < cost )
		{
			Store.GetComponent<Store> ().ShowBuyCoins ();
			return;
		}
		
		coins -= cost;
		
		PlayerInfo.Instance.CurrentCoins = coins;

		PlayerInfo.Instance.CoinsSpentCount += cost;
		
		// The amount goes up before BuyItem writes it into PlayerInfo.
		item.Amount++;

		BuyItem ();

		UpdateInfo ();

		if ( FlurryAdapter.adapter != null )
		{
			FlurryAdapter.adapter.LogEvent ( item.Name + " Purchased" );
		}
	}
	
	void Cancel ()
	{
		
	}
	
	void SetCost ()
	{
		cost = item.Cost;
	}

	void UpdateInfo ()
	{
		SetAmount ();
		SetCost ();
		Name.GetComponent<UILocalize> ().key = item.Name;
		Description.GetComponent<UILocalize> ().key = item.Name + "Description";

		Icon.GetComponent<UISprite> ().spriteName = item.SpriteName;

		Amount.GetComponent<UILabel> ().text = item.Amount.ToString();

		Cost.GetComponent<UILabel> ().text = cost.ToString ();

		int coins = PlayerInfo.Instance.CurrentCoins;
		
		if ( cost <= coins )
		{
			Arrow.GetComponent<UISprite> ().color = Color.white;
		} else
		{
			Arrow.GetComponent<UISprite> ().color = Color.clear;
		}

		Store.GetComponent<Store>().UpdateInfo ();

	}

	void SetAmount ()
	{
		// "Puzzle Piece" hides its count label and reads PuzzlePowerUpLevel instead of a stored
		// amount.
		if ( item.Name == "Puzzle Piece" )
		{
			Amount.GetComponent<UILabel> ().enabled = false;
			item.Amount = PlayerInfo.Instance.PuzzlePowerUpLevel;
		} else if ( item.Name == "Start Boost" )
		{
			item.Amount = PlayerInfo.Instance.StartBoost;
		} else if ( item.Name == "Super Start" )
		{
			item.Amount = PlayerInfo.Instance.SuperStart;
		} else if ( item.Name == "Revive" )
		{
			item.Amount = PlayerInfo.Instance.Revive;
		} else if ( item.Name == "Super Revive" )
		{
			item.Amount = PlayerInfo.Instance.SuperRevive;
		} else if ( item.Name == "Hard Mode" )
		{
			item.Amount = PlayerInfo.Instance.HardMode;
		}
	}

	void BuyItem ()
	{
		// "Puzzle Piece" goes to the Store's UnlockPuzzlePiece instead of storing the new amount;
		// the next SetAmount reloads item.Amount from PlayerInfo.
		if ( item.Name == "Puzzle Piece" )
		{
			Store.GetComponent<Store>().UnlockPuzzlePiece ();
		} else if ( item.Name == "Start Boost" )
		{
			PlayerInfo.Instance.StartBoost = item.Amount;
		} else if ( item.Name == "Super Start" )
		{
			PlayerInfo.Instance.SuperStart = item.Amount;
		} else if ( item.Name == "Revive" )
		{
			PlayerInfo.Instance.Revive = item.Amount;
		} else if ( item.Name == "Super Revive" )
		{
			PlayerInfo.Instance.SuperRevive = item.Amount;
		} else if ( item.Name == "Hard Mode" )
		{
			PlayerInfo.Instance.HardMode = item.Amount;
		}

		// Saves after every branch, including a name that matched none.
		PlayerInfo.Instance.Save ();
	}
}
