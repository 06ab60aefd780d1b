/*
 * Shows one store character's puzzle, dims the pieces the player has not collected, and lets the
 * player select the character if it is unlocked or buy it with coins if it is not.
 * SetCharacterPuzzle has to be called first. It stores the character, maps its display name to a
 * puzzle key prefix, a CharacterEnum and a set of sprites, and then calls UpdateInfo. UpdateInfo
 * sets the piece colours, the confirm button mode, the cost label and the coins label. The confirm
 * button calls SelectCharacter or PurchaseCharacter. Confirm takes the coins, unlocks the
 * character and selects it. Every exit destroys this view's GameObject.
 */
using UnityEngine;
public class PuzzleView : MonoBehaviour
{
    /// <summary>
    /// This GameObject must carry both a global::SceneManager and a PuzzlePieces component. The
    /// field's name hides the class name, which is why the class is written as
    /// global::SceneManager.
    /// </summary>
    public GameObject SceneManager;
    /// <summary>
    /// SetCharacterPuzzle assigns indices 0 to 8. UpdateInfo indexes up to PuzzlePiecesPerCharacter
    /// - 1, so the array needs at least that many entries.
    /// </summary>
    public GameObject[] PuzzleImages;
    public GameObject CharacterName;
    public GameObject CoinsLabel;
    public GameObject CostLabel;
	public GameObject[] CollisionItems;
    public GameObject ConfirmButton;
    /// <summary>
    /// This stays null until SetCharacterPuzzle runs. UpdateInfo and Confirm both read its Cost and
    /// would fail before then.
    /// </summary>
    private StoreCharacter character = null;
    /// <summary>
    /// This keeps its previous value when the character name matches no case in SetCharacterPuzzle.
    /// </summary>
    private CharacterEnum characterEnum = CharacterEnum.CHAR_NONE;
    private int differentPieces = 0;
    /// <summary>
    /// This is the prefix of the puzzle piece keys. A piece key is this prefix followed by the
    /// piece's 1-based index.
    /// </summary>
    private string characterPuzzleName = "";
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void SetCharacterPuzzle(StoreCharacter ch)
    {
        character = ch;
        CharacterName.GetComponent<UILabel>().text = character.Name;
        // The match is on the exact display string. An unknown name changes no sprite, no prefix
        // and no enum, so the fields keep whatever they held before.
        switch (character.Name)
        {
            case "Mr. Pong":
                characterPuzzleName = PlayerInfo.Instance.PandaPuzzle;
                characterEnum = CharacterEnum.CHAR_PANDA;
                PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_01";
                PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_02";
                PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_03";
                PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_04";
                PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_05";
                PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_06";
                PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_07";
                PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_08";
                PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_ber_09";
                break;
            case "The Ancient":
                characterPuzzleName = PlayerInfo.Instance.RaidenPuzzle;
                characterEnum = CharacterEnum.CHAR_RAIDEN;
                PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_01";
                PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_02";
                PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_03";
                PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_04";
                PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_05";
                PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_06";
                PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_07";
                PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_08";
                PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_rnj_09";
                break;
            case "Wild Bill":
                characterPuzzleName = PlayerInfo.Instance.RedneckPuzzle;
                characterEnum = CharacterEnum.CHAR_REDNECK;
                PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_01";
                PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_02";
                PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_03";
                PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_04";
                PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_05";
                PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_06";
                PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_07";
                PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_08";
                PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_rdnk_09";
                break;
            case "Tiziano":
                characterPuzzleName = PlayerInfo.Instance.TurtlePuzzle;
                characterEnum = CharacterEnum.CHAR_TURTLE;
                PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_01";
                PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_02";
                PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_03";
                PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_04";
                PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_05";
                PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_06";
                PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_07";
                PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_08";
                PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_trt_09";
                break;
            case "Tsuyoshi":
                characterPuzzleName = PlayerInfo.Instance.NinjaPuzzle;
                characterEnum = CharacterEnum.CHAR_NINJA;
                PuzzleImages[0].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_01";
                PuzzleImages[1].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_02";
                PuzzleImages[2].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_03";
                PuzzleImages[3].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_04";
                PuzzleImages[4].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_05";
                PuzzleImages[5].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_06";
                PuzzleImages[6].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_07";
                PuzzleImages[7].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_08";
                PuzzleImages[8].GetComponent<UISprite>().spriteName = "gui_pzzl_nin_09";
                break;
        }
        // UpdateInfo runs last because it reads the prefix and enum that the case above has just
        // set.
        UpdateInfo();
    }

    /// <summary>
    /// UpdateInfo can be called again at any time to refresh the view from PlayerInfo and
    /// PuzzlePieces. It depends on character and characterPuzzleName already being set.
    /// </summary>
    public void UpdateInfo()
    {
        //update the images
        //check if the character is unlocked
        //update the cost or btn
        //update the current coins
        for (int i = 0; i < PlayerInfo.Instance.PuzzlePiecesPerCharacter; ++i)
        {
            //if the character have the item
            //make it bright
            //if not make it dark
            int charPuzzle = PlayerInfo.Instance.GetPuzzlePiece(characterPuzzleName + (i + 1).ToString());
            // Any count above zero counts as collected, so duplicate pieces look the same as a
            // single one. For example, i = 0 reads prefix + "1" and i = 8 reads prefix + "9".
            if (charPuzzle > 0)
            {
                PuzzleImages[i].GetComponent<UISprite>().color = Color.white;
            }
            else
            {
                // Colour components range from 0 to 1, so a missing piece is drawn fully white at
                // 30% opacity.
                Color col = new Color(1, 1, 1, 0.3f);
                PuzzleImages[i].GetComponent<UISprite>().color = col;
            }
        }

        // An unlocked character gets a Select button with the cost shown as "-". A locked one gets
        // a Purchase button with its real cost shown.
        if (SceneManager.GetComponent<PuzzlePieces>().CharacterUnlocked(characterEnum))
        {
            ConfirmButton.GetComponent<PuzzleViewBtnConfirm>().SetToSelect();
            CostLabel.GetComponent<UILabel>().text = "-";
        }
        else
        {
            ConfirmButton.GetComponent<PuzzleViewBtnConfirm>().SetToPurchase();
            CostLabel.GetComponent<UILabel>().text = character.Cost.ToString();
        }
        CoinsLabel.GetComponent<UILabel>().text = PlayerInfo.Instance.CurrentCoins.ToString();
    }
    /// <summary>
    /// PlayerCharacter is written and saved before SetCharacterType and ShowStore run. Hide then
    /// destroys this view.
    /// </summary>
    public void SelectCharacter()
    {
        PlayerInfo.Instance.PlayerCharacter = (int)characterEnum;
        PlayerInfo.Instance.Save();
        SceneManager.GetComponent<global::SceneManager>().SetCharacterType();
        SceneManager.GetComponent<global::SceneManager>().ShowStore();
        Hide();
    }

    /// <summary>
    /// An already unlocked character returns at once, so no purchase prompt opens for it.
    /// </summary>
    public void PurchaseCharacter()
    {
        if (SceneManager.GetComponent<PuzzlePieces>().CharacterUnlocked(characterEnum))
        {
            return;
        }
        int currentCoins = PlayerInfo.Instance.CurrentCoins;
        string pop = "";
        // A balance exactly equal to the cost is enough. For example, with a cost of 500, a
        // balance of 500 opens the confirmation and a balance of 499 shows the more-coins popup.
        if (character.Cost <= currentCoins)
        {
            pop = "ConfirmScreenTextSureCharacter";
            SceneManager.GetComponent<global::SceneManager>().ShowConfirmation(gameObject, pop);
        }
        else
        {
            pop = "ConfirmScreenTextMoreCoins";
            SceneManager.GetComponent<global::SceneManager>().ShowPopUp(gameObject, pop);
        }

    }
    /// <summary>
    /// The balance is checked again here instead of trusting the earlier check in
    /// PurchaseCharacter. A shortfall opens the buy-coins screen and charges nothing.
    /// </summary>
    void Confirm()
    {
        int currentCoins = PlayerInfo.Instance.CurrentCoins;
        if (currentCoins < character.Cost)
        {
            SceneManager.GetComponent<global::SceneManager>().ShowBuyCoins();
            return;
        }

        // For example, a balance of 1200 and a cost of 500 leave 700 coins and add 500 to
        // CoinsSpentCount. No Save happens here. The Save comes from the SelectCharacter call at
        // the end.
        currentCoins -= character.Cost;
        PlayerInfo.Instance.CurrentCoins = currentCoins;
        PlayerInfo.Instance.CoinsSpentCount += character.Cost;

        // The analytics event is sent only when the adapter exists. CHAR_NONE matches no case and
        // logs nothing.
        if (FlurryAdapter.adapter != null)
        {
            switch(characterEnum)
            {
                case CharacterEnum.CHAR_NINJA:
                    FlurryAdapter.adapter.LogEvent("Bought Ninja");
                    break;
                case CharacterEnum.CHAR_PANDA:
                    FlurryAdapter.adapter.LogEvent("Bought Panda");
                    break;
                case CharacterEnum.CHAR_RAIDEN:
                    FlurryAdapter.adapter.LogEvent("Bought Ancient");
                    break;
                case CharacterEnum.CHAR_REDNECK:
                    FlurryAdapter.adapter.LogEvent("Bought Redneck");
                    break;
                case CharacterEnum.CHAR_TURTLE:
                    FlurryAdapter.adapter.LogEvent("Bought Turtle");
                    break;
            }
        }

        // The character is unlocked before SelectCharacter, because SelectCharacter saves, changes
        // screens and destroys this view.
        SceneManager.GetComponent<PuzzlePieces>().UnlockCharacter(characterEnum);
        SelectCharacter();
    }
    public void GoBack()
    {
        SceneManager.GetComponent<global::SceneManager>().ShowStore();
        Hide();
    }
    /// <summary>
    /// This destroys the whole view object, so no field or label here can be used afterwards.
    /// </summary>
    public void Hide()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Sets every puzzle piece's alpha to zero and turns off the box collider on each collision
    /// item.
    /// </summary>
    private void TurnOffCollision()
    {
        foreach (GameObject puzzleImage in PuzzleImages)
        {
            Color col = puzzleImage.GetComponent<UISprite>().color;
            col.a = 0;
            puzzleImage.GetComponent<UISprite>().color = col;
        }

        foreach (GameObject collisionItem in CollisionItems)
        {
            collisionItem.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Turns the collision items' box colliders back on.
    /// </summary>
    private void TurnOnCollision()
    {
        foreach (GameObject puzzleImage in PuzzleImages)
        {
            Color col = puzzleImage.GetComponent<UISprite>().color;
            col.a = 255;
            puzzleImage.GetComponent<UISprite>().color = col;
        }

        foreach (GameObject collisionItem in CollisionItems)
        {
            collisionItem.GetComponent<BoxCollider>().enabled = true;
        }
        // UpdateInfo then resets each piece's colour to white or to 30% opacity, depending on
        // whether it has been collected.
        UpdateInfo();
    }
}
