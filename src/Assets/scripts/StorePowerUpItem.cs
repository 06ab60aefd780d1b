/*
 * Shows one upgradable power-up in the store. item.Cost holds one price per level and is indexed
 * by item.Level; once Level reaches its length the power-up is maxed and cost becomes -1. Update
 * calls UpdateInfo every frame, which reloads Level from PlayerInfo by name, works out the cost,
 * and redraws the labels, the level sprite and the buy arrow. A click opens a confirmation when
 * coins cover the price and a pop-up otherwise. Confirm takes the coins, raises the level, writes
 * it back to PlayerInfo and saves.
 */
using UnityEngine;

public class StorePowerUpItem : MonoBehaviour
{
	public StorePowerUp item;
	
	public GameObject Store;
	public GameObject Level;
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
		// Refreshing every frame keeps the level and affordability in step with PlayerInfo, and it
		// also asks the Store to refresh every frame.
		UpdateInfo ();
	}

	void SetItem ( StorePowerUp powerup )
	{
		item = powerup;

		UpdateInfo ();
	}

	void OnClick ()
	{
		// Clicks on a maxed power-up are ignored.
		if ( item.Level >= item.Cost.Length )
		{
			return;
		}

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

		// If coins fall short at confirmation, the Store's buy-coins screen is shown and nothing
		// changes.
		if ( coins < cost )
		{
			Store.GetComponent<Store> ().ShowBuyCoins ();
			return;
		}
		
		coins -= cost;
		
		PlayerInfo.Instance.CurrentCoins = coins;

		// Adds to the running total of coins spent.
		PlayerInfo.Instance.CoinsSpentCount += cost;
		
		// The level must be raised before UpgradePowerUp copies it into PlayerInfo, because
		// UpdateInfo then reads it back through SetLevel; in any other order the raised level
		// would be overwritten.
		item.Level++;
		
		UpgradePowerUp ();

		UpdateInfo ();


		if ( FlurryAdapter.adapter != null )
		{
			System.Collections.Generic.Dictionary < string, string > flurryEventParams = new System.Collections.Generic.Dictionary<string, string>();

			// The event records the new level.
			flurryEventParams.Add ( "Level", item.Level.ToString () );

			FlurryAdapter.adapter.LogEvent ( item.Name + " Upgraded", flurryEventParams );
		}
	}
	
	void Cancel ()
	{
		
	}
	
	void SetCost ()
	{
		// With Cost {100, 250, 500}, Level 1 gives 250, while Level 3 gives -1, which marks the
		// max level that UpdateInfo shows as "-".
		if ( item.Level < item.Cost.Length )
		{
			cost = item.Cost[item.Level];
		} else
		{
			cost = -1;
		}

	}

	void UpdateInfo ()
	{
		SetLevel ();
		SetCost ();
		Name.GetComponent<UILocalize> ().key = item.Name;
		Description.GetComponent<UILocalize> ().key = item.Name + "Description";
		
		// "[number]" in the description becomes 50 times the next level, or 50 times the current
		// level once Level is above 5; Level 2 gives 150 and Level 7 gives 350.
		if ( item.Name == "Giant Coin" )
		{
			// update to multiplied number description
			if ( item.Level > 5 )
			{
				Description.GetComponent<UILabel> ().text = Description.GetComponent<UILabel> ().text.Replace("[number]", (50 * item.Level).ToString()) ;
			} else
			{
				Description.GetComponent<UILabel> ().text = Description.GetComponent<UILabel> ().text.Replace("[number]", (50 * (item.Level + 1)).ToString());
			}
		}
		
		Icon.GetComponent<UISprite> ().spriteName = item.SpriteName;
		
		Level.GetComponent<UISprite> ().color = Color.white;
		// Max level is checked first, so a three-entry cost array at Level 3 shows the max sprite.
		// A level outside 0 to 4 that is still below max hides the sprite.
		if ( item.Level >= item.Cost.Length )
		{
			Level.GetComponent<UISprite> ().spriteName = "gui_storeLvlUp_0Max";
			Level.transform.localScale = new Vector3 ( 102f, 47f, 1f );
		} else if ( item.Level == 4 )
		{
			Level.GetComponent<UISprite> ().spriteName = "gui_storeLvlUp_04";
			Level.transform.localScale = new Vector3 ( 94f, 54f, 1f );
		} else if ( item.Level == 3 )
		{
			Level.GetComponent<UISprite> ().spriteName = "gui_storeLvlUp_03";
			Level.transform.localScale = new Vector3 ( 94f, 54f, 1f );
		} else if ( item.Level == 2 )
		{
			Level.GetComponent<UISprite> ().spriteName = "gui_storeLvlUp_02";
			Level.transform.localScale = new Vector3 ( 94f, 55f, 1f );
		} else if ( item.Level == 1 )
		{
			Level.GetComponent<UISprite> ().spriteName = "gui_storeLvlUp_01";
			Level.transform.localScale = new Vector3 ( 91f, 54f, 1f );
		} else if ( item.Level == 0 )
		{
			Level.GetComponent<UISprite> ().spriteName = "gui_storeLvlUp_0Dash";
			Level.transform.localScale = new Vector3 ( 105f, 39f, 1f );
		} else
		{
			Level.GetComponent<UISprite> ().color = Color.clear;
		}



		// A negative cost means the power-up is maxed, so a dash replaces the price.
		if ( cost >= 0 )
		{
			Cost.GetComponent<UILabel> ().text = cost.ToString ();

			int coins = PlayerInfo.Instance.CurrentCoins;
			
			if ( cost <= coins )
			{
				Arrow.GetComponent<UISprite> ().color = Color.white;
			} else
			{
				Arrow.GetComponent<UISprite> ().color = Color.clear;
			}
		} else
		{
			Cost.GetComponent<UILabel> ().text = "-";
			Arrow.GetComponent<UISprite> ().color = Color.clear;
		}

		Store.GetComponent<Store>().UpdateInfo ();
	}

	void SetLevel ()
	{
		// A name not listed here leaves item.Level as it is; these names must match the ones in
		// UpgradePowerUp.
		if ( item.Name == "Mystery Puzzles" )
		{
			item.Level = PlayerInfo.Instance.PuzzlePowerUpLevel;
		} else if ( item.Name == "Invincibility" )
		{
			item.Level = PlayerInfo.Instance.InvincibleLevel;
		} else if ( item.Name == "Slow Time" )
		{
			item.Level = PlayerInfo.Instance.SlowLevel;
		} else if ( item.Name == "Magnet" )
		{
			item.Level = PlayerInfo.Instance.MagnetLevel;
		} else if ( item.Name == "Turbo" )
		{
			item.Level = PlayerInfo.Instance.BoostLevel;
		} else if ( item.Name == "Giant Coin" )
		{
			item.Level = PlayerInfo.Instance.BigCoinLevel;
		} else if ( item.Name == "Combo Boost")
		{
			item.Level = PlayerInfo.Instance.MultiplierLevel;
		}
	}

	void UpgradePowerUp ()
	{
		if ( item.Name == "Mystery Puzzles" )
		{
			PlayerInfo.Instance.PuzzlePowerUpLevel = item.Level;
		} else if ( item.Name == "Invincibility" )
		{
			PlayerInfo.Instance.InvincibleLevel = item.Level;
		} else if ( item.Name == "Slow Time" )
		{
			PlayerInfo.Instance.SlowLevel = item.Level;
		} else if ( item.Name == "Magnet" )
		{
			PlayerInfo.Instance.MagnetLevel = item.Level;
		} else if ( item.Name == "Turbo" )
		{
			PlayerInfo.Instance.BoostLevel = item.Level;
		} else if ( item.Name == "Giant Coin" )
		{
			PlayerInfo.Instance.BigCoinLevel = item.Level;
		} else if ( item.Name == "Combo Boost" )
		{
			PlayerInfo.Instance.MultiplierLevel = item.Level;
		}

		// Saves even when no name matched.
		PlayerInfo.Instance.Save ();
	}
}
