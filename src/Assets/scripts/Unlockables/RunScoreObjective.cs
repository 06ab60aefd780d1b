/*
 * Unlocks when the current run's Score reaches or exceeds the score field.
 */
using UnityEngine;

public class RunScoreObjective : PlayerBasedObjective {
	public int score;
	
	public override void Test() 
	{
		if(lockType != LockType.LT_LOCKED)
			return;
		
		if(!RetrievePlayer())
			return;
		
		if(player.Score >= score)
			lockType = LockType.LT_JUST_UNLOCKED;
	}
}
