/*
 * Tracks ammo for nine player weapons in parallel arrays, where slot i holds weapon number i + 1,
 * and shows the mounted weapon's ammo on a GUIText. Awake allocates the arrays and fills them
 * either with default values or from PlayerPrefs. Start then yields, finds the weapon objects in
 * the scene, shows only the mounted one, writes the HUD text and reads the cheat flag. Public
 * methods such as ChangeWeapon, FireAWeapon, ReloadWeapon and the ammo pickups edit the counts and
 * rewrite the text. Weapons 3 and 9 use only a reserve count, while the others fire from a clip
 * that is refilled from the reserve. SaveWeaponStates writes the counts to PlayerPrefs, and
 * LoadWeaponStates reads them back.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class weaponManager : MonoBehaviour
{
    /// <summary>
    /// HUD text that every ammo change rewrites; it must be assigned before Start runs, because
    /// Start writes to it.
    /// </summary>
    public GUIText myAmmoText;
    /// <summary>
    /// Set only by DoWeaponNeedReload and reported by GetNoMoreAmmoLeft, so it keeps its last value
    /// until that check runs again.
    /// </summary>
    private bool noMoreAmmoLeft;
    /// <summary>
    /// Only stored and returned; no firing or reloading code in this class reads it.
    /// </summary>
    private bool playerIsReloading;
    /// <summary>
    /// Mounted weapon number, from 1 to 9. Every lookup subtracts one to reach the array slot, so 0
    /// or any value above 9 throws IndexOutOfRangeException.
    /// </summary>
    private int playerMWeapon;
    /// <summary>
    /// Each of these arrays gets nine slots in Awake; weapon 5, for example, lives in slot 4 of
    /// every array.
    /// </summary>
    private GameObject[] playerWeapons;
    private Transform[] playerWeaponsTrans;
    /// <summary>
    /// Capacity that ReloadWeapon fills the clip up to.
    /// </summary>
    private int[] playerWeaponsClipSize;
    /// <summary>
    /// Rounds now in the clip; FireAWeapon lowers it and ReloadWeapon raises it for clip weapons.
    /// </summary>
    private int[] playerWeaponsClipIndex;
    /// <summary>
    /// Reserve count; for weapons 3 and 9 this is the only count that firing lowers.
    /// </summary>
    private int[] playerWeaponsAmmoCount;
    private string[] playerWeaponsName;
    /// <summary>
    /// Holds the last string built by GetWeaponStock.
    /// </summary>
    private string weaponStockString;
    /// <summary>
    /// Once CheckForCheats sets this, FireAWeapon leaves all counts untouched; nothing in this
    /// class clears it.
    /// </summary>
    private bool infiniteAmmo;
    private bool Debug;

    public weaponManager()
    {
        weaponStockString = string.Empty;
        // Debug starts true, so the print calls in Awake, Start and SetDefaultWeaponsNames log by
        // default.
        Debug = true;
    }

    public virtual void Awake()
    {
        if (Debug)
        {
            print("awake Weapon");
        }
        // The arrays must exist before the branch below, because both the default path and the
        // load path write straight into them.
        playerWeapons = new GameObject[9];
        playerWeaponsTrans = new Transform[9];
        playerWeaponsClipSize = new int[9];
        playerWeaponsClipIndex = new int[9];
        playerWeaponsAmmoCount = new int[9];
        playerWeaponsName = new string[9];
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run with no saved keys
        // "Level Index" reads 0 and the defaults are chosen. SetWeaponToDefaultValues clears the
        // flag, so a forced reset applies once.
        if ((PlayerPrefs.GetInt("weaponsToDefaultValues") == 1))
        {
            SetWeaponToDefaultValues();
        }
        else if ((PlayerPrefs.GetInt("Level Index") < 2))
        {
            SetWeaponToDefaultValues();
        }
        else
        {
            // Saved state is used only when neither condition holds, e.g. flag 0 and "Level Index"
            // 2 or higher.
            LoadWeaponStates();
        }
        // Names are set in every branch, because neither the default path nor the load path fills
        // them.
        SetDefaultWeaponsNames();
    }

    public virtual IEnumerator Start()
    {
        // Defers the rest of the setup to a later frame.
        yield return new WaitForSeconds(0);
        int i = 0;
        if (Debug)
        {
            print("Start Weapon");
        }
        // GameObject.Find returns only active objects, so all nine must be active when this runs;
        // a missing one gives null, and reading its transform below then throws. Keeping the
        // references lets ChangeWeapon reactivate objects that the loop below hides.
        playerWeapons[0] = GameObject.Find("9mmP");
        playerWeapons[1] = GameObject.Find("desertEagleP");
        playerWeapons[2] = GameObject.Find("flameThrowerP");
        playerWeapons[3] = GameObject.Find("huntingRifleP");
        playerWeapons[4] = GameObject.Find("m16P");
        playerWeapons[5] = GameObject.Find("miniGunP");
        playerWeapons[6] = GameObject.Find("shotGunP");
        playerWeapons[7] = GameObject.Find("uziP");
        playerWeapons[8] = GameObject.Find("chainsawP");
        // Cached for GetMountedWeaponPos and GetMountedWeaponDir, which read these transforms by
        // weapon number.
        playerWeaponsTrans[0] = playerWeapons[0].transform;
        playerWeaponsTrans[1] = playerWeapons[1].transform;
        playerWeaponsTrans[2] = playerWeapons[2].transform;
        playerWeaponsTrans[3] = playerWeapons[3].transform;
        playerWeaponsTrans[4] = playerWeapons[4].transform;
        playerWeaponsTrans[5] = playerWeapons[5].transform;
        playerWeaponsTrans[6] = playerWeapons[6].transform;
        playerWeaponsTrans[7] = playerWeapons[7].transform;
        playerWeaponsTrans[8] = playerWeapons[8].transform;
        for (i = 0; (i < 9); i++)
        {
            playerWeapons[i].SetActiveRecursively(false);
        }
        // Shows only the mounted weapon, so playerMWeapon must already be 1 to 9 from Awake.
        playerWeapons[(playerMWeapon - 1)].SetActiveRecursively(true);
        // Weapons 3 and 9 show only the reserve; the others show clip/reserve. With the defaults
        // this gives "9/600 : Handgun 9 Cal" for weapon 1 and "2400 : Flame-Thrower" for weapon 3.
        if (((playerMWeapon != 3) && (playerMWeapon != 9)))
        {
            myAmmoText.text = playerWeaponsClipIndex[(playerMWeapon - 1)] + "/" + playerWeaponsAmmoCount[(playerMWeapon - 1)] + GetWeaponName(playerMWeapon);
        }
        else
        {
            myAmmoText.text = playerWeaponsAmmoCount[(playerMWeapon - 1)] + GetWeaponName(playerMWeapon);
        }
        if (Debug)
        {
            print("check for cheats weapon");
        }
        // The cheat flag is read last, so any FireAWeapon call before Start finishes still
        // consumes ammo.
        CheckForCheats();
    }

    public virtual void SetDefaultWeaponsNames()
    {
        if (Debug)
        {
            print("Set default names");
        }
        // Each name begins with " : " because the text builders append it directly after the ammo
        // digits.
        playerWeaponsName[0] = " : Handgun 9 Cal";
        playerWeaponsName[1] = " : Handgun 41 Cal";
        playerWeaponsName[2] = " : Flame-Thrower";
        playerWeaponsName[3] = " : Hunting-Rifle";
        playerWeaponsName[4] = " : Assault-Rifle";
        playerWeaponsName[5] = " : Mini-Gun";
        playerWeaponsName[6] = " : Shotgun";
        playerWeaponsName[7] = " : SMG";
        playerWeaponsName[8] = " : Chainsaw";
    }

    public virtual string GetMountedWeaponName()
    {
        return playerWeaponsName[(playerMWeapon - 1)];
    }

    public virtual string GetWeaponName(int valueInt)
    {
        return playerWeaponsName[valueInt - 1];
    }

    public virtual Vector3 GetMountedWeaponPos(int valueInt)
    {
        // Takes a weapon number from 1 to 9 and relies on Start having filled the cached
        // transforms; before that, the slot is null.
        return playerWeaponsTrans[(valueInt - 1)].position;
    }

    public virtual Vector3 GetMountedWeaponDir(int valueInt)
    {
        // Returns the weapon's local X axis in world space, not its forward (Z) axis.
        return playerWeaponsTrans[(valueInt - 1)].right;
    }

    /// <summary>
    /// Counts are not touched on a switch, so each weapon keeps its own clip and reserve between
    /// selections.
    /// </summary>
    public virtual void ChangeWeapon(int weaponIndex)
    {
        int i = 0;
        for (i = 0; (i < 9); i++)
        {
            playerWeapons[i].SetActiveRecursively(false);
        }
        playerWeapons[(weaponIndex - 1)].SetActiveRecursively(true);
        // playerMWeapon is updated before the text branch, because the branch picks the format
        // from it.
        playerMWeapon = weaponIndex;
        if (((playerMWeapon != 3) && (playerMWeapon != 9)))
        {
            myAmmoText.text = playerWeaponsClipIndex[(weaponIndex - 1)] + "/" + playerWeaponsAmmoCount[(weaponIndex - 1)] + GetWeaponName(weaponIndex);
        }
        else
        {
            myAmmoText.text = playerWeaponsAmmoCount[(weaponIndex - 1)] + GetWeaponName(weaponIndex);
        }
    }

    public virtual int CheckMountedWeapon()
    {
        return playerMWeapon;
    }

    /// <summary>
    /// These setters and getters all take the 1-based weapon number, apply no range or value check,
    /// and do not refresh the HUD text.
    /// </summary>
    public virtual void SetWeaponClipSize(int weaponIndex, int amount)
    {
        playerWeaponsClipSize[(weaponIndex - 1)] = amount;
    }

    public virtual void SetWeaponClipIndex(int weaponIndex, int amount)
    {
        playerWeaponsClipIndex[(weaponIndex - 1)] = amount;
    }

    public virtual void SetWeaponAmmoCount(int weaponIndex, int amount)
    {
        playerWeaponsAmmoCount[(weaponIndex - 1)] = amount;
    }

    public virtual int GetWeaponClipSize(int weaponIndex)
    {
        return playerWeaponsClipSize[(weaponIndex - 1)];
    }

    public virtual int GetWeaponClipIndex(int weaponIndex)
    {
        return playerWeaponsClipIndex[(weaponIndex - 1)];
    }

    public virtual int GetWeaponAmmoCount(int weaponIndex)
    {
        return playerWeaponsAmmoCount[(weaponIndex - 1)];
    }

    public virtual string GetWeaponStock(int weaponIndex)
    {
        // Uses the same formats as the HUD text but without the weapon name; weapon 1 with the
        // defaults gives "9/600".
        if (((weaponIndex == 3) || (weaponIndex == 9)))
        {
            weaponStockString = string.Empty + playerWeaponsAmmoCount[(weaponIndex - 1)];
            return weaponStockString;
        }
        else
        {
            weaponStockString = string.Empty + playerWeaponsClipIndex[(weaponIndex - 1)] + "/" + playerWeaponsAmmoCount[(weaponIndex - 1)];
            return weaponStockString;
        }
    }

    public virtual void FireAWeapon(int weaponIndex, int bulletAmount)
    {
        // With infiniteAmmo set, nothing changes and the text is not rewritten.
        if ((!infiniteAmmo))
        {
            // The branch is chosen by the mounted weapon. The subtraction has no floor, so a clip
            // of 2 fired with bulletAmount 3 ends at -1.
            if (((playerMWeapon != 3) && (playerMWeapon != 9)))
            {
                playerWeaponsClipIndex[(weaponIndex - 1)] = (playerWeaponsClipIndex[(weaponIndex - 1)] - bulletAmount);
                myAmmoText.text = playerWeaponsClipIndex[(weaponIndex - 1)] + "/" + playerWeaponsAmmoCount[(weaponIndex - 1)] + GetWeaponName(weaponIndex);
            }
            else
            {
                playerWeaponsAmmoCount[(weaponIndex - 1)] = (playerWeaponsAmmoCount[(weaponIndex - 1)] - bulletAmount);
                myAmmoText.text = playerWeaponsAmmoCount[(weaponIndex - 1)] + GetWeaponName(weaponIndex);
            }
        }
    }

    public virtual void ReloadWeapon(int weaponIndex)
    {
        // When the reserve is 0 or below, nothing happens and the clip stays as it is.
        if ((playerWeaponsAmmoCount[(weaponIndex - 1)] > 0))
        {
            // The clip is missing size minus current rounds; size 30 with 12 in the clip is
            // missing 18. A reserve of 10 is below 18, so all 10 go in, giving clip 22 and reserve
            // 0.
            if ((playerWeaponsAmmoCount[(weaponIndex - 1)] < (playerWeaponsClipSize[(weaponIndex - 1)] - playerWeaponsClipIndex[(weaponIndex - 1)])))
            {
                playerWeaponsClipIndex[(weaponIndex - 1)] = (playerWeaponsClipIndex[(weaponIndex - 1)] + playerWeaponsAmmoCount[(weaponIndex - 1)]);
                playerWeaponsAmmoCount[(weaponIndex - 1)] = 0;
                myAmmoText.text = playerWeaponsClipIndex[(weaponIndex - 1)] + "/" + playerWeaponsAmmoCount[(weaponIndex - 1)] + GetWeaponName(weaponIndex);
            }
            else
            {
                // Otherwise the missing rounds move over: a reserve of 600 becomes 582 and the
                // clip fills to 30. The reserve must be reduced before the next line overwrites
                // the clip count, because the amount moved depends on the old count.
                playerWeaponsAmmoCount[(weaponIndex - 1)] = (playerWeaponsAmmoCount[(weaponIndex - 1)] - (playerWeaponsClipSize[(weaponIndex - 1)] - playerWeaponsClipIndex[(weaponIndex - 1)]));
                playerWeaponsClipIndex[(weaponIndex - 1)] = playerWeaponsClipSize[(weaponIndex - 1)];
                myAmmoText.text = playerWeaponsClipIndex[(weaponIndex - 1)] + "/" + playerWeaponsAmmoCount[(weaponIndex - 1)] + GetWeaponName(weaponIndex);
            }
        }
    }

    public virtual bool GetPlayerIsReloading()
    {
        return playerIsReloading;
    }

    public virtual void SetPlayerIsReloading(bool mVal)
    {
        playerIsReloading = mVal;
    }

    public virtual bool GetNoMoreAmmoLeft()
    {
        return noMoreAmmoLeft;
    }

    /// <summary>
    /// Returns true only for a clip weapon whose clip is empty (&lt; 1) while reserve remains. As a
    /// side effect it sets noMoreAmmoLeft, which GetNoMoreAmmoLeft then reports. For weapons 3 and
    /// 9 the flag follows the reserve alone.
    /// </summary>
    public virtual bool DoWeaponNeedReload(int weaponIndex)
    {
        if (((playerMWeapon != 3) && (playerMWeapon != 9)))
        {
            if ((playerWeaponsClipIndex[(weaponIndex - 1)] < 1))
            {
                // When both the clip and the reserve are empty, the method flags no ammo but
                // answers false, because ReloadWeapon would move nothing from an empty reserve.
                if ((playerWeaponsAmmoCount[(weaponIndex - 1)] < 1))
                {
                    noMoreAmmoLeft = true;
                    return false;
                }
                else
                {
                    noMoreAmmoLeft = false;
                    return true;
                }
            }
            else
            {
                noMoreAmmoLeft = false;
                return false;
            }
        }
        else
        {
            if ((playerWeaponsAmmoCount[(weaponIndex - 1)] < 1))
            {
                noMoreAmmoLeft = true;
            }
            else
            {
                noMoreAmmoLeft = false;
            }
            return false;
        }
    }

    public virtual void SetWeaponToDefaultValues()
    {
        // The mounted weapon is reset to 1 and saved at once, so a later LoadWeaponStates reads 1
        // even if SaveWeaponStates never runs.
        playerMWeapon = 1;
        PlayerPrefs.SetInt("mountedWeapon", playerMWeapon);
        // Clearing the flag means Awake forces the defaults only once per setting of it, though
        // the "Level Index" check can still choose them.
        PlayerPrefs.SetInt("weaponsToDefaultValues", 0);
        // Clip weapons start with a full clip, with the count equal to the size; slots 2 and 8
        // (weapons 3 and 9) get the same value in size and count and a large reserve that firing
        // draws from.
        playerWeaponsClipSize[0] = 9;
        playerWeaponsClipIndex[0] = 9;
        playerWeaponsAmmoCount[0] = 600;
        playerWeaponsClipSize[1] = 12;
        playerWeaponsClipIndex[1] = 12;
        playerWeaponsAmmoCount[1] = 600;
        playerWeaponsClipSize[2] = -100;
        playerWeaponsClipIndex[2] = -100;
        playerWeaponsAmmoCount[2] = 2400;
        playerWeaponsClipSize[3] = 8;
        playerWeaponsClipIndex[3] = 8;
        playerWeaponsAmmoCount[3] = 128;
        playerWeaponsClipSize[4] = 30;
        playerWeaponsClipIndex[4] = 30;
        playerWeaponsAmmoCount[4] = 600;
        playerWeaponsClipSize[5] = 150;
        playerWeaponsClipIndex[5] = 150;
        playerWeaponsAmmoCount[5] = 1000;
        playerWeaponsClipSize[6] = 10;
        playerWeaponsClipIndex[6] = 10;
        playerWeaponsAmmoCount[6] = 128;
        playerWeaponsClipSize[7] = 50;
        playerWeaponsClipIndex[7] = 50;
        playerWeaponsAmmoCount[7] = 900;
        playerWeaponsClipSize[8] = -100;
        playerWeaponsClipIndex[8] = -100;
        playerWeaponsAmmoCount[8] = 1200;
    }

    public virtual void SetWeaponsDefaultClipSize()
    {
        // Changes only the capacities; clip and reserve counts stay as they are. For weapons 2, 4
        // and 7 the sizes here (6, 5, 8) are smaller than those in SetWeaponToDefaultValues (12,
        // 8, 10).
        playerWeaponsClipSize[0] = 9;
        playerWeaponsClipSize[1] = 6;
        playerWeaponsClipSize[2] = -100;
        playerWeaponsClipSize[3] = 5;
        playerWeaponsClipSize[4] = 30;
        playerWeaponsClipSize[5] = 150;
        playerWeaponsClipSize[6] = 8;
        playerWeaponsClipSize[7] = 50;
        playerWeaponsClipSize[8] = -100;
    }

    public virtual void AddAmmoToMountedWeapon()
    {
        // Only the reserve grows, and the clip waits for a reload. Amounts differ from
        // AddAmmoToThisWeapon for weapons 1, 2, 5 and 8; weapon 1, for example, gets 300 here and
        // 120 there.
        if ((playerMWeapon == 1))
        {
            playerWeaponsAmmoCount[0] = (playerWeaponsAmmoCount[0] + 300);
        }
        else if ((playerMWeapon == 2))
        {
            playerWeaponsAmmoCount[1] = (playerWeaponsAmmoCount[1] + 300);
        }
        else if ((playerMWeapon == 3))
        {
            playerWeaponsAmmoCount[2] = (playerWeaponsAmmoCount[2] + 480);
        }
        else if ((playerMWeapon == 4))
        {
            playerWeaponsAmmoCount[3] = (playerWeaponsAmmoCount[3] + 24);
        }
        else if ((playerMWeapon == 5))
        {
            playerWeaponsAmmoCount[4] = (playerWeaponsAmmoCount[4] + 120);
        }
        else if ((playerMWeapon == 6))
        {
            playerWeaponsAmmoCount[5] = (playerWeaponsAmmoCount[5] + 400);
        }
        else if ((playerMWeapon == 7))
        {
            playerWeaponsAmmoCount[6] = (playerWeaponsAmmoCount[6] + 24);
        }
        else if ((playerMWeapon == 8))
        {
            playerWeaponsAmmoCount[7] = (playerWeaponsAmmoCount[7] + 120);
        }
        else if ((playerMWeapon == 9))
        {
            playerWeaponsAmmoCount[8] = (playerWeaponsAmmoCount[8] + 480);
        }
        // The text is always rewritten here, so playerMWeapon must be 1 to 9; any other value adds
        // nothing and then throws on this lookup.
        if (((playerMWeapon != 3) && (playerMWeapon != 9)))
        {
            myAmmoText.text = playerWeaponsClipIndex[(playerMWeapon - 1)] + "/" + playerWeaponsAmmoCount[(playerMWeapon - 1)] + GetWeaponName(playerMWeapon);
        }
        else
        {
            myAmmoText.text = playerWeaponsAmmoCount[(playerMWeapon - 1)] + GetWeaponName(playerMWeapon);
        }
    }

    public virtual void AddAmmoToThisWeapon(int mWeapon)
    {
        if ((mWeapon == 1))
        {
            playerWeaponsAmmoCount[0] = (playerWeaponsAmmoCount[0] + 120);
        }
        else if ((mWeapon == 2))
        {
            playerWeaponsAmmoCount[1] = (playerWeaponsAmmoCount[1] + 160);
        }
        else if ((mWeapon == 3))
        {
            playerWeaponsAmmoCount[2] = (playerWeaponsAmmoCount[2] + 480);
        }
        else if ((mWeapon == 4))
        {
            playerWeaponsAmmoCount[3] = (playerWeaponsAmmoCount[3] + 24);
        }
        else if ((mWeapon == 5))
        {
            playerWeaponsAmmoCount[4] = (playerWeaponsAmmoCount[4] + 360);
        }
        else if ((mWeapon == 6))
        {
            playerWeaponsAmmoCount[5] = (playerWeaponsAmmoCount[5] + 400);
        }
        else if ((mWeapon == 7))
        {
            playerWeaponsAmmoCount[6] = (playerWeaponsAmmoCount[6] + 24);
        }
        else if ((mWeapon == 8))
        {
            playerWeaponsAmmoCount[7] = (playerWeaponsAmmoCount[7] + 600);
        }
        else if ((mWeapon == 9))
        {
            playerWeaponsAmmoCount[8] = (playerWeaponsAmmoCount[8] + 480);
        }
        // The text is refreshed only when the weapon that got ammo is the mounted one; another
        // weapon shows its new count when ChangeWeapon next selects it.
        if ((mWeapon == playerMWeapon))
        {
            switch (mWeapon)
            {
                case 3:
                case 9:
                    myAmmoText.text = playerWeaponsAmmoCount[(mWeapon - 1)] + GetWeaponName(mWeapon);
                    return;
                default:
                    myAmmoText.text = playerWeaponsClipIndex[(mWeapon - 1)] + "/" + playerWeaponsAmmoCount[(mWeapon - 1)] + GetWeaponName(mWeapon);
                    return;
            }
        }
    }

    public virtual void LoadWeaponStates()
    {
        // Key suffixes 0 to 8 are array slots (weapon number minus one) and match
        // SaveWeaponStates. A missing key reads as 0, and a mountedWeapon of 0 makes Start's
        // lookup of slot -1 throw.
        playerMWeapon = PlayerPrefs.GetInt("mountedWeapon");
        playerWeaponsClipSize[0] = PlayerPrefs.GetInt("playerWeaponsClipSize0");
        playerWeaponsClipIndex[0] = PlayerPrefs.GetInt("playerWeaponsClipIndex0");
        playerWeaponsAmmoCount[0] = PlayerPrefs.GetInt("playerWeaponsAmmoCount0");
        playerWeaponsClipSize[1] = PlayerPrefs.GetInt("playerWeaponsClipSize1");
        playerWeaponsClipIndex[1] = PlayerPrefs.GetInt("playerWeaponsClipIndex1");
        playerWeaponsAmmoCount[1] = PlayerPrefs.GetInt("playerWeaponsAmmoCount1");
        playerWeaponsClipSize[2] = PlayerPrefs.GetInt("playerWeaponsClipSize2");
        playerWeaponsClipIndex[2] = PlayerPrefs.GetInt("playerWeaponsClipIndex2");
        playerWeaponsAmmoCount[2] = PlayerPrefs.GetInt("playerWeaponsAmmoCount2");
        playerWeaponsClipSize[3] = PlayerPrefs.GetInt("playerWeaponsClipSize3");
        playerWeaponsClipIndex[3] = PlayerPrefs.GetInt("playerWeaponsClipIndex3");
        playerWeaponsAmmoCount[3] = PlayerPrefs.GetInt("playerWeaponsAmmoCount3");
        playerWeaponsClipSize[4] = PlayerPrefs.GetInt("playerWeaponsClipSize4");
        playerWeaponsClipIndex[4] = PlayerPrefs.GetInt("playerWeaponsClipIndex4");
        playerWeaponsAmmoCount[4] = PlayerPrefs.GetInt("playerWeaponsAmmoCount4");
        playerWeaponsClipSize[5] = PlayerPrefs.GetInt("playerWeaponsClipSize5");
        playerWeaponsClipIndex[5] = PlayerPrefs.GetInt("playerWeaponsClipIndex5");
        playerWeaponsAmmoCount[5] = PlayerPrefs.GetInt("playerWeaponsAmmoCount5");
        playerWeaponsClipSize[6] = PlayerPrefs.GetInt("playerWeaponsClipSize6");
        playerWeaponsClipIndex[6] = PlayerPrefs.GetInt("playerWeaponsClipIndex6");
        playerWeaponsAmmoCount[6] = PlayerPrefs.GetInt("playerWeaponsAmmoCount6");
        playerWeaponsClipSize[7] = PlayerPrefs.GetInt("playerWeaponsClipSize7");
        playerWeaponsClipIndex[7] = PlayerPrefs.GetInt("playerWeaponsClipIndex7");
        playerWeaponsAmmoCount[7] = PlayerPrefs.GetInt("playerWeaponsAmmoCount7");
        playerWeaponsClipSize[8] = PlayerPrefs.GetInt("playerWeaponsClipSize8");
        playerWeaponsClipIndex[8] = PlayerPrefs.GetInt("playerWeaponsClipIndex8");
        playerWeaponsAmmoCount[8] = PlayerPrefs.GetInt("playerWeaponsAmmoCount8");
    }

    /// <summary>
    /// Does nothing on quit, so the counts reach PlayerPrefs only when SaveWeaponStates is called.
    /// </summary>
    public virtual void OnApplicationQuit()
    {
    }

    public virtual void SaveWeaponStates()
    {
        // Every key here must match the one LoadWeaponStates reads for the same slot, or that slot
        // loads as 0.
        PlayerPrefs.SetInt("mountedWeapon", playerMWeapon);
        PlayerPrefs.SetInt("playerWeaponsClipSize0", playerWeaponsClipSize[0]);
        PlayerPrefs.SetInt("playerWeaponsClipIndex0", playerWeaponsClipIndex[0]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount0", playerWeaponsAmmoCount[0]);
        PlayerPrefs.SetInt("playerWeaponsClipSize1", playerWeaponsClipSize[1]);
        PlayerPrefs.SetInt("playerWeaponsClipIndex1", playerWeaponsClipIndex[1]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount1", playerWeaponsAmmoCount[1]);
        PlayerPrefs.SetInt("playerWeaponsClipSize2", playerWeaponsClipSize[2]);
        PlayerPrefs.SetInt("playerWeaponsClipIndex2", playerWeaponsClipIndex[2]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount2", playerWeaponsAmmoCount[2]);
        PlayerPrefs.SetInt("playerWeaponsClipSize3", playerWeaponsClipSize[3]);
        PlayerPrefs.SetInt("playerWeaponsClipIndex3", playerWeaponsClipIndex[3]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount3", playerWeaponsAmmoCount[3]);
        PlayerPrefs.SetInt("playerWeaponsClipSize4", playerWeaponsClipSize[4]);
        PlayerPrefs.SetInt("playerWeaponsClipIndex4", playerWeaponsClipIndex[4]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount4", playerWeaponsAmmoCount[4]);
        PlayerPrefs.SetInt("playerWeaponsClipSize5", playerWeaponsClipSize[5]);
        PlayerPrefs.SetInt("playerWeaponsClipIndex5", playerWeaponsClipIndex[5]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount5", playerWeaponsAmmoCount[5]);
        PlayerPrefs.SetInt("playerWeaponsClipSize6", playerWeaponsClipSize[6]);
        PlayerPrefs.SetInt("playerWeaponsClipIndex6", playerWeaponsClipIndex[6]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount6", playerWeaponsAmmoCount[6]);
        PlayerPrefs.SetInt("playerWeaponsClipSize7", playerWeaponsClipSize[7]);
        PlayerPrefs.SetInt("playerWeaponsClipIndex7", playerWeaponsClipIndex[7]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount7", playerWeaponsAmmoCount[7]);
        PlayerPrefs.SetInt("playerWeaponsClipSize8", playerWeaponsClipSize[8]);
        PlayerPrefs.SetInt("playerWeaponsClipIndex8", playerWeaponsClipIndex[8]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount8", playerWeaponsAmmoCount[8]);
    }

    public virtual void CheckForCheats()
    {
        // Only the value 1 turns infinite ammo on, and no value turns it back off while this
        // component exists.
        if ((PlayerPrefs.GetInt("idontreload") == 1))
        {
            infiniteAmmo = true;
        }
    }

    public virtual void Main()
    {
    }
}
