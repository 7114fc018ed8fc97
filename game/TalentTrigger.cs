using UnityEngine;

public class TalentTrigger : SmartTrigger 
{
	public string TalentName;
	
	protected override void DoTrigger()
	{
		// if the player don't have the talent return
		if(!SaveSystem.Talents.OwnTalent(TalentName)) return;
		
		// Gives 0 to 99. A talent Value of 30 fires on 31 of 100 rolls, and 99 or more always
		// fires.
		int random = Random.Range(0, 100);
		
		// check a random value to add to the trigger
		if(GameManager.DB.Talents[TalentName].Value >= random)
			base.DoTrigger();
	}
}
