/*
 * Upgrade button for the combo multiplier. It reads the level from PlayerInfo and prices the next
 * level from costTree. On purchase it deducts coins, raises the stored level, saves and logs an
 * analytics event. OnClick only asks the store for a confirmation; Confirm performs the purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreBtnMultiplier : MonoBehaviour {
    public GameObject Store;
    public GameObject Level;
    public GameObject Cost;
    public GameObject Description;
    public GameObject Arrow;
    public GameObject IconBack;
    public int[] costTree;

    private int level;
    private int cost;

	void Start () {
        UpdateInfo();
	}
	
	void Update () {
	
	}

    void OnClick(){

        // A level equal to or past the table's length has no further upgrade priced, so the click
        // does nothing.
        if(level >= costTree.Length){
            return;
        }

        int currentCoins = PlayerInfo.Instance.CurrentCoins;
        string confirmationMessage;
        if(cost <= currentCoins){
            confirmationMessage = "Are you sure you want to upgrade combo multiplier?";
        }else{
            confirmationMessage = "Not enough coins. Would you like to buy more?";
        }

        Store.GetComponent<Store>().ShowConfirmation(gameObject, confirmationMessage);
    }

    void Confirm(){

        int currentCoins = PlayerInfo.Instance.CurrentCoins;

        // The balance is checked again here, so a confirmation given without enough coins changes
        // nothing.
        if(currentCoins < cost){
            return;
        }

        currentCoins -= cost;
        PlayerInfo.Instance.CurrentCoins = currentCoins;
        
        level++;
        PlayerInfo.Instance.MultiplierLevel = level;

        PlayerInfo.Instance.Save();

        if(FlurryAdapter.adapter != null){
            Dictionary<string, string> parameters = new Dictionary<string,string>();
            parameters.Add("Level",PlayerInfo.Instance.MultiplierLevel.ToString());
            FlurryAdapter.adapter.LogEvent("Upgrade Combo Boost", parameters);
        }

        UpdateInfo();
    }

    void Cancel(){
        
    }

    /// <summary>
    /// Past the last entry, cost keeps its previous value. For example, with costTree {100, 250},
    /// level 1 prices 250 and level 2 leaves 250 in place.
    /// </summary>
    void SetCost(){
        if(level < costTree.Length){
            cost = costTree[level];
        }
    }

    void UpdateInfo(){
        level = PlayerInfo.Instance.MultiplierLevel;
        SetCost();
        
        Level.GetComponent<UILabel>().text = "Lv"+level.ToString();
        Cost.GetComponent<UILabel>().text = cost.ToString();

        // Also refreshes the store's coin total after a purchase.
        Store.GetComponent<Store>().UpdateInfo();
    }
}
