/*
 * Buy button for a mystery puzzle piece at a fixed price, the first entry of costTree. Confirm
 * deducts the coins and has the store unlock the piece and refresh its children. The button then
 * updates its own cost label.
 */
using UnityEngine;

public class StoreBtnMysteryPiece : MonoBehaviour {
    public GameObject Store;
    public GameObject Cost;
    public GameObject Arrow;
    public int[] costTree;

    private int cost;

	void Start () {
        UpdateInfo();
	}
	
	void Update () {
	
	}

    void OnClick(){

        int currentCoins = PlayerInfo.Instance.CurrentCoins;
        string confirmationMessage;
        if(cost <= currentCoins){
            confirmationMessage = "Are you sure you want to buy a mystery puzzle piece?";
        }else{
            confirmationMessage = "Not enough coins. Would you like to buy more?";
        }

        Store.GetComponent<Store>().ShowConfirmation(gameObject, confirmationMessage);
    }

    void Confirm(){
        int currentCoins = PlayerInfo.Instance.CurrentCoins;

        // Rechecks the balance, so confirming without enough coins buys nothing.
        if(currentCoins < cost){
            return;
        }

        currentCoins -= cost;
        PlayerInfo.Instance.CurrentCoins = currentCoins;

        // The store's UnlockPuzzlePiece broadcasts UpdateInfo to its children, which also reaches
        // this button before the direct call below.
        Store.GetComponent<Store>().UnlockPuzzlePiece();

        if(FlurryAdapter.adapter != null){
            FlurryAdapter.adapter.LogEvent("Bought Puzzle Piece");
        }

        UpdateInfo();
    }

    void Cancel(){
        
    }

    void SetCost(){
        // costTree must hold at least one entry, and the price does not change between purchases.
        cost = costTree[0];
    }

    void UpdateInfo(){
        SetCost();
        
        Cost.GetComponent<UILabel>().text = cost.ToString();

        Store.GetComponent<Store>().UpdateInfo();
    }
}
