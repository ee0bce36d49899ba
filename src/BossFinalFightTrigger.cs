using UnityEngine;

public class BossFinalFightTrigger : MonoBehaviour
{
	public themeManager themeManagerHordeFightTrigger;
    private int levelIndex = 1;
	private bool alreadyEntered = false;
	private bool Debug = true;

    public void  Start()
    {
		if(Debug){
        print("startTrigger");
		}
    }

    public void  OnTriggerEnter(Collider other)
    {
		// The flag is set before the name check, so if something other than the player enters
		// first, the boss never spawns.
		if(!alreadyEntered){
			alreadyEntered = true;
			if(other.gameObject.name == "player")
			{
				// Runs on the theme manager, so the spawn keeps going after this trigger goes
				// away.
				themeManagerHordeFightTrigger.StartCoroutine(themeManagerHordeFightTrigger.SpawnBoss());
			}
		}
    }
}
