/*
 * Starts the shop music on entering the shop, unless an object named bgmShop already exists.
 */
using System;
using UnityEngine;

[Serializable]
public class PreShopTheme : MonoBehaviour
{
	private GameObject bgmRef;

    public virtual void Awake()
    {
        if (GameObject.Find("bgmShop") == null)
        {
            if (GameObject.Find("bgmMainMenu") != null)
            {
                // Removes the main menu music so both tracks do not play at once.
                Destroy(GameObject.Find("bgmMainMenu"));
            }

            // Music is created only when muteMusic reads 0, which includes the key being absent.
            if (PlayerPrefs.GetInt("muteMusic") == 0)
            {
                this.bgmRef = Instantiate(Resources.Load("prefabs/sounds/bgm/shopTheme", typeof(GameObject))) as GameObject;
                DontDestroyOnLoad(this.bgmRef);
                // Keeping it across loads and naming it bgmShop lets later shop loads find it and
                // skip making a second copy.
                this.bgmRef.name = "bgmShop";
            }
        }
    }
}
