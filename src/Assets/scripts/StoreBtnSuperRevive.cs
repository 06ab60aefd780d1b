/*
 * Sells one super revive at the first price in costTree. A click passes this object and a message
 * to the Store's confirmation dialog; the message depends on whether current coins cover the
 * price. Confirm checks the balance again, takes the coins, adds one to the saved super revive
 * count, saves, and refreshes the labels and the Store.
 */
using UnityEngine;

public class StoreBtnSuperRevive : MonoBehaviour
{
	public GameObject Store;
	public GameObject Amount;
	public GameObject Cost;
	public GameObject Arrow;
	public int[] costTree;

	private int cost;
	private int amt;

	// Use this for initialization
	void Start ()
	{
		UpdateInfo ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void OnClick ()
	{
		int coins = PlayerInfo.Instance.CurrentCoins;

		string message;

		if ( cost <= coins )
		{
			message = "Are you sure you want to buy a super revive?";
		} else
		{
			message = "Not enough coins. Would you like to buy more?";
		}

		Store.GetComponent<Store> ().ShowConfirmation (this.gameObject, message);
	}

	void Confirm ()
	{
		int coins = PlayerInfo.Instance.CurrentCoins;

		// The balance is checked again at confirmation; when coins fall short it returns without a
		// message and changes nothing.
		if ( coins < cost )
		{
			return;
		}

		coins -= cost;

		PlayerInfo.Instance.CurrentCoins = coins;

		// buys super revive
		amt++;

		// amt was loaded from PlayerInfo by UpdateInfo, so the count written back is the saved
		// count plus one.
		PlayerInfo.Instance.SuperRevive = amt;

		PlayerInfo.Instance.Save ();

		if ( FlurryAdapter.adapter != null )
		{
			FlurryAdapter.adapter.LogEvent ( "Bought Super Revive" );
		}

		UpdateInfo ();
	}

	void Cancel ()
	{

	}

	void SetCost ()
	{
		// Only the first entry of costTree is read, so every purchase costs the same; an empty
		// array throws here.
		cost = costTree[0];
	}

	void UpdateInfo ()
	{
		amt = PlayerInfo.Instance.SuperRevive;
		
		SetCost ();
		
		Cost.GetComponent<UILabel> ().text = cost.ToString ();
		
		Amount.GetComponent<UILabel> ().text = amt.ToString();
		
		Store.GetComponent<Store> ().UpdateInfo ();
		
	}
}
