/*
 * Runs a shop screen that shows one of thirteen item or weapon objects at a time, lets the player
 * page through them in a fixed cycle, buy them and then leave. Awake gathers the Inspector
 * references into parallel arrays indexed by slot, loads saved quantities, unlock flags, money and
 * ammo from PlayerPrefs, and then applies a money flag. Each frame, Update redraws the text labels
 * and polls four buttons, clearing each pressed flag so that one press acts once. Purchases change
 * only in-memory state. SaveItemAndExit writes all of it back to PlayerPrefs after a delay and
 * then loads another scene.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Slot layout used throughout: 0–2 hold item1–item3, 3–11 hold gun1–gun9 in order, and 12 holds
/// item4. The fourth item therefore sits after the guns in the arrays, even though it is declared
/// with the other items.
/// </summary>
[Serializable]
public class PlayerInventoryItemsShop : MonoBehaviour
{
	/// <summary>
	/// Display objects for each shop slot. The shown slot is placed at local y -70 and the rest are
	/// parked at y 1001. Every one of these must be assigned, or the loops that move them all
	/// throw.
	/// </summary>
	public GameObject item1;
	public GameObject item2;
	public GameObject item3;
	public GameObject item4;

	public GameObject gun1;
	public GameObject gun2;
	public GameObject gun3;
	public GameObject gun4;
	public GameObject gun5;
	public GameObject gun6;
	public GameObject gun7;
	public GameObject gun8;
	public GameObject gun9;

	/// <summary>
	/// Data for each slot. The script reads category, price, name and description from it, and
	/// quantity is the only field it writes.
	/// </summary>
	public Item item1Item;
	public Item item2Item;
	public Item item3Item;
	public Item item4Item;

	public Item gun1Item;
	public Item gun2Item;
	public Item gun3Item;
	public Item gun4Item;
	public Item gun5Item;
	public Item gun6Item;
	public Item gun7Item;
	public Item gun8Item;
	public Item gun9Item;

	/// <summary>
	/// Buttons are polled rather than subscribed: Update reads GetIsPressed and then resets the
	/// flag itself. bExit has the buy-button type but triggers the save-and-exit path.
	/// </summary>
	public ButtonShopBack bBack;
	public ButtonShopNext bNext;
	public ButtonShopBuy bBuy;
	public ButtonShopBuy bExit;

	/// <summary>
	/// inventoryEquipUseErrorText carries both purchase confirmations and not-enough-money
	/// messages, and paging through the slots clears it.
	/// </summary>
	public GUIText playerMoneyText;
	public GUIText itemDescription;
	public GUIText itemPrice;
	public GUIText inventoryEquipUseErrorText;

	private Vector3 visibleItemLeftPos;
	private Vector3 visibleItemCenterPos;
	private Vector3 visibleItemRightPos;
	private Vector3 visibleItemLeftArrayIndex;
	private Vector3 visibleItemCenterArrayIndex;
	private Vector3 visibleItemRightArrayIndex;
	/// <summary>
	/// Parallel arrays of 13 entries that share the slot index. itemsArray and itemsItemArray must
	/// line up slot for slot, or a purchase acts on different data than the object shown.
	/// </summary>
	private GameObject[] itemsArray;
	private Item[] itemsItemArray;
	/// <summary>
	/// 1 marks an owned slot and 0 a locked one. For weapons, this flag decides whether a buy press
	/// unlocks the weapon or buys ammo.
	/// </summary>
	private int[] itemsUnlocked;
	/// <summary>
	/// Nine ammo counters, one per gun. AddAmmoToWeapons maps shop slots to these positions, and
	/// the mapping does not follow slot order: slot 4 fills position 8, for example.
	/// </summary>
	private int[] playerWeaponsAmmoCount;
	private int itemsArrayLength = 1;
	/// <summary>
	/// Slot currently shown. The initial value of 1 is replaced by 0 in LoadItemSettings during
	/// Awake.
	/// </summary>
	private int itemsArrayIndex = 1;
	/// <summary>
	/// While set, SaveItemAndExit skips writing the balance, so the 30000000 value set by
	/// CheckForCheats is never stored under playerMoney.
	/// </summary>
	private bool acheatIsFound = false;
	private int playerMoney;
	private AudioSource audioSource;
	public AudioClip menuHover;
	public AudioClip menuAccept;
	public AudioClip menuBack;

    /// <summary>
    /// Order matters. The arrays must be filled before LoadItemSettings writes quantities into
    /// their Item entries, and CheckForCheats runs last so that its balance replaces the one just
    /// loaded.
    /// </summary>
    public virtual void Awake()
    {
        // Legacy Component.audio shortcut to the AudioSource on this GameObject; the button sounds
        // need one to be present there.
        this.audioSource = this.audio;
        // 12 + 1 gives 13 slots, indexed 0 to 12; the ammo array below has one entry per gun
        // instead.
        this.itemsArray = new GameObject[12 + 1];
        this.itemsItemArray = new Item[12 + 1];
        this.itemsUnlocked = new int[12 + 1];
        this.playerWeaponsAmmoCount = new int[9];
        this.itemsArray[0] = this.item1;
        this.itemsArray[1] = this.item2;
        this.itemsArray[2] = this.item3;
        this.itemsArray[12] = this.item4;
        this.itemsArray[3] = this.gun1;
        this.itemsArray[4] = this.gun2;
        this.itemsArray[5] = this.gun3;
        this.itemsArray[6] = this.gun4;
        this.itemsArray[7] = this.gun5;
        this.itemsArray[8] = this.gun6;
        this.itemsArray[9] = this.gun7;
        this.itemsArray[10] = this.gun8;
        this.itemsArray[11] = this.gun9;
        this.itemsItemArray[0] = this.item1Item;
        this.itemsItemArray[1] = this.item2Item;
        this.itemsItemArray[2] = this.item3Item;
        this.itemsItemArray[12] = this.item4Item;
        this.itemsItemArray[3] = this.gun1Item;
        this.itemsItemArray[4] = this.gun2Item;
        this.itemsItemArray[5] = this.gun3Item;
        this.itemsItemArray[6] = this.gun4Item;
        this.itemsItemArray[7] = this.gun5Item;
        this.itemsItemArray[8] = this.gun6Item;
        this.itemsItemArray[9] = this.gun7Item;
        this.itemsItemArray[10] = this.gun8Item;
        this.itemsItemArray[11] = this.gun9Item;
        this.LoadItemSettings();
        this.DisplayIventoryInfo();
        this.CheckForCheats();
    }

    /// <summary>
    /// Labels are redrawn at the start of the frame, so a page turn or purchase handled further
    /// down appears on the next frame.
    /// </summary>
    public virtual void Update()
    {
        this.DisplayIventoryInfo();
        // Back and next share an else. If both flags are set in one frame, only back acts, and
        // next stays pending until the following frame because its flag is not cleared.
        if (this.bBack.GetIsPressed())
        {
            this.audioSource.clip = this.menuHover;
            this.audioSource.Play();
            // Clearing the flag before acting makes one press move exactly one slot instead of one
            // slot per frame.
            this.bBack.SetIsPressed(false);
            this.BackItem();
        }
        else
        {
            if (this.bNext.GetIsPressed())
            {
                this.audioSource.clip = this.menuHover;
                this.audioSource.Play();
                this.bNext.SetIsPressed(false);
                this.NextItem();
            }
        }

        // Buy and exit are checked independently of each other and of paging, so several of them
        // can act in the same frame.
        if (this.bBuy.GetIsPressed())
        {
            this.audioSource.clip = this.menuAccept;
            this.audioSource.Play();
            this.bBuy.SetIsPressed(false);
            this.BuyItem();
        }

        if (this.bExit.GetIsPressed())
        {
            this.audioSource.clip = this.menuBack;
            this.audioSource.Play();
            this.bExit.SetIsPressed(false);
            // Saving and the scene change happen 2 seconds later. Update keeps polling in the
            // meantime, and purchases made during the wait are still saved because the state is
            // read after the delay.
            this.StartCoroutine(this.SaveItemAndExit(2));
        }

    }

    /// <summary>
    /// Parks every slot at y 1001, steps the index one place backwards in the browsing cycle, then
    /// brings the new slot to y -70. The message line is cleared so an old purchase message does
    /// not stay under a different item.
    /// </summary>
    public virtual void BackItem()
    {
        for (int i = 0; i < this.itemsArray.Length; i++)
        {
            Vector3 hiddenPos = this.itemsArray[i].transform.localPosition;

            // Only y changes; x and z keep whatever the object already had.
            hiddenPos.y = 1001;
            this.itemsArray[i].transform.localPosition = hiddenPos;
        }

        this.BackInArrayOrdering();

        Vector3 shownPos = this.itemsArray[this.itemsArrayIndex].transform.localPosition;

        shownPos.y = -70;
        this.itemsArray[this.itemsArrayIndex].transform.localPosition = shownPos;
        this.inventoryEquipUseErrorText.text = string.Empty;
    }

    /// <summary>
    /// Mirror of BackItem that steps forwards through the cycle instead.
    /// </summary>
    public virtual void NextItem()
    {
        for (int i = 0; i < this.itemsArray.Length; i++)
        {
            Vector3 hiddenPos = this.itemsArray[i].transform.localPosition;

            hiddenPos.y = 1001;
            this.itemsArray[i].transform.localPosition = hiddenPos;
        }

        this.NextInArrayOrdering();

        Vector3 shownPos = this.itemsArray[this.itemsArrayIndex].transform.localPosition;

        shownPos.y = -70;
        this.itemsArray[this.itemsArrayIndex].transform.localPosition = shownPos;
        this.inventoryEquipUseErrorText.text = string.Empty;
    }

    public virtual void BuyItem()
    {
        this.inventoryEquipUseErrorText.text = string.Empty;
        // Category 1 items are consumables. Each purchase charges the full price and adds one to
        // quantity, with no upper limit on how many can be bought.
        if (this.itemsItemArray[this.itemsArrayIndex].category == 1)
        {
            if (this.itemsItemArray[this.itemsArrayIndex].price <= this.playerMoney)
            {
                // Also marks the slot as owned. UpdateDisplayItem can clear this again once
                // quantity drops below 1.
                this.itemsUnlocked[this.itemsArrayIndex] = 1;
                this.itemsItemArray[this.itemsArrayIndex].quantity += 1;
                // Example: money 300 and price 120 leave 180.
                this.playerMoney = (int) (this.playerMoney - this.itemsItemArray[this.itemsArrayIndex].price);
                this.inventoryEquipUseErrorText.text = (string.Empty + this.itemsItemArray[this.itemsArrayIndex].named) + " bought.";
            }
            else
            {
                this.inventoryEquipUseErrorText.text = "no enough money to buy the " + this.itemsItemArray[this.itemsArrayIndex].named;
            }
        }
        else
        {
            // Weapons that are already owned sell ammo at a tenth of their price. Weapons not yet
            // owned unlock at full price and get no ammo.
            if (this.itemsUnlocked[this.itemsArrayIndex] == 1)
            {
                if (this.itemsItemArray[this.itemsArrayIndex].price * 0.1f <= this.playerMoney)
                {
                    // The cast truncates toward zero. With money 100 and price 25, ammo costs 2.5,
                    // money becomes 97.5 and is stored as 97, so a fractional cost effectively
                    // takes the next whole unit.
                    this.playerMoney = (int) (this.playerMoney - this.itemsItemArray[this.itemsArrayIndex].price * 0.1f);
                    this.AddAmmoToWeapons();
                    this.inventoryEquipUseErrorText.text = ("ammo for " + this.itemsItemArray[this.itemsArrayIndex].named) + " bought.";
                }
                else
                {
                    this.inventoryEquipUseErrorText.text = ("no enough money to buy " + this.itemsItemArray[this.itemsArrayIndex].named) + " ammo.";
                }
            }
            else
            {
                // The first purchase of a weapon only unlocks it; ammo needs another press once
                // the slot is owned.
                if (this.itemsItemArray[this.itemsArrayIndex].price <= this.playerMoney)
                {
                    this.itemsUnlocked[this.itemsArrayIndex] = 1;
                    this.playerMoney = (int) (this.playerMoney - this.itemsItemArray[this.itemsArrayIndex].price);
                    this.inventoryEquipUseErrorText.text = (string.Empty + this.itemsItemArray[this.itemsArrayIndex].named) + " bought.";
                }
                else
                {
                    this.inventoryEquipUseErrorText.text = "no enough money to buy the " + this.itemsItemArray[this.itemsArrayIndex].named;
                }
            }
        }
    }

    /// <summary>
    /// Moves one step back through the browsing cycle, the exact reverse of NextInArrayOrdering: 0,
    /// 12, 6, 4, 9, 8, 10, 7, 11, 5, 3, 2, 1 and round to 0 again.
    /// </summary>
    public virtual void BackInArrayOrdering()
    {
        if (this.itemsArrayIndex == 0)
        {
            this.itemsArrayIndex = 12;
        }
        else
        {
            if (this.itemsArrayIndex == 1)
            {
                this.itemsArrayIndex = 0;
            }
            else
            {
                if (this.itemsArrayIndex == 2)
                {
                    this.itemsArrayIndex = 1;
                }
                else
                {
                    if (this.itemsArrayIndex == 3)
                    {
                        this.itemsArrayIndex = 2;
                    }
                    else
                    {
                        if (this.itemsArrayIndex == 4)
                        {
                            this.itemsArrayIndex = 9;
                        }
                        else
                        {
                            if (this.itemsArrayIndex == 5)
                            {
                                this.itemsArrayIndex = 3;
                            }
                            else
                            {
                                if (this.itemsArrayIndex == 6)
                                {
                                    this.itemsArrayIndex = 4;
                                }
                                else
                                {
                                    if (this.itemsArrayIndex == 7)
                                    {
                                        this.itemsArrayIndex = 11;
                                    }
                                    else
                                    {
                                        if (this.itemsArrayIndex == 8)
                                        {
                                            this.itemsArrayIndex = 10;
                                        }
                                        else
                                        {
                                            if (this.itemsArrayIndex == 9)
                                            {
                                                this.itemsArrayIndex = 8;
                                            }
                                            else
                                            {
                                                if (this.itemsArrayIndex == 10)
                                                {
                                                    this.itemsArrayIndex = 7;
                                                }
                                                else
                                                {
                                                    if (this.itemsArrayIndex == 11)
                                                    {
                                                        this.itemsArrayIndex = 5;
                                                    }
                                                    else
                                                    {
                                                        // Reached for slot 12 and for any index not listed
                                                        // above; all of them lead to 6.
                                                        this.itemsArrayIndex = 6;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Forward cycle: 0, 1, 2, 3, 5, 11, 7, 10, 8, 9, 4, 6, 12 and back to 0, visiting each of the
    /// 13 slots once. The two ordering methods must stay exact inverses, or pressing back then next
    /// would land on a different slot.
    /// </summary>
    public virtual void NextInArrayOrdering()
    {
        if (this.itemsArrayIndex == 0)
        {
            this.itemsArrayIndex = 1;
        }
        else
        {
            if (this.itemsArrayIndex == 1)
            {
                this.itemsArrayIndex = 2;
            }
            else
            {
                if (this.itemsArrayIndex == 2)
                {
                    this.itemsArrayIndex = 3;
                }
                else
                {
                    if (this.itemsArrayIndex == 3)
                    {
                        this.itemsArrayIndex = 5;
                    }
                    else
                    {
                        if (this.itemsArrayIndex == 4)
                        {
                            this.itemsArrayIndex = 6;
                        }
                        else
                        {
                            if (this.itemsArrayIndex == 5)
                            {
                                this.itemsArrayIndex = 11;
                            }
                            else
                            {
                                if (this.itemsArrayIndex == 6)
                                {
                                    this.itemsArrayIndex = 12;
                                }
                                else
                                {
                                    if (this.itemsArrayIndex == 7)
                                    {
                                        this.itemsArrayIndex = 10;
                                    }
                                    else
                                    {
                                        if (this.itemsArrayIndex == 8)
                                        {
                                            this.itemsArrayIndex = 9;
                                        }
                                        else
                                        {
                                            if (this.itemsArrayIndex == 9)
                                            {
                                                this.itemsArrayIndex = 4;
                                            }
                                            else
                                            {
                                                if (this.itemsArrayIndex == 10)
                                                {
                                                    this.itemsArrayIndex = 8;
                                                }
                                                else
                                                {
                                                    if (this.itemsArrayIndex == 11)
                                                    {
                                                        this.itemsArrayIndex = 7;
                                                    }
                                                    else
                                                    {
                                                        // Slot 12 and any unlisted index wrap round to 0.
                                                        this.itemsArrayIndex = 0;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears ownership of a consumable whose quantity has fallen below 1, so its slot counts as
    /// locked again; weapons are left alone.
    /// </summary>
    public virtual void UpdateDisplayItem()
    {
        if (this.itemsItemArray[this.itemsArrayIndex].category == 1 && this.itemsItemArray[this.itemsArrayIndex].quantity < 1)
        {
            this.itemsUnlocked[this.itemsArrayIndex] = 0;
        }
    }

    /// <summary>
    /// Fills the description, price and money labels from the current slot and the in-memory
    /// balance.
    /// </summary>
    public virtual void DisplayIventoryInfo()
    {
        this.itemDescription.text = this.itemsItemArray[this.itemsArrayIndex].description;
        // Slots 3–11 are the guns and show both the ammo price and the full price; slots 0–2 and
        // 12 show one price. Example: a price of 500 shows "Ammo $50 / $500".
        if (this.itemsArrayIndex > 2 && this.itemsArrayIndex != 12)
        {
            this.itemPrice.text = ("Ammo $" + (this.itemsItemArray[this.itemsArrayIndex].price * 0.1f)) + " / $" + this.itemsItemArray[this.itemsArrayIndex].price;
        }
        else
        {
            this.itemPrice.text = ("$" + this.itemsItemArray[this.itemsArrayIndex].price) + string.Empty;
        }

        this.playerMoneyText.text = "$" + this.playerMoney;
    }

    /// <summary>
    /// Loads item states first, then money and ammo. Only the presence of playerMoney decides
    /// whether the nine ammo keys are read, so a save without it starts with zero money and ammo
    /// even when item keys exist.
    /// </summary>
    public virtual void LoadItemSettings()
    {
        this.LoadPlayerItemStates();
        if (PlayerPrefs.HasKey("playerMoney"))
        {
            if (!this.acheatIsFound)
            {
                this.playerMoney = PlayerPrefs.GetInt("playerMoney");
            }
            else
            {
                this.playerMoney = 30000000;
            }

            // PlayerPrefs.GetInt returns 0 for an absent key, so any single missing ammo key loads
            // as 0.
            this.playerWeaponsAmmoCount[0] = PlayerPrefs.GetInt("playerWeaponsAmmoCount0");
            this.playerWeaponsAmmoCount[1] = PlayerPrefs.GetInt("playerWeaponsAmmoCount1");
            this.playerWeaponsAmmoCount[2] = PlayerPrefs.GetInt("playerWeaponsAmmoCount2");
            this.playerWeaponsAmmoCount[3] = PlayerPrefs.GetInt("playerWeaponsAmmoCount3");
            this.playerWeaponsAmmoCount[4] = PlayerPrefs.GetInt("playerWeaponsAmmoCount4");
            this.playerWeaponsAmmoCount[5] = PlayerPrefs.GetInt("playerWeaponsAmmoCount5");
            this.playerWeaponsAmmoCount[6] = PlayerPrefs.GetInt("playerWeaponsAmmoCount6");
            this.playerWeaponsAmmoCount[7] = PlayerPrefs.GetInt("playerWeaponsAmmoCount7");
            this.playerWeaponsAmmoCount[8] = PlayerPrefs.GetInt("playerWeaponsAmmoCount8");
        }
        else
        {
            this.playerMoney = 0;
            for (int i = 0; i < 9; i++)
            {
                this.playerWeaponsAmmoCount[i] = 0;
            }
        }

        // Starts the browser on slot 0: every slot is parked at y 1001, slot 0 is placed at y -70,
        // and the index is reset to match.
        for (int i = 0; i < this.itemsArray.Length; i++)
        {
            Vector3 hiddenPos = this.itemsArray[i].transform.localPosition;

            hiddenPos.y = 1001;
            this.itemsArray[i].transform.localPosition = hiddenPos;
        }

        Vector3 shownPos = this.itemsArray[0].transform.localPosition;

        shownPos.y = -70;
        this.itemsArray[0].transform.localPosition = shownPos;
        this.itemsArrayIndex = 0;
    }

    /// <summary>
    /// A save is recognised by itemsQt0 and itemsUk0 both being present; otherwise defaults apply.
    /// The other keys up to 11 are read without checks and load as 0 if absent.
    /// </summary>
    public virtual void LoadPlayerItemStates()
    {
        if (PlayerPrefs.HasKey("itemsQt0") && PlayerPrefs.HasKey("itemsUk0"))
        {
            this.itemsItemArray[0].quantity = PlayerPrefs.GetInt("itemsQt0");
            this.itemsItemArray[1].quantity = PlayerPrefs.GetInt("itemsQt1");
            this.itemsItemArray[2].quantity = PlayerPrefs.GetInt("itemsQt2");
            this.itemsItemArray[3].quantity = PlayerPrefs.GetInt("itemsQt3");
            this.itemsItemArray[4].quantity = PlayerPrefs.GetInt("itemsQt4");
            this.itemsItemArray[5].quantity = PlayerPrefs.GetInt("itemsQt5");
            this.itemsItemArray[6].quantity = PlayerPrefs.GetInt("itemsQt6");
            this.itemsItemArray[7].quantity = PlayerPrefs.GetInt("itemsQt7");
            this.itemsItemArray[8].quantity = PlayerPrefs.GetInt("itemsQt8");
            this.itemsItemArray[9].quantity = PlayerPrefs.GetInt("itemsQt9");
            this.itemsItemArray[10].quantity = PlayerPrefs.GetInt("itemsQt10");
            this.itemsItemArray[11].quantity = PlayerPrefs.GetInt("itemsQt11");
            // The slot 12 keys may be missing from a save that has all the others. They are then
            // created at once with a quantity of 2 and an unlocked flag, matching
            // SetItemsToDefaultSettings.
            if (PlayerPrefs.HasKey("itemsQt12"))
            {
                this.itemsItemArray[12].quantity = PlayerPrefs.GetInt("itemsQt12");
            }
            else
            {
                PlayerPrefs.SetInt("itemsQt12", 2);
                this.itemsItemArray[12].quantity = 2;
            }

            this.itemsUnlocked[0] = PlayerPrefs.GetInt("itemsUk0");
            this.itemsUnlocked[1] = PlayerPrefs.GetInt("itemsUk1");
            this.itemsUnlocked[2] = PlayerPrefs.GetInt("itemsUk2");
            this.itemsUnlocked[3] = PlayerPrefs.GetInt("itemsUk3");
            this.itemsUnlocked[4] = PlayerPrefs.GetInt("itemsUk4");
            this.itemsUnlocked[5] = PlayerPrefs.GetInt("itemsUk5");
            this.itemsUnlocked[6] = PlayerPrefs.GetInt("itemsUk6");
            this.itemsUnlocked[7] = PlayerPrefs.GetInt("itemsUk7");
            this.itemsUnlocked[8] = PlayerPrefs.GetInt("itemsUk8");
            this.itemsUnlocked[9] = PlayerPrefs.GetInt("itemsUk9");
            this.itemsUnlocked[10] = PlayerPrefs.GetInt("itemsUk10");
            this.itemsUnlocked[11] = PlayerPrefs.GetInt("itemsUk11");
            if (PlayerPrefs.HasKey("itemsUk12"))
            {
                this.itemsUnlocked[12] = PlayerPrefs.GetInt("itemsUk12");
            }
            else
            {
                PlayerPrefs.SetInt("itemsUk12", 1);
                this.itemsUnlocked[12] = 1;
            }
        }
        else
        {
            this.SetItemsToDefaultSettings();
        }
    }

    /// <summary>
    /// New-game inventory: every slot is locked at quantity zero, then slots 0, 1 and 3 are owned
    /// with one each and slot 12 with two. The loop uses itemsArray's length, which equals the 13
    /// entries of the other two arrays.
    /// </summary>
    public virtual void SetItemsToDefaultSettings()
    {
        for (int i = 0; i < this.itemsArray.Length; i++)
        {
            this.itemsUnlocked[i] = 0;
            this.itemsItemArray[i].quantity = 0;
        }

        this.itemsUnlocked[0] = 1;
        this.itemsItemArray[0].quantity = 1;
        this.itemsUnlocked[1] = 1;
        this.itemsItemArray[1].quantity = 1;
        this.itemsUnlocked[3] = 1;
        this.itemsItemArray[3].quantity = 1;
        this.itemsUnlocked[12] = 1;
        this.itemsItemArray[12].quantity = 2;
    }

    /// <summary>
    /// Runs as a coroutine started from Update. It waits secs, then writes the balance (unless the
    /// flag is set), 13 quantities, 13 unlock flags and 9 ammo counters under the same keys
    /// LoadItemSettings reads, and finally loads scene build index 8.
    /// </summary>
    public virtual IEnumerator SaveItemAndExit(float secs)
    {
        yield return new WaitForSeconds(secs);

        if (!this.acheatIsFound)
        {
            PlayerPrefs.SetInt("playerMoney", this.playerMoney);
        }

        PlayerPrefs.SetInt("itemsQt0", this.itemsItemArray[0].quantity);
        PlayerPrefs.SetInt("itemsQt1", this.itemsItemArray[1].quantity);
        PlayerPrefs.SetInt("itemsQt2", this.itemsItemArray[2].quantity);
        PlayerPrefs.SetInt("itemsQt3", this.itemsItemArray[3].quantity);
        PlayerPrefs.SetInt("itemsQt4", this.itemsItemArray[4].quantity);
        PlayerPrefs.SetInt("itemsQt5", this.itemsItemArray[5].quantity);
        PlayerPrefs.SetInt("itemsQt6", this.itemsItemArray[6].quantity);
        PlayerPrefs.SetInt("itemsQt7", this.itemsItemArray[7].quantity);
        PlayerPrefs.SetInt("itemsQt8", this.itemsItemArray[8].quantity);
        PlayerPrefs.SetInt("itemsQt9", this.itemsItemArray[9].quantity);
        PlayerPrefs.SetInt("itemsQt10", this.itemsItemArray[10].quantity);
        PlayerPrefs.SetInt("itemsQt11", this.itemsItemArray[11].quantity);
        // Since loading always creates these keys when a save exists, the else branch only runs
        // on a new game, whose slot 12 quantity started at the default and may have been bought.
        if (PlayerPrefs.HasKey("itemsQt12"))
        {
            PlayerPrefs.SetInt("itemsQt12", this.itemsItemArray[12].quantity);
        }
        else
        {
            PlayerPrefs.SetInt("itemsQt12", this.itemsItemArray[12].quantity);
        }

        PlayerPrefs.SetInt("itemsUk0", this.itemsUnlocked[0]);
        PlayerPrefs.SetInt("itemsUk1", this.itemsUnlocked[1]);
        PlayerPrefs.SetInt("itemsUk2", this.itemsUnlocked[2]);
        PlayerPrefs.SetInt("itemsUk3", this.itemsUnlocked[3]);
        PlayerPrefs.SetInt("itemsUk4", this.itemsUnlocked[4]);
        PlayerPrefs.SetInt("itemsUk5", this.itemsUnlocked[5]);
        PlayerPrefs.SetInt("itemsUk6", this.itemsUnlocked[6]);
        PlayerPrefs.SetInt("itemsUk7", this.itemsUnlocked[7]);
        PlayerPrefs.SetInt("itemsUk8", this.itemsUnlocked[8]);
        PlayerPrefs.SetInt("itemsUk9", this.itemsUnlocked[9]);
        PlayerPrefs.SetInt("itemsUk10", this.itemsUnlocked[10]);
        PlayerPrefs.SetInt("itemsUk11", this.itemsUnlocked[11]);
        // If itemsUk12 is absent, it is written as 1 rather than from memory, and the field is set
        // to match.
        if (PlayerPrefs.HasKey("itemsUk12"))
        {
            PlayerPrefs.SetInt("itemsUk12", this.itemsUnlocked[12]);
        }
        else
        {
            PlayerPrefs.SetInt("itemsUk12", 1);
            this.itemsUnlocked[12] = 1;
        }

        PlayerPrefs.SetInt("playerWeaponsAmmoCount0", this.playerWeaponsAmmoCount[0]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount1", this.playerWeaponsAmmoCount[1]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount2", this.playerWeaponsAmmoCount[2]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount3", this.playerWeaponsAmmoCount[3]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount4", this.playerWeaponsAmmoCount[4]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount5", this.playerWeaponsAmmoCount[5]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount6", this.playerWeaponsAmmoCount[6]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount7", this.playerWeaponsAmmoCount[7]);
        PlayerPrefs.SetInt("playerWeaponsAmmoCount8", this.playerWeaponsAmmoCount[8]);
        // Yields once more before the scene load.
        yield return new WaitForSeconds(0);
        // LoadLevel takes a build index, so 8 must match the scene's position in the build
        // settings.
        Application.LoadLevel(8);
    }

    /// <summary>
    /// Adds a fixed amount to the ammo counter of the gun in the current slot: slot 3 adds 100 to
    /// position 0, 4 adds 600 to 8, 5 adds 100 to 1, 6 adds 600 to 2, 7 adds 32 to 3, 8 adds 150 to
    /// 4, 9 adds 600 to 5 and 10 adds 64 to 6. BuyItem calls it only for owned non-consumables.
    /// </summary>
    public virtual void AddAmmoToWeapons()
    {
        if (this.itemsArrayIndex == 3)
        {
            this.playerWeaponsAmmoCount[0] = this.playerWeaponsAmmoCount[0] + 100;
        }
        else
        {
            if (this.itemsArrayIndex == 4)
            {
                this.playerWeaponsAmmoCount[8] = this.playerWeaponsAmmoCount[8] + 600;
            }
            else
            {
                if (this.itemsArrayIndex == 5)
                {
                    this.playerWeaponsAmmoCount[1] = this.playerWeaponsAmmoCount[1] + 100;
                }
                else
                {
                    if (this.itemsArrayIndex == 6)
                    {
                        this.playerWeaponsAmmoCount[2] = this.playerWeaponsAmmoCount[2] + 600;
                    }
                    else
                    {
                        if (this.itemsArrayIndex == 7)
                        {
                            this.playerWeaponsAmmoCount[3] = this.playerWeaponsAmmoCount[3] + 32;
                        }
                        else
                        {
                            if (this.itemsArrayIndex == 8)
                            {
                                this.playerWeaponsAmmoCount[4] = this.playerWeaponsAmmoCount[4] + 150;
                            }
                            else
                            {
                                if (this.itemsArrayIndex == 9)
                                {
                                    this.playerWeaponsAmmoCount[5] = this.playerWeaponsAmmoCount[5] + 600;
                                }
                                else
                                {
                                    if (this.itemsArrayIndex == 10)
                                    {
                                        this.playerWeaponsAmmoCount[6] = this.playerWeaponsAmmoCount[6] + 64;
                                    }
                                    else
                                    {
                                        // Slot 11 lands here and adds 300 to position 7, as does
                                        // any index not matched above.
                                        this.playerWeaponsAmmoCount[7] = this.playerWeaponsAmmoCount[7] + 300;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A PlayerPrefs value of 1 under iwhantmoney sets the flag and replaces the balance with
    /// 30000000. An absent key reads as 0 and changes nothing.
    /// </summary>
    public virtual void CheckForCheats()
    {
        if (PlayerPrefs.GetInt("iwhantmoney") == 1)
        {
            this.acheatIsFound = true;
            this.playerMoney = 30000000;
        }
    }
}
