/*
 * Drives the in-game UI. It wires every button in Start, reads hotkeys in Update and keeps the
 * open flags of the inventory, mode select, clipboard, instructions, cabling and in-game menus.
 * Each toggle flips its own flag, copies it into paused, and turns mouse look and walking off
 * while its window is open. The inventory is built in two steps: ConstructInventory packs in-stock
 * items into itemsDisplayedInInventory, then UpdateInventory labels nine slot buttons starting at
 * offset start. OnGUI reads the flags every frame to draw the tooltip and crosshair and to lock or
 * free the cursor and HUD.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public ComponentPC info;
    public Texture2D crosshairTexture;

    public GameObject modeSelectMenu;
    public GameObject clipboard;
    public GameObject inventory;
    public GameObject inGameMenu;
    public GameObject optionsMenu;
    public bool inGameMenuShowing;
    public Button resumeButton;
    public Button orderButton;
    public Button optionsButton;
    public Button mainMenuButton;
    public Button exitGameButton;

    public List<GameObject> itemsInInventory;

    /// <summary>
    /// Stock for each item, matched to itemsInInventory by index. An item is listed only while its
    /// entry is above zero.
    /// </summary>
    public int[] itemQuantities;
    public Button rightArrow;
    public Button leftArrow;
    public Button[] itemSlots;
    /// <summary>
    /// Index in itemsDisplayedInInventory shown by the first of the nine slots. Paging moves it in
    /// steps of three.
    /// </summary>
    public int start;
    public GameObject currentSlot;
    public GameObject selectedItem;
    public Button[] categoryButtons;
    public Text partNameDisplay;
    public Text modeNameDisplay;

    public GameObject HUD;

    public Shop shop;

    public GameObject cablingMenu;
    public bool cablingMenuIsShowing;

    public GameObject instructionsMenu;
    public bool instructionsMenuIsShowing = false;

    public MouseLook mouseLookScript;
    public Walk walkScript;

    /// <summary>
    /// Holds the state written by whichever toggle ran last.
    /// </summary>
    public bool paused = false;
    /// <summary>
    /// OnGUI draws this as a tooltip at the pointer whenever it is not empty.
    /// </summary>
    public string textToShow = "";
    public bool ok = false;
    public bool modeSelectMenuShowing = false;
    public bool clipboardShowing = false;
    public bool inventoryShowing = false;
    /// <summary>
    /// Packed view of itemsInInventory. Entries after the last listed item stay null, and
    /// UpdateInventory shows those as Empty.
    /// </summary>
    public GameObject[] itemsDisplayedInInventory = new GameObject[100];
    /// <summary>
    /// One of mount, unmount or cabling. The mode buttons set it and it is shown with a capital
    /// first letter.
    /// </summary>
    public string mode = "mount";
    public Button[] modeButtons = new Button[3];

    // Start is called before the first frame update
    void Start()
    {
        mouseLookScript = Camera.main.GetComponent<MouseLook>();
        walkScript = GameObject.Find("Player").GetComponent<Walk>();
        
        // Lambdas capture literal indices, so categoryButtons needs ten entries and itemSlots
        // needs nine.
        categoryButtons[0].onClick.AddListener(() => { CategoryButtonClicked(0); } );
        categoryButtons[1].onClick.AddListener(() => { CategoryButtonClicked(1); } );
        categoryButtons[2].onClick.AddListener(() => { CategoryButtonClicked(2); } );
        categoryButtons[3].onClick.AddListener(() => { CategoryButtonClicked(3); } );
        categoryButtons[4].onClick.AddListener(() => { CategoryButtonClicked(4); } );
        categoryButtons[5].onClick.AddListener(() => { CategoryButtonClicked(5); } );
        categoryButtons[6].onClick.AddListener(() => { CategoryButtonClicked(6); } );
        categoryButtons[7].onClick.AddListener(() => { CategoryButtonClicked(7); } );
        categoryButtons[8].onClick.AddListener(() => { CategoryButtonClicked(8); } );
        categoryButtons[9].onClick.AddListener(() => { CategoryButtonClicked(9); } );

        itemSlots[0].onClick.AddListener(() => { InventoryButtonPressed(0); } );
        itemSlots[1].onClick.AddListener(() => { InventoryButtonPressed(1); } );
        itemSlots[2].onClick.AddListener(() => { InventoryButtonPressed(2); } );
        itemSlots[3].onClick.AddListener(() => { InventoryButtonPressed(3); } );
        itemSlots[4].onClick.AddListener(() => { InventoryButtonPressed(4); } );
        itemSlots[5].onClick.AddListener(() => { InventoryButtonPressed(5); } );
        itemSlots[6].onClick.AddListener(() => { InventoryButtonPressed(6); } );
        itemSlots[7].onClick.AddListener(() => { InventoryButtonPressed(7); } );
        itemSlots[8].onClick.AddListener(() => { InventoryButtonPressed(8); } );

        modeButtons[0].onClick.AddListener(MountButtonClicked);
        modeButtons[1].onClick.AddListener(UnmountButtonClicked);
        modeButtons[2].onClick.AddListener(CablingButtonClicked);

        rightArrow.onClick.AddListener(RightArrowClicked);
        leftArrow.onClick.AddListener(LeftArrowClicked);

        resumeButton.onClick.AddListener(ResumeGame);
        orderButton.onClick.AddListener(ToggleClipboard);
        optionsButton.onClick.AddListener(ToggleOptions);
        mainMenuButton.onClick.AddListener(GoToMainMenu);
        exitGameButton.onClick.AddListener(ExitGame);
    }

    // Update is called once per frame
    void Update()
    {
        if (selectedItem != null)
            partNameDisplay.text = selectedItem.GetComponent<ComponentPC>().Name;
        else
            partNameDisplay.text = "None";
        // Capitalizes the first letter, so mount becomes Mount. mode must not be empty.
        modeNameDisplay.text = mode.First().ToString().ToUpper() + mode.Substring(1);

        if (Input.GetKeyDown(KeyCode.I))
        {
            ToggleInventory();
            ConstructInventory("");
        }

        if (Input.GetKeyDown(KeyCode.F1))
        {
            ToggleModeSelectMenu();
        }

        if (Input.GetKeyDown(KeyCode.F2))
        {
            ToggleClipboard();
        }

        if (Input.GetKeyDown(KeyCode.F3))
        {
            ToggleInstructions();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape toggles the in-game menu only when no other window is open. Otherwise it only
            // closes the windows CloseAllWindows handles.
            if (!inventoryShowing && !modeSelectMenuShowing && !clipboardShowing && !shop.shopIsShowing && !cablingMenuIsShowing && !instructionsMenuIsShowing)
                ToggleInGameMenu();

            CloseAllWindows();
        }
    }

    /// <summary>
    /// Opening pauses the game and disables mouse look and walking; closing restores them. The
    /// other toggles below follow the same pattern for their own window.
    /// </summary>
    public void ToggleInventory()
    {
        inventoryShowing = !inventoryShowing;
        paused = inventoryShowing;
        inventory.SetActive(inventoryShowing);
        mouseLookScript.enabled = !inventoryShowing;
        walkScript.enabled = !inventoryShowing;
    }

    /// <summary>
    /// CablesToComponents calls this to close the menu after a correct connector is chosen.
    /// </summary>
    public void ToggleCablingMenu()
    {
        cablingMenuIsShowing = !cablingMenuIsShowing;
        paused = cablingMenuIsShowing;
        cablingMenu.SetActive(cablingMenuIsShowing);
        mouseLookScript.enabled = !cablingMenuIsShowing;
        walkScript.enabled = !cablingMenuIsShowing;
    }

    /// <summary>
    /// An empty type lists every item in stock; otherwise only items whose ComponentPC category
    /// equals type are listed. Items are packed from index 0 with no gaps, so stock {2,0,5} places
    /// items 0 and 2 at indices 0 and 1. start is reset to 0 so the view opens on the first page.
    /// </summary>
    public void ConstructInventory(string type)
    {
        int i = 0;
        // A new array clears entries left over from an earlier, longer listing.
        itemsDisplayedInInventory = new GameObject[100];
        if (type == "")
        {
            foreach (GameObject item in itemsInInventory)
            {
                if (itemQuantities[itemsInInventory.IndexOf(item)] > 0)
                {
                    itemsDisplayedInInventory[i++] = item;
                }

            }
        }
        else
        {
            foreach (GameObject item in itemsInInventory)
            {
                if (itemQuantities[itemsInInventory.IndexOf(item)] > 0 && item.GetComponent<ComponentPC>().category == type)
                {
                    itemsDisplayedInInventory[i++] = item;
                }

            }
        }

        start = 0;
        UpdateInventory();
    }

    public void UpdateInventory()
    {
        // Slots hidden by the previous call are reactivated first. GetComponentInChildren skips
        // inactive objects by default and would not find their labels.
        foreach (var slot in itemSlots)
        {
            slot.gameObject.SetActive(true);
        }

        for (int i = 0; i <= 8; i++)
        {
            // The label is the part name, a newline, then x and the stock, so 3 in stock reads x3
            // under the name.
            if (itemsDisplayedInInventory[start + i] != null)
                itemSlots[i].GetComponentInChildren<Text>().text = itemsDisplayedInInventory[start + i].GetComponent<ComponentPC>().Name + '\n' + 'x' + itemQuantities[itemsInInventory.IndexOf(itemsDisplayedInInventory[start + i])];
            else
                itemSlots[i].GetComponentInChildren<Text>().text = "Empty";
        }

        // Slots still showing Empty are hidden, so only filled slots can be clicked.
        foreach (var slot in itemSlots)
        {
            if (slot.GetComponentInChildren<Text>().text == "Empty")
            {
                slot.gameObject.SetActive(false);
            }
        }
    }

    private void InventoryButtonPressed(int id)
    {
        // Any slot click closes the inventory. The item is selected only if it is still listed and
        // in stock.
        ToggleInventory();
        if (itemsInInventory.Contains(itemsDisplayedInInventory[start + id]) && itemQuantities[itemsInInventory.IndexOf(itemsDisplayedInInventory[start + id])] > 0)
        {
            selectedItem = itemsDisplayedInInventory[start + id];
        }
    }

    private void ToggleModeSelectMenu()
    {
        modeSelectMenuShowing = !modeSelectMenuShowing;
        paused = modeSelectMenuShowing;
        modeSelectMenu.SetActive(modeSelectMenuShowing);
        mouseLookScript.enabled = !modeSelectMenuShowing;
        walkScript.enabled = !modeSelectMenuShowing;
    }

    public void ToggleClipboard()
    {
        clipboardShowing = !clipboardShowing;
        paused = clipboardShowing;
        clipboard.SetActive(clipboardShowing);
        mouseLookScript.enabled = !clipboardShowing;
        walkScript.enabled = !clipboardShowing;
    }

    public void ToggleInstructions()
    {
        instructionsMenuIsShowing = !instructionsMenuIsShowing;
        paused = instructionsMenuIsShowing;
        instructionsMenu.SetActive(instructionsMenuIsShowing);
        mouseLookScript.enabled = !instructionsMenuIsShowing;
        walkScript.enabled = !instructionsMenuIsShowing;
    }

    public void ToggleInGameMenu()
    {
        inGameMenuShowing = !inGameMenuShowing;
        paused = inGameMenuShowing;
        inGameMenu.SetActive(inGameMenuShowing);
        mouseLookScript.enabled = !inGameMenuShowing;
        walkScript.enabled = !inGameMenuShowing;
    }

    private void MountButtonClicked()
    {
        mode = "mount";
        ToggleModeSelectMenu();
    }

    private void UnmountButtonClicked()
    {
        mode = "unmount";
        ToggleModeSelectMenu();
    }

    private void CablingButtonClicked()
    {
        mode = "cabling";
        ToggleModeSelectMenu();
    }

    private void RightArrowClicked()
    {
        // Advances one row of three only when an item exists past the nine shown. With ten items,
        // start moves from 0 to 3, and the slots for indices 10 and 11 are then hidden.
        if (itemsDisplayedInInventory[start + 9] != null) start += 3;
        UpdateInventory();
    }

    private void LeftArrowClicked()
    {
        // start only changes in steps of three from zero, so this check keeps it at or above zero.
        if (start > 0) start -= 3;
        UpdateInventory();
    }

    private void CategoryButtonClicked(int id)
    {
        // Ids 0 to 8 filter by a category string that must match ComponentPC.category exactly. Id
        // 9 lists everything.
        if (id == 0) ConstructInventory("GPU");
        if (id == 1) ConstructInventory("CPU");
        if (id == 2) ConstructInventory("Motherboard");
        if (id == 3) ConstructInventory("Memory");
        if (id == 4) ConstructInventory("Storage");
        if (id == 5) ConstructInventory("PSU");
        if (id == 6) ConstructInventory("Case");
        if (id == 7) ConstructInventory("Cooling");
        if (id == 8) ConstructInventory("Misc");
        if (id == 9) ConstructInventory("");
    }

    private void ResumeGame()
    {
        ToggleInGameMenu();
    }

    private void ToggleOptions()
    {
        // Swaps in the options menu but leaves inGameMenuShowing true, so OnGUI keeps the cursor
        // free.
        inGameMenu.SetActive(false);
        optionsMenu.SetActive(true);
    }
    private void GoToMainMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    private void ExitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Calls the toggle of each listed window that is open, which also restores mouse look and
    /// walking. The shop closes through its own ToggleShop.
    /// </summary>
    public void CloseAllWindows()
    {
        if (inventoryShowing) ToggleInventory();
        if (modeSelectMenuShowing) ToggleModeSelectMenu();
        if (clipboardShowing) ToggleClipboard();
        if (shop.shopIsShowing) shop.ToggleShop();
        if (instructionsMenuIsShowing) ToggleInstructions();
    }

    private void OnGUI()
    {
        if (textToShow != "")
        {
            // GUI space has y growing downward while Input.mousePosition has y growing upward, so
            // y is flipped with Screen.height. The box is 300 by 30 pixels with its corner at the
            // pointer.
            GUI.Box(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 300, 30), textToShow);
        }

        if (!paused)
            GUI.DrawTexture(new Rect((Screen.width - crosshairTexture.width) / 2, (Screen.height - crosshairTexture.height) / 2, crosshairTexture.width, crosshairTexture.height), crosshairTexture);

        // Any open window shows and frees the cursor and hides the HUD. With none open, the cursor
        // is hidden and locked for mouse look.
        if (paused || inventoryShowing || modeSelectMenuShowing || clipboardShowing || inGameMenuShowing || shop.shopIsShowing || cablingMenuIsShowing || instructionsMenuIsShowing)
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            HUD.SetActive(false);
        }
        else
        {
            HUD.SetActive(true);
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
    }
}
