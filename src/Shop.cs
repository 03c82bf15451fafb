/*
 * Runs an in-world shop. Hovering the shop object shows a prompt, and pressing E opens or closes
 * the shop panel, pausing the GameController and disabling MouseLook and Walk while it is open.
 * ConstructShop fills the fixed set of buttons with items whose ComponentPC category matches a
 * filter and records which item index each button shows. shopButtonPressed uses that record to
 * charge playerMoney and raise the matching quantity in the controller's inventory, while Update
 * rewrites both money labels every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Start with the GameController on the main camera.
    /// </summary>
    public GameController ctrl;

    public bool shopIsShowing = false;

    public int[] itemQuantities;

    /// <summary>
    /// Parallel to itemsInShop: itemPrices[k] is the price of itemsInShop[k].
    /// </summary>
    public float[] itemPrices;

    /// <summary>
    /// First itemsInShop index ConstructShop scans; items before it are never offered.
    /// </summary>
    public int start = 0;

    public float playerMoney;
    public GameObject shop;
    public GameObject shopPrompt;
    public GameObject[] shopButtons;
    public GameObject[] itemsInShop;
    public GameObject[] categoryButtons;
    public Text moneyDisplay;
    public Text inShopMoneyDisplay;
    /// <summary>
    /// Maps a button position to the itemsInShop index it shows; it needs at least as many entries
    /// as shopButtons, and only entries for visible buttons are current after ConstructShop.
    /// </summary>
    public int[] itemsDisplayedInShop = new int[9];

    // Use this for initialization
    void Start () 
    {
        ctrl = Camera.main.GetComponent<GameController>();
        // Nine buttons, one per visible slot; the id is the button's position, and the purchase
        // resolves the item that button shows.
        shopButtons[0].GetComponent<Button>().onClick.AddListener(() => {shopButtonPressed(0);});
        shopButtons[1].GetComponent<Button>().onClick.AddListener(() => {shopButtonPressed(1);});
        shopButtons[2].GetComponent<Button>().onClick.AddListener(() => {shopButtonPressed(2);});
        shopButtons[3].GetComponent<Button>().onClick.AddListener(() => {shopButtonPressed(3);});
        shopButtons[4].GetComponent<Button>().onClick.AddListener(() => {shopButtonPressed(4);});
        shopButtons[5].GetComponent<Button>().onClick.AddListener(() => {shopButtonPressed(5);});
        shopButtons[6].GetComponent<Button>().onClick.AddListener(() => {shopButtonPressed(6);});
        shopButtons[7].GetComponent<Button>().onClick.AddListener(() => {shopButtonPressed(7);});
        shopButtons[8].GetComponent<Button>().onClick.AddListener(() => {shopButtonPressed(8);});

        // An empty category means no filter, so this button lists every item.
        categoryButtons[0].GetComponent<Button>().onClick.AddListener(() => {ConstructShop("");});
        categoryButtons[1].GetComponent<Button>().onClick.AddListener(() => {ConstructShop("GPU");});
        categoryButtons[2].GetComponent<Button>().onClick.AddListener(() => {ConstructShop("CPU");});
        categoryButtons[3].GetComponent<Button>().onClick.AddListener(() => {ConstructShop("Motherboard");});
        categoryButtons[4].GetComponent<Button>().onClick.AddListener(() => {ConstructShop("Memory");});
        categoryButtons[5].GetComponent<Button>().onClick.AddListener(() => {ConstructShop("Storage");});
        categoryButtons[6].GetComponent<Button>().onClick.AddListener(() => {ConstructShop("PSU");});
        categoryButtons[7].GetComponent<Button>().onClick.AddListener(() => {ConstructShop("Case");});
        categoryButtons[8].GetComponent<Button>().onClick.AddListener(() => {ConstructShop("Cooling");});
        categoryButtons[9].GetComponent<Button>().onClick.AddListener(() => {ConstructShop("Misc");});
    }
	
    // Update is called once per frame
    void Update()
    {
        // The "0.##" format drops zero decimals, so 0 shows as "0" and 5 shows as "5".
        moneyDisplay.text = playerMoney.ToString("0.##") + " $";
        inShopMoneyDisplay.text = playerMoney.ToString("0.##") + " $";
    }

    /// <summary>
    /// Each call flips the state, so opening and closing alternate; the prompt is hidden either way
    /// and OnMouseOver shows it again only while the shop is closed.
    /// </summary>
    public void ToggleShop()
    {
        shopIsShowing = !shopIsShowing;
        ctrl.paused = shopIsShowing;
        shop.SetActive(shopIsShowing);
        shopPrompt.SetActive(false);
        Camera.main.GetComponent<MouseLook>().enabled = !shopIsShowing;
        // Needs a scene object named "Player" carrying Walk.
        GameObject.Find("Player").GetComponent<Walk>().enabled = !shopIsShowing;
    }

    public void ConstructShop(string type)
    {
        // Every button is reset first so labels from an earlier filter do not linger.
        foreach (GameObject button in shopButtons)
        {
            button.SetActive(true);
            button.GetComponentInChildren<Text>().text = "Empty";
        }
        int i = 0;
        // Filtering packs matches into the first buttons, and the loop stops once every button
        // shows an item.
        for(int itemIndex = start; itemIndex < itemsInShop.Length && i < shopButtons.Length; itemIndex++)
        {
            if(type == "" || itemsInShop[itemIndex].GetComponent<ComponentPC>().category == type)
            {
                itemsDisplayedInShop[i] = itemIndex;
                // i advances only on a match, so matches pack into buttons 0, 1, 2… in item order;
                // the label is the name, a blank line, then the price.
                shopButtons[i++].GetComponentInChildren<Text>().text = itemsInShop[itemIndex].GetComponent<ComponentPC>().Name + "\n \n" + itemPrices[itemIndex] + " $";
            }
        }
        // Buttons still labelled "Empty" got no item and are hidden; a filled label always carries
        // a price, so it never equals "Empty". Example: a filter with two matches fills buttons
        // 0–1 and hides the rest.
        foreach (GameObject button in shopButtons)
        {
            if (button.GetComponentInChildren<Text>().text == "Empty")
                button.SetActive(false);
        }
    }


    /// <summary>
    /// Unity calls this every frame while the pointer is over this object's collider, so the E
    /// check only works while hovering.
    /// </summary>
    void OnMouseOver()
    {
        if (!shopIsShowing)
            shopPrompt.SetActive(true);
        if (Input.GetKeyDown(KeyCode.E))
        {
            // Opening always rebuilds the unfiltered list.
            if(!shopIsShowing)
            {
                ToggleShop();
                ConstructShop("");
            }   
            else
                ToggleShop();
        }
    }

    void OnMouseExit()
    {
        shopPrompt.SetActive(false);
    }

    public void shopButtonPressed(int id)
    {
        // The comparison is strict: with 100 money an item priced 100 is not bought.
        if(playerMoney > itemPrices[itemsDisplayedInShop[id]])
        {
            // The shop item is located in the controller's itemsInInventory list and its count
            // raised there, so Tutorial step 5 sees the purchase through ctrl.itemQuantities.
            ctrl.itemQuantities[ctrl.itemsInInventory.IndexOf(itemsInShop[itemsDisplayedInShop[id]])]++;
            playerMoney -= itemPrices[itemsDisplayedInShop[id]];
        }
    }
}
