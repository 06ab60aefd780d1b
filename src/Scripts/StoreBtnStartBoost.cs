/*
 * Buy button for start boosts. Each purchase costs costTree[0] and adds one to the count kept in
 * PlayerInfo.StartBoost. The Amount label shows how many the player owns, and the Cost label shows
 * the price. OnClick asks for confirmation and Confirm performs the purchase.
 */
using UnityEngine;

public class StoreBtnStartBoost : MonoBehaviour {
    public GameObject Store;
    public GameObject Amount;
    public GameObject Cost;
    public GameObject Arrow;
    public int[] costTree;

	private int cost;
    private int amt;

	void Start () {
        UpdateInfo();
	}
	
	void Update () {
	
	}

    void OnClick(){

        int currentCoins = PlayerInfo.Instance.CurrentCoins;

        string confirmationMessage;
        if(cost <= currentCoins){
            confirmationMessage = "Are you sure you want to buy a start boost?";
        }else{
            confirmationMessage = "Not enough coins. Would you like to buy more?";
        }

        Store.GetComponent<Store>().ShowConfirmation(gameObject, confirmationMessage);
    }

    void Confirm(){
        int currentCoins = PlayerInfo.Instance.CurrentCoins;

        // The purchase is skipped when the balance no longer covers the cost.
        if(currentCoins < cost){
            return;
        }

        currentCoins -= cost;
        PlayerInfo.Instance.CurrentCoins = currentCoins;
        
        // amt was loaded from PlayerInfo in UpdateInfo, so this writes back the owned count plus
        // one; for example, 2 becomes 3.
        amt++;
        PlayerInfo.Instance.StartBoost = amt;

        PlayerInfo.Instance.Save();

        if(FlurryAdapter.adapter != null){
            FlurryAdapter.adapter.LogEvent("Bought Start Boost");
        }

        UpdateInfo();
    }

    void Cancel(){
        
    }

    /// <summary>
    /// costTree must hold at least one entry, and the price stays the same regardless of how many
    /// boosts are owned.
    /// </summary>
    void SetCost(){
        cost = costTree[0];
    }

    void UpdateInfo(){
        amt = PlayerInfo.Instance.StartBoost;
        SetCost();
        
        Cost.GetComponent<UILabel>().text = cost.ToString();
        Amount.GetComponent<UILabel>().text = amt.ToString();
        // Also refreshes the store's coin total, so the deducted coins show at once.
        Store.GetComponent<Store>().UpdateInfo();
    }
}
