using System.Collections.Generic;

// The store's catalogue: what the store screen lists, in order, with prices.
// Level and Amount are mirrored from PlayerInfo by the store rows (StorePowerUpItem, StoreSingleUseItem).
public class StoreInfo
{
	public static readonly StoreInfo Instance = new StoreInfo ();

	public List<StorePowerUp> PowerUps = new List<StorePowerUp> ();
	public List<StoreSingleUse> SingleUses = new List<StoreSingleUse> ();
	public List<StoreCharacter> Characters = new List<StoreCharacter> ();

	private StoreInfo ()
	{
		// Cost of each upgrade: index 0 buys level 1, index 4 buys level 5 (the max)
		int[] upgradeCost = { 1000, 2000, 4000, 8000, 16000 };

		PowerUps.Add ( new StorePowerUp { Name = "Mystery Puzzles", SpriteName = "gui_store_mysteryPuzzles", Cost = upgradeCost } );
		PowerUps.Add ( new StorePowerUp { Name = "Invincibility", SpriteName = "gui_store_invincibility", Cost = upgradeCost } );
		PowerUps.Add ( new StorePowerUp { Name = "Slow Time", SpriteName = "gui_store_slowTime", Cost = upgradeCost } );
		PowerUps.Add ( new StorePowerUp { Name = "Magnet", SpriteName = "gui_store_magnet", Cost = upgradeCost } );
		PowerUps.Add ( new StorePowerUp { Name = "Turbo", SpriteName = "gui_store_turbo", Cost = upgradeCost } );
		PowerUps.Add ( new StorePowerUp { Name = "Giant Coin", SpriteName = "gui_store_giantCoin", Cost = upgradeCost } );
		PowerUps.Add ( new StorePowerUp { Name = "Combo Boost", SpriteName = "gui_store_comboBoost", Cost = upgradeCost } );

		SingleUses.Add ( new StoreSingleUse { Name = "Puzzle Piece", SpriteName = "gui_store_puzzlePiece", Cost = 1000 } );
		SingleUses.Add ( new StoreSingleUse { Name = "Start Boost", SpriteName = "gui_store_startBoost", Cost = 500 } );
		SingleUses.Add ( new StoreSingleUse { Name = "Super Start", SpriteName = "gui_store_superStart", Cost = 1500 } );
		SingleUses.Add ( new StoreSingleUse { Name = "Revive", SpriteName = "gui_store_revive", Cost = 1000 } );
		SingleUses.Add ( new StoreSingleUse { Name = "Super Revive", SpriteName = "gui_store_superRevive", Cost = 2500 } );
		SingleUses.Add ( new StoreSingleUse { Name = "Hard Mode", SpriteName = "gui_store_hardMode", Cost = 500 } );

		Characters.Add ( new StoreCharacter { Name = "Mr. Pong", SpriteName = "gui_store_panda", Cost = 0 } );
		Characters.Add ( new StoreCharacter { Name = "Tsuyoshi", SpriteName = "gui_store_ninja", Cost = 25000 } );
		Characters.Add ( new StoreCharacter { Name = "Wild Bill", SpriteName = "gui_store_redneck", Cost = 25000 } );
		Characters.Add ( new StoreCharacter { Name = "The Ancient", SpriteName = "gui_store_raiden", Cost = 25000 } );
		Characters.Add ( new StoreCharacter { Name = "Tiziano", SpriteName = "gui_store_turtle", Cost = 25000 } );
	}
}

// A power-up with upgrade levels
public class StorePowerUp
{
	public string Name;
	public string SpriteName;
	public int[] Cost;
	public int Level;
}

// An item bought and used up one at a time
public class StoreSingleUse
{
	public string Name;
	public string SpriteName;
	public int Cost;
	public int Amount;
}

// A playable character, bought whole or pieced together from puzzle pieces
public class StoreCharacter
{
	public string Name;
	public string SpriteName;
	public int Cost;
}
