using UnityEngine;

// On the World object: tells the tile sets when the power-up block may come.
public class PowerUpSpawnManager : MonoBehaviour 
{
	// Hazard blocks placed before the first power-up block and between two of them
	public int hazardsBetweenPowerUps = 10;
	
	private int activePowerups = 0;
	private int hazardsUntilPowerUp = 0;
	
	public void Reset()
	{
		activePowerups = 0;
		hazardsUntilPowerUp = hazardsBetweenPowerUps;
	}
	
	public void PowerupActivated()
	{
		activePowerups++;
	}
	
	public void PowerupDeActivated()
	{
		// Also called to reset, so it can come without a matching PowerupActivated
		if(activePowerups > 0)
		{
			activePowerups--;
		}
	}
	
	// Asked by TileSet.ChooseBlockTemplate each time a hazard block is due;
	// true means the power-up block comes in its place.
	public bool ShouldSpawnPowerUp()
	{
		if(activePowerups > 0)
		{
			return false;
		}
		
		if(hazardsUntilPowerUp > 0)
		{
			hazardsUntilPowerUp--;
			return false;
		}
		
		hazardsUntilPowerUp = hazardsBetweenPowerUps;
		return true;
	}
}
