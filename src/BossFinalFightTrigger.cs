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
		// Only the player's entry sets the flag, so the boss spawns once, when the player enters.
		if(!alreadyEntered){
			if(other.gameObject.name == "player")
			{
				alreadyEntered = true;
				// Runs on the theme manager, so the spawn keeps going after this trigger goes
				// away.
				themeManagerHordeFightTrigger.StartCoroutine(themeManagerHordeFightTrigger.SpawnBoss());
			}
		}
    }
}
