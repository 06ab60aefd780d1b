/*
 * Builds the store screen at startup and serves as the hub that the store's item buttons call back
 * into. Start fills the grid with three sections. Each section is a localized divider followed by
 * one entry per power-up, single use item or character from StoreInfo. Every child is named with
 * the next string from IncrementString, so the names follow creation order. Each created object,
 * plus the back button, is kept in CollisionItems so their BoxColliders can be switched together.
 * Most public methods forward to components on the SceneManager object, and leaving the screen
 * destroys the store's own GameObject.
 */
using System.Collections;
using UnityEngine;

public class Store : MonoBehaviour {
	public GameObject TotalCoins;
    public GameObject MoreCoinsButton;
    public GameObject BackButton;
    public GameObject BackLabel;
    public GameObject StorePanel;
    public GameObject StoreGrid;
    /// <summary>
    /// Holds the back button, the dividers and every spawned item, in creation order.
    /// TurnOffCollision and TurnOnCollision expect each entry to carry a BoxCollider.
    /// </summary>
    private ArrayList CollisionItems;

    public GameObject SceneManager;
    public GameObject DividerPrefab;
    public GameObject PowerUpPrefab;
    public GameObject SingleUsePrefab;
    public GameObject CharacterPrefab;
    public GameObject TopBreaker;
    public GameObject BottomBreaker;
	
	void Start () {
        
        CollisionItems = new ArrayList();

        Destroy(MoreCoinsButton); //Not used anymore
        CollisionItems.Add(BackButton);
 
        // Null yields "a", so the first divider is named "a" and later siblings continue "b", "c"
        // and so on.
        string gridString = IncrementString(null);

        GameObject divider = (GameObject)Instantiate(DividerPrefab, StoreGrid.transform.position, StoreGrid.transform.rotation);
        divider.name = gridString;
        divider.transform.parent = StoreGrid.transform;
        // Assigning transform.parent keeps the world scale by adjusting the local scale, so this
        // resets it to 1 to take on the grid's scale.
        divider.transform.localScale = new Vector3(1f, 1f, 1f);
        // The divider's text comes from a localization key rather than a literal string.
        divider.GetComponent<StoreDivider>().label.GetComponent<UILocalize>().key = "PowerUps";
        CollisionItems.Add(divider);

        gridString = IncrementString(gridString);

        // When the list is empty, only the divider is added for this section.
        int powerUpCount = StoreInfo.Instance.PowerUps.Count;
        for(int index = 0; index < powerUpCount; index ++){
            GameObject powerUp = (GameObject)Instantiate(PowerUpPrefab, StoreGrid.transform.position, StoreGrid.transform.rotation);
            powerUp.name = gridString;
            powerUp.transform.parent = StoreGrid.transform;
            powerUp.transform.localScale = new Vector3(1f, 1f, 1f);

            StorePowerUpItem powerUpScript = powerUp.GetComponent<StorePowerUpItem>();
            // The item gets a reference back to this store before SetItem is broadcast to it and
            // its children, so its handlers can call store methods such as ShowConfirmation.
            powerUpScript.Store = gameObject;
            powerUp.BroadcastMessage("SetItem", StoreInfo.Instance.PowerUps[index]);

            CollisionItems.Add(powerUp);
            gridString = IncrementString(gridString);
        }

        divider = (GameObject)Instantiate(DividerPrefab, StoreGrid.transform.position, StoreGrid.transform.rotation);
        divider.name = gridString;
        divider.transform.parent = StoreGrid.transform;
        divider.transform.localScale = new Vector3(1f, 1f, 1f);
        divider.GetComponent<StoreDivider>().label.GetComponent<UILocalize>().key = "Items";
        CollisionItems.Add(divider);

        gridString = IncrementString(gridString);

        int singleUseCount = StoreInfo.Instance.SingleUses.Count;
        for(int index = 0; index < singleUseCount; index ++){
            GameObject singleUse = (GameObject)Instantiate(SingleUsePrefab, StoreGrid.transform.position, StoreGrid.transform.rotation);
            singleUse.name = gridString;
            singleUse.transform.parent = StoreGrid.transform;
            singleUse.transform.localScale = new Vector3(1f, 1f, 1f);

            StoreSingleUseItem singleUseScript = singleUse.GetComponent<StoreSingleUseItem>();
            singleUseScript.Store = gameObject;
            singleUse.BroadcastMessage("SetItem", StoreInfo.Instance.SingleUses[index]);

            CollisionItems.Add(singleUse);
            gridString = IncrementString(gridString);
        }

        divider = (GameObject)Instantiate(DividerPrefab, StoreGrid.transform.position, StoreGrid.transform.rotation);
        divider.name = gridString;
        divider.transform.parent = StoreGrid.transform;
        divider.transform.localScale = new Vector3(1f, 1f, 1f);
        divider.GetComponent<StoreDivider>().label.GetComponent<UILocalize>().key = "Characters";
        CollisionItems.Add(divider);

        gridString = IncrementString(gridString);

        int characterCount = StoreInfo.Instance.Characters.Count;
        for(int index = 0; index < characterCount; index ++){
            GameObject character = (GameObject)Instantiate(CharacterPrefab, StoreGrid.transform.position, StoreGrid.transform.rotation);
            character.name = gridString;
            character.transform.parent = StoreGrid.transform;
            character.transform.localScale = new Vector3(1f, 1f, 1f);

            StoreCharacterItem characterScript = character.GetComponent<StoreCharacterItem>();
            characterScript.Store = gameObject;
            character.BroadcastMessage("SetItem", StoreInfo.Instance.Characters[index]);

            CollisionItems.Add(character);
            gridString = IncrementString(gridString);
        }

        // Shows the player's coin balance once the grid is built.
        UpdateInfo();
	}
	
	void Update () {
		
	}

    /// <summary>
    /// With the colliders disabled, the listed objects no longer receive clicks.
    /// </summary>
    void TurnOffCollision(){
        foreach (GameObject o in CollisionItems){
            o.GetComponent<BoxCollider>().enabled = false;
        }
    }

    void TurnOnCollision(){
        foreach (GameObject o in CollisionItems){
            o.GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void GoBack(){
        // Colliders go off before the menu is shown and the store is destroyed, so the store's
        // buttons stop reacting during the switch.
        TurnOffCollision();
        SceneManager.GetComponent<SceneManager>().ShowMenu(true);
        Hide();
    }

    public void UpdateInfo(){
        TotalCoins.GetComponent<UILabel>().text = PlayerInfo.Instance.CurrentCoins.ToString();
    }

    public void ShowConfirmation(GameObject item, string message){
        SceneManager.GetComponent<SceneManager>().ShowConfirmation(item,message);
    }

    public void ShowPopUp(GameObject item, string message){
        SceneManager.GetComponent<SceneManager>().ShowPopUp(item, message);
    }

    public void ShowBuyCoins(){
        SceneManager.GetComponent<SceneManager>().ShowBuyCoins();
    }

    /// <summary>
    /// Queues the piece unlock on the PuzzlePieces component and shows the unlock screen. It then
    /// sends UpdateInfo to this object and every child, so the coin label and the item buttons
    /// refresh.
    /// </summary>
    public void UnlockPuzzlePiece(){
        SceneManager.GetComponent<PuzzlePieces>().UnlockPieceLater();
        SceneManager.GetComponent<SceneManager>().ShowPuzzleUnlock();
        gameObject.BroadcastMessage("UpdateInfo");
    }

    /// <summary>
    /// Destroying the store's GameObject also removes its grid and all spawned items beneath it.
    /// </summary>
    public void Hide(){
        Destroy(gameObject);
    }

    public void SelectCharacter(CharacterEnum ch){
        // Stores the enum's integer value and saves it before the SceneManager applies the
        // character type.
        PlayerInfo.Instance.PlayerCharacter = (int)ch;
        PlayerInfo.Instance.Save();
        SceneManager.GetComponent<SceneManager>().SetCharacterType();
    }

    /// <summary>
    /// Hands the chosen character to the puzzle view and closes the store.
    /// </summary>
    public void PuzzleView(StoreCharacter ch){
        SceneManager.GetComponent<SceneManager>().ShowPuzzleView(ch);
        Hide();
    }

    /// <summary>
    /// Counts in base 26 over 'a' to 'z'. The last letter is bumped, and a 'z' wraps to 'a' with a
    /// carry into the rest. Examples: "b" gives "c"; "z" gives IncrementString("") + 'a' = "aa";
    /// "az" gives "ba".
    /// </summary>
    string IncrementString(string s){
        if(s == null || s.Length == 0){
            return "a";
        }

        char lastChar = s[s.Length-1];
        string remainder = s.Substring(0, s.Length-1);

        if(lastChar < 'z'){
            lastChar = (char)((int)lastChar + 1);
            return remainder + lastChar;
        }else{
            return IncrementString(remainder) + 'a';
        }
    }
    
    /// <summary>
    /// Relabels the back button with the "Continue" key and sets its label scale to 80 by 80.
    /// </summary>
    public void GameToRestart(){
        BackLabel.GetComponent<UILocalize>().key = "Continue";
        BackLabel.transform.localScale = new Vector3(80f,80f,1f);
    }
}
