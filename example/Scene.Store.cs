/*
 * Registers the store's prefabs on the SceneManager, gives the five characters' puzzle pieces
 * equal draw weights, and builds the StoreInterface scene object. That object carries the billing
 * manager prefab and the product ids. The store screen prefab holds four row prefabs, a divider
 * and one per kind of catalogue entry, each with its own BoxCollider and script, whose fields are
 * filled with the labels and sprites made here. Button order in the buy-coins screen matters,
 * because later fields are read from fixed indexes of that array.
 */
using System.Linq;
using UnityEngine;

// The store's part of the scene: the store screen and its row prefabs, the confirmation and pop-up, the
// puzzle view, the buy-coins screen, and the StoreInterface object that talks to the billing plug-in.
public static partial class Scene
{
    static void Store(SceneManager manager)
    {
        manager.StorePrefab = StorePrefab();
        manager.ConfirmationPrefab = ConfirmationPrefab();
        manager.PopUpPrefab = PopUpPrefab();
        manager.PuzzleViewPrefab = PuzzleViewPrefab();
        manager.BuyCoinsPrefab = BuyCoinsPrefab();

        // Every puzzle piece equally likely to be drawn (the weights are the inspector's).
        PuzzlePieces pieces = manager.GetComponent<PuzzlePieces>();
        // Each call builds a new array, so the five characters never share one; editing one
        // character's weights leaves the others as they are.
        pieces.ninjaPieceWeights = Weights();
        pieces.pandaPieceWeights = Weights();
        pieces.raidenPieceWeights = Weights();
        pieces.redneckPieceWeights = Weights();
        pieces.turtlePieceWeights = Weights();

        // StoreInterface is a tagged scene object, so it exists from load, unlike the prefabs
        // around it.
        GameObject storeInterface = Tagged("StoreInterface", "StoreInterface");
        storeInterface.AddComponent<InitStoreInterface>();
        // The billing manager is a prefab handed to StorePrefabStorage.googleIAPManager, not an
        // object placed in the scene.
        GameObject iabManager = Prefab("IABAndroidManager");
        iabManager.AddComponent<IABAndroidManager>();
        storeInterface.AddComponent<StorePrefabStorage>().googleIAPManager = iabManager;
        StoreItemIDs ids = storeInterface.AddComponent<StoreItemIDs>();
        // Only googleID is filled in for each entry.
        ids.coins500 = new ItemIDEntry { googleID = "coins_500" };
        ids.coins5000 = new ItemIDEntry { googleID = "coins_5000" };
        ids.coins15000 = new ItemIDEntry { googleID = "coins_15000" };
        ids.coins50000 = new ItemIDEntry { googleID = "coins_50000" };
        ids.adBlock = new ItemIDEntry { googleID = "ad_blocker" };
    }

    static float[] Weights()
    {
        // One weight of 1 per piece: with 9 pieces per character this gives nine 1s, and with 0 it
        // gives an empty array.
        return Enumerable.Repeat(1f, PlayerInfo.Instance.PuzzlePiecesPerCharacter).ToArray();
    }

    static GameObject StorePrefab()
    {
        GameObject root = Prefab("Store");
        Store store = root.AddComponent<Store>();
        store.TotalCoins = Label(root, "TotalCoins", "").gameObject;
        // A null text makes Button skip the "Label" child, so this button has no label of its own.
        store.MoreCoinsButton = Button<StoreBtnMoreCoins>(root, "StoreBtnMoreCoins", null);
        store.StorePanel = Child(root, "StorePanel");
        store.StoreGrid = Child(store.StorePanel, "StoreGrid");
        store.StoreGrid.AddComponent<UIGrid>();
        // The back button's text comes from the "BackLabel" child, which is localized by the key
        // "Back" instead of holding fixed text.
        store.BackButton = Button<StoreBtnBack>(Child(root, "Panel"), "StoreBtnBack", null);
        store.BackLabel = Localized(store.BackButton, "BackLabel", "Back");

        GameObject divider = Prefab("StoreDivider");
        divider.AddComponent<BoxCollider>();
        // The divider's label gets no key, so its text stays empty until the store sets one.
        divider.AddComponent<StoreDivider>().label = Localized(divider, "Label");
        store.DividerPrefab = divider;

        GameObject powerUp = Row<StorePowerUpItem>("StorePowerUpItem");
        // Row returns the GameObject, so the script is fetched back to fill its fields.
        StorePowerUpItem powerUpItem = powerUp.GetComponent<StorePowerUpItem>();
        powerUpItem.Name = Localized(powerUp, "Name");
        powerUpItem.Description = Localized(powerUp, "Description");
        // The sprites start with empty names and the cost labels start empty, so nothing of the
        // row shows in Shell.Screen until they are filled.
        powerUpItem.Icon = Sprite(powerUp, "Icon", "").gameObject;
        powerUpItem.Level = Sprite(powerUp, "Level", "").gameObject;
        powerUpItem.Cost = Label(powerUp, "Cost", "").gameObject;
        powerUpItem.Arrow = Sprite(powerUp, "Arrow", "").gameObject;
        store.PowerUpPrefab = powerUp;

        GameObject singleUse = Row<StoreSingleUseItem>("StoreSingleUseItem");
        StoreSingleUseItem singleUseItem = singleUse.GetComponent<StoreSingleUseItem>();
        singleUseItem.Name = Localized(singleUse, "Name");
        singleUseItem.Description = Localized(singleUse, "Description");
        singleUseItem.Icon = Sprite(singleUse, "Icon", "").gameObject;
        singleUseItem.Amount = Label(singleUse, "Amount", "").gameObject;
        singleUseItem.Cost = Label(singleUse, "Cost", "").gameObject;
        singleUseItem.Arrow = Sprite(singleUse, "Arrow", "").gameObject;
        store.SingleUsePrefab = singleUse;

        GameObject character = Row<StoreCharacterItem>("StoreCharacterItem");
        StoreCharacterItem characterItem = character.GetComponent<StoreCharacterItem>();
        characterItem.Name = Label(character, "Name", "").gameObject;
        characterItem.Icon = Sprite(character, "Icon", "").gameObject;
        // "Selected" is fixed text, not a localization key, so it appears in Shell.Screen whenever
        // the label is active.
        characterItem.Selected = Label(character, "Selected", "Selected").gameObject;
        characterItem.PuzzlePieces = Label(character, "PuzzlePieces", "").gameObject;
        characterItem.Cost = Label(character, "Cost", "").gameObject;
        characterItem.Arrow = Sprite(character, "Arrow", "").gameObject;
        store.CharacterPrefab = character;
        return root;
    }

    // A store row: a prefab of its own that takes a tap.
    static GameObject Row<T>(string name) where T : Component
    {
        GameObject row = Prefab(name);
        row.AddComponent<BoxCollider>();
        row.AddComponent<T>();
        return row;
    }

    static GameObject ConfirmationPrefab()
    {
        GameObject root = Prefab("Confirmation");
        // The message gets no key, so the confirmation's text is supplied when the confirmation is
        // used.
        root.AddComponent<Confirmation>().Message = Localized(root, "Message");
        GameObject panel = Child(root, "Panel");
        Button<ConfirmationBtnYes>(panel, "ConfirmationBtnYes", "Yes");
        Button<ConfirmationBtnNo>(panel, "ConfirmationBtnNo", "No");
        return root;
    }

    // PopUp.SetMessage sets nothing: its one message (not enough coins) is the prefab's own.
    static GameObject PopUpPrefab()
    {
        GameObject root = Prefab("PopUp");
        // This key is the prefab's only message, which the existing note on PopUp.SetMessage
        // relies on.
        root.AddComponent<PopUp>().Message = Localized(root, "Message", "ConfirmScreenTextMoreCoins");
        Button<PopUpButton>(Child(root, "Panel"), "PopUpButton", "OK");
        return root;
    }

    static GameObject PuzzleViewPrefab()
    {
        GameObject root = Prefab("PuzzleView");
        PuzzleView view = root.AddComponent<PuzzleView>();
        view.CharacterName = Label(root, "CharacterName", "").gameObject;
        view.CoinsLabel = Label(root, "CoinsLabel", "").gameObject;
        view.CostLabel = Label(root, "CostLabel", "").gameObject;
        // Range(1, 9) yields 1 to 9, so the array holds Piece1 at index 0 through Piece9 at index
        // 8.
        view.PuzzleImages = Enumerable.Range(1, 9).Select(i => Sprite(root, "Piece" + i, "").gameObject).ToArray();
        GameObject panel = Child(root, "Panel");
        // With a null text there is no "Label" child yet, so the Localized child made next is the
        // button's only label, and it is handed to the script as ButtonLabel.
        view.ConfirmButton = Button<PuzzleViewBtnConfirm>(panel, "PuzzleViewBtnConfirm", null);
        view.ConfirmButton.GetComponent<PuzzleViewBtnConfirm>().ButtonLabel = Localized(view.ConfirmButton, "Label");
        GameObject back = Button<PuzzleViewBtnBack>(panel, "PuzzleViewBtnBack", "Back");
        // The store's own more-coins button is gone (Store.Start destroys it); here the player can get coins.
        GameObject moreCoins = Button<StoreBtnMoreCoins>(panel, "PuzzleViewBtnMoreCoins", "More coins");
        // Three objects are listed: confirm, back and more coins.
        view.CollisionItems = new[] { view.ConfirmButton, back, moreCoins };
        return root;
    }

    static GameObject BuyCoinsPrefab()
    {
        GameObject root = Prefab("BuyCoins");
        BuyCoins buyCoins = root.AddComponent<BuyCoins>();
        buyCoins.Black = Sprite(root, "Black", "").gameObject;
        // The order of this array is relied on below, with the ad blocker at index 4 and back at
        // index 5.
        GameObject[] buttons = {
            Button<Purchase500Coins>(root, "Purchase500Coins", "10000"),
            Button<Purchase5000Coins>(root, "Purchase5000Coins", "70000"),
            Button<Purchase15000Coins>(root, "Purchase15000Coins", "200000"),
            Button<Purchase50000Coins>(root, "Purchase50000Coins", "600000"),
            Button<PurchaseAdBlocker>(root, "PurchaseAdBlocker", "Block ads"),
            Button<BuyCoinsBtnBack>(Child(root, "Panel"), "BuyCoinsBtnBack", null),
        };
        buyCoins.CollisionItems = buttons;
        buyCoins.BlockAdsButton = buttons[4];
        // This finds the "Label" child that Button made, since "Block ads" is not null.
        buyCoins.BlockAdsLabel = buttons[4].GetComponentInChildren<UILabel>();
        // The back button was made with null text, so BackLabel, localized by "Back", is its only
        // label.
        buyCoins.BackLabelObject = Label(buttons[5], "BackLabel", "Back").gameObject;
        buyCoins.BackLabel = buyCoins.BackLabelObject.GetComponent<UILabel>();
        return root;
    }
}
