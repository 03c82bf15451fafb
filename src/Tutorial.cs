/*
 * Drives a step-by-step assembly tutorial. Update runs the check for the current step, and once
 * that step's condition holds it hides the step's panel, advances step and opens the next panel
 * from panels. The steps cover opening the inventory, picking and placing standoffs, then fitting
 * PSU, motherboard, CPU, paste, cooler, GPU, RAM, drive and fan, ending with a power-cable step
 * that shows one panel per connected cable type. Slots still waiting are highlighted with
 * highlightedMaterial and hidden once filled, and the GameController's paused flag follows the
 * open panel and is mirrored onto movement every frame.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public GameController ctrl;
    public Shop shop;
    public GameObject[] panels;
    public GameObject[] cablePanels;
    public GameObject[] standoffSlots;

    public Material highlightedMaterial;
    public Material normalMaterial;
    /// <summary>
    /// Holds the CPU shield's own material while steps 8 and 9 swap in the highlight; it is cleared
    /// between steps so it can be captured again.
    /// </summary>
    public Material customDefault;
    /// <summary>
    /// Step number, starting at 1: panels[step - 1] is that step's panel and ok[step - 1] its
    /// completion flag.
    /// </summary>
    public int step = 1;
    public bool[] ok;
    public GameObject currentPanel;
    public GameObject computer;
    public GameObject psuSlot;
    public GameObject MBSlot;
    public GameObject CPUSlot;
    public GameObject CPUCoolerSlot;
    public GameObject GPUSlot1;
    public GameObject GPUSlot2;
    public GameObject[] RAMSlots;
    public GameObject HDDSlot;
    public GameObject FanSlot;
    public bool[] alreadyDisplayed;

    /// <summary>
    /// Filled by FindObjectsOfType on first use in step 13 only when left empty; a non-empty array
    /// set beforehand skips the search.
    /// </summary>
    public Pin[] ramPins;
    /// <summary>
    /// Same pattern as ramPins, searched once in step 17.
    /// </summary>
    public PowerConnector[] cableSlots;
    public LGASlot cpuPlate;
    public CPU cpu;

	// Use this for initialization
	void Start () 
    {
        // Step 1's panel is shown and the game paused as soon as the tutorial starts.
        currentPanel = panels[step - 1];
        currentPanel.SetActive(true);
        ctrl.paused = true;
        // Replaced with four empty entries, so step 14 always looks the slots up by name.
        RAMSlots = new GameObject[4];

        // One completion flag per panel; a new bool array starts with all flags false.
        ok = new bool[panels.Length];
        foreach (bool done in ok)
            ok[System.Array.IndexOf(ok, done)] = false;
        alreadyDisplayed = new bool[cablePanels.Length];
        foreach (bool shown in alreadyDisplayed)
            alreadyDisplayed[System.Array.IndexOf(alreadyDisplayed, shown)] = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Copies paused onto walking and mouse look every frame, so anything that sets
        // ctrl.paused, such as TogglePannel or the shop, freezes movement on the next frame.
        if (ctrl.paused)
        {
            ctrl.walkScript.enabled = false;
            ctrl.mouseLookScript.enabled = false;
        }
        else
        {
            ctrl.walkScript.enabled = true;
            ctrl.mouseLookScript.enabled = true;
        }

        // T shows or hides the current panel at any step.
        if (Input.GetKeyDown(KeyCode.T))
            TogglePannel();
        // Q leaves the tutorial: the panel is hidden, the game unpaused, this component disabled
        // so Update stops running, and the inventory opened with no filter.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            if (currentPanel.activeSelf)
                currentPanel.SetActive(false);
            ctrl.paused = false;
            enabled = false;
            ctrl.ToggleInventory();
            ctrl.ConstructInventory("");
        }

        // Step 1 has two phases: opening the inventory sets the flag, and the step only finishes
        // when the inventory is closed again after that.
        if (step == 1)
        {
            if (ctrl.inventoryShowing && !ok[step - 1])
                ok[step - 1] = true;
            else if (!ctrl.inventoryShowing && ok[step - 1])
            {
                if (panels[0].activeSelf)
                {
                    panels[0].SetActive(false);
                    ctrl.paused = false;
                }
                    // currentPanel is moved to panel 2 before TogglePannel, so the call shows that
                    // panel and pauses.
                    ctrl.CloseAllWindows();
                    step = 2;
                    currentPanel = panels[step - 1];
                    TogglePannel();
            }
        }
        else if (step == 2)
        {
            // Step 2 is done as soon as the selected item's ComponentPC name is "Standoff".
            if (ctrl.selectedItem != null)
            {
                if(ctrl.selectedItem.GetComponent<ComponentPC>().Name == "Standoff")
                {
                    if (panels[1].activeSelf)
                    {
                        panels[1].SetActive(false);
                        ctrl.paused = false;
                        ok[step - 1] = true;
                    }
                    step = 3;
                    currentPanel = panels[step - 1];
                    TogglePannel();
                }
            }
        }
        else if (step == 3)
        {
            // Starts as done and any empty standoff slot clears it; with six slots and five
            // filled, the empty one is highlighted and the step stays open.
            ok[step - 1] = true;
            foreach (GameObject standoffSlot in standoffSlots)
            {
                // A slot counts as filled once it has any child object; the same test is used for
                // each slot in later steps.
                if (standoffSlot.transform.childCount == 0)
                {
                    standoffSlot.GetComponent<Renderer>().enabled = true;
                    standoffSlot.GetComponent<Renderer>().material = highlightedMaterial;
                    ok[step - 1] = false;
                }
                else
                {
                    standoffSlot.GetComponent<Renderer>().enabled = false;
                    standoffSlot.GetComponent<Renderer>().material = normalMaterial;
                }
            }
            // If the player already hid the panel with T, nothing is hidden; otherwise it is
            // hidden and the game unpaused before moving on, and the later steps repeat this
            // pattern.
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 4;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 4)
        {
            // Step 4 waits for the PSU slot to be filled and keeps it highlighted until then.
            if (psuSlot.transform.childCount != 0)
            {
                psuSlot.GetComponent<Renderer>().enabled = false;
                psuSlot.GetComponent<Renderer>().material = normalMaterial;
                ok[step - 1] = true;
            }
            else
            {
                psuSlot.GetComponent<Renderer>().enabled = true;
                psuSlot.GetComponent<Renderer>().material = highlightedMaterial;
            }
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 5;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 5)
        {
            // Step 5 is done once any inventory item of Type "MB" has a positive quantity, for
            // example after Shop.shopButtonPressed buys one.
            foreach (GameObject item in ctrl.itemsInInventory)
            {
                if (item.GetComponent<ComponentPC>().Type == "MB")
                {
                    if (ctrl.itemQuantities[ctrl.itemsInInventory.IndexOf(item)] > 0)
                        ok[step - 1] = true;
                }
            }
            
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 6;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 6)
        {
            // Step 6 waits for the motherboard slot to be filled.
            if (MBSlot.transform.childCount != 0)
            {
                MBSlot.GetComponent<Renderer>().enabled = false;
                MBSlot.GetComponent<Renderer>().material = normalMaterial;
                ok[step - 1] = true;
            }
            else
            {
                MBSlot.GetComponent<Renderer>().enabled = true;
                MBSlot.GetComponent<Renderer>().material = highlightedMaterial;
            }
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 7;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 7)
        {
            // Pressing T here also runs the toggle above earlier in the same frame, hiding panel 7
            // and unpausing; the panel is then already inactive, so only panel 8 is shown.
            if (Input.GetKeyDown(KeyCode.T))
            {
                ok[step - 1] = true;
            }
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 8;
                currentPanel = panels[step - 1];
                // Cleared so step 8 captures the shield's own material on its first frame.
                customDefault = null;
                TogglePannel();
            }
        }
        else if (step == 8)
        {
            if(cpuPlate == null)
            {
                // The shield is looked up by its child path under the motherboard placed in step
                // 6, so it exists only once that step is done.
                cpuPlate = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/LGA-1156 socket with Core i7-2600K/Shield").gameObject.GetComponent<LGASlot>();
            }
            // Captured before any highlight is applied; the null check stops later frames from
            // capturing the highlight instead.
            if (customDefault == null)
            {
                customDefault = cpuPlate.GetComponent<Renderer>().material;
            }

            // Step 8 is done when the shield is open, and its own material is restored.
            if (cpuPlate.open)
            {
                cpuPlate.GetComponent<Renderer>().material = customDefault;
                ok[step - 1] = true;
            }
            else
            {
                cpuPlate.GetComponent<Renderer>().material = highlightedMaterial;
            }
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 9;
                currentPanel = panels[step - 1];
                TogglePannel();
                // Cleared after the advance; step 9 captures again next frame, when the shield
                // already wears its restored material.
                customDefault = null;
            }
        }
        else if (step == 9)
        {
            if (customDefault == null)
            {
                customDefault = cpuPlate.GetComponent<Renderer>().material;
            }
            if (CPUSlot == null)
            {
                CPUSlot = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/LGA-1156 socket with Core i7-2600K/CPUSlot").gameObject;
            }

            // Step 9 needs a CPU in the slot and the shield closed again: a seated CPU with the
            // shield still open highlights the shield instead.
            if (CPUSlot.transform.childCount > 0)
            {
                CPUSlot.GetComponent<Renderer>().material = normalMaterial;
                CPUSlot.GetComponent<Renderer>().enabled = false;
                if (!cpuPlate.open)
                {
                    cpuPlate.GetComponent<Renderer>().material = customDefault;
                    ok[step - 1] = true;
                }
                else
                {
                    cpuPlate.GetComponent<Renderer>().material = highlightedMaterial;
                }
            }
            else
            {
                CPUSlot.GetComponent<Renderer>().material = highlightedMaterial;
                CPUSlot.GetComponent<Renderer>().enabled = true;
                
            }
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 10;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 10)
        {
            if (CPUSlot == null)
            {
                CPUSlot = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/LGA-1156 socket with Core i7-2600K/CPUSlot").gameObject;
            }
            if (cpuPlate == null)
            {
                cpuPlate = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/LGA-1156 socket with Core i7-2600K/Shield").gameObject.GetComponent<LGASlot>();
            }
            if (cpu == null)
            {
                // The CPU is the first child of the slot filled in step 9.
                cpu = CPUSlot.transform.GetChild(0).gameObject.GetComponent<CPU>();
            }

            // Step 10 is done when the CPU's paste material shows the CPU's thermalPasteDot
            // texture.
            if (cpu.thermalPasteMaterial.mainTexture == cpu.thermalPasteDot)
            {
                ok[step - 1] = true;
            }
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 11;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 11)
        {
            // Step 11 waits for a cooler in the cooler slot under the placed motherboard.
            if (CPUCoolerSlot == null)
            {
                CPUCoolerSlot = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/LGA-1156 socket with Core i7-2600K/CPU Cooler Slot").gameObject;
            }
            if (CPUCoolerSlot.transform.childCount > 0)
            {
                CPUCoolerSlot.GetComponent<Renderer>().material = normalMaterial;
                CPUCoolerSlot.GetComponent<Renderer>().enabled = false;
                ok[step - 1] = true;
            }
            else
            {
                CPUCoolerSlot.GetComponent<Renderer>().material = highlightedMaterial;
                CPUCoolerSlot.GetComponent<Renderer>().enabled = true;
            }
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 12;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 12)
        {
            if (GPUSlot1 == null)
            {
                GPUSlot1 = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/GPUSlot1").gameObject;
            }
            if (GPUSlot2 == null)
            {
                GPUSlot2 = MBSlot.transform.Find("ASUS P8P67_Final(Clone)/GameObject/GPUSlot2").gameObject;
            }
            // The second GPU slot's collider is switched off each frame until the first slot is
            // filled, so the first card has to go in slot 1.
            GPUSlot2.GetComponent<Collider>().enabled = false;
            if (GPUSlot1.transform.childCount > 0)
            {
                GPUSlot1.GetComponent<Renderer>().material = normalMaterial;
                GPUSlot1.GetComponent<Renderer>().enabled = false;
                ok[step - 1] = true;
                GPUSlot2.GetComponent<Collider>().enabled = true;
            }
            else
            {
                GPUSlot1.GetComponent<Renderer>().material = highlightedMaterial;
                GPUSlot1.GetComponent<Renderer>().enabled = true;
            }
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 13;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 13)
        {
            // Pins are collected and highlighted only once; after that, each open pin returns to
            // the normal material.
            if (ramPins.Length == 0)
            {
                ramPins = FindObjectsOfType<Pin>();
                foreach (Pin pin in ramPins)
                {
                    pin.gameObject.GetComponent<Renderer>().material = highlightedMaterial;
                }
            }
            // Done only when every pin is open.
            ok[step - 1] = true;
            foreach (Pin pin in ramPins)
            {
                if (!pin.open)
                    ok[step - 1] = false;
                else
                    pin.GetComponent<Renderer>().material = normalMaterial;
            }
            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 14;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 14)
        {
            // RAM slots are found by scene object name, since Start emptied this array.
            if (RAMSlots[0] == null)
                RAMSlots[0] = GameObject.Find("RAMSlot1");
            if (RAMSlots[1] == null)
                RAMSlots[1] = GameObject.Find("RAMSlot2");
            if (RAMSlots[2] == null)
                RAMSlots[2] = GameObject.Find("RAMSlot3");
            if (RAMSlots[3] == null)
                RAMSlots[3] = GameObject.Find("RAMSlot4");

            // Done only when all four slots are filled; each empty slot is highlighted.
            ok[step - 1] = true;
            foreach (GameObject ramSlot in RAMSlots)
            {
                if (ramSlot.transform.childCount > 0)
                {
                    ramSlot.GetComponent<Renderer>().enabled = false;
                    ramSlot.GetComponent<Renderer>().material = normalMaterial;
                }
                else
                {
                    ramSlot.GetComponent<Renderer>().enabled = true;
                    ramSlot.GetComponent<Renderer>().material = highlightedMaterial;
                    ok[step - 1] = false;
                }
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 15;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 15)
        {
            // Step 15 waits for the drive slot to be filled.
            Debug.Log(HDDSlot.name);
            if (HDDSlot.transform.childCount > 0)
            {
                ok[step - 1] = true;
                HDDSlot.GetComponent<Renderer>().enabled = false;
                HDDSlot.GetComponent<Renderer>().material = normalMaterial;
            }
            else
            {
                HDDSlot.GetComponent<Renderer>().enabled = true;
                HDDSlot.GetComponent<Renderer>().material = highlightedMaterial;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 16;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 16)
        {
            // Step 16 waits for the fan slot to be filled.
            if (FanSlot.transform.childCount > 0)
            {
                ok[step - 1] = true;
                FanSlot.GetComponent<Renderer>().enabled = false;
                FanSlot.GetComponent<Renderer>().material = normalMaterial;
            }
            else
            {
                FanSlot.GetComponent<Renderer>().enabled = true;
                FanSlot.GetComponent<Renderer>().material = highlightedMaterial;
            }

            if (ok[step - 1])
            {
                if (panels[step - 1].activeSelf)
                {
                    panels[step - 1].SetActive(false);
                    ctrl.paused = false;
                    ok[step - 1] = true;
                }
                step = 17;
                currentPanel = panels[step - 1];
                TogglePannel();
            }
        }
        else if (step == 17)
        {
            // Step 17 has no exit: it keeps watching the connectors and never changes step.
            if (cableSlots.Length == 0)
            {
                cableSlots = FindObjectsOfType<PowerConnector>();
            }
            foreach(PowerConnector slot in cableSlots)
            {
                // Every connector whose panel has not been shown is made visible as a marker.
                if (!slot.GetComponent<Renderer>().enabled && !slot.displayed)
                    slot.GetComponent<Renderer>().enabled = true;
                // A newly connected connector shows the cable panel whose GameObject name equals
                // its type, at most once, since displayed is then set and its marker hidden.
                if(slot.connected && !slot.displayed)
                {
                    for(int i = 0; i < cablePanels.Length; i++)
                    {
                        if(slot.type == cablePanels[i].gameObject.name)
                        {
                            // The previous panel is hidden first so TogglePannel shows the new one
                            // instead of hiding it.
                            if (currentPanel.activeSelf)
                                currentPanel.SetActive(false);
                            currentPanel = cablePanels[i];
                            TogglePannel();
                            slot.displayed = true;
                            slot.GetComponent<Renderer>().enabled = false;
                            break;
                        }
                    }
                }
            }
        }
    }

	/// <summary>
	/// Flips currentPanel and paused together; callers set currentPanel to a hidden panel first so
	/// the call shows it and pauses.
	/// </summary>
	void TogglePannel()
    {
        if (!currentPanel.activeSelf)
        {
            currentPanel.SetActive(true);
            ctrl.paused = true;
        }
        else
        {
            currentPanel.SetActive(false);
            ctrl.paused = false;
        }
    }
}
