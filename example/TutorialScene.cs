/*
 * Builds the tutorial scene by hand in a fixed order. Build makes the shared Normal material
 * first, since every Body call hands it out, then adds the player and camera, shop desk, tutorial,
 * platform, case slots, cables and bench, and finally the prefab parts and the canvas. Objects are
 * wired together by assigning fields on the scripts added here, so GameController, Shop, Tutorial
 * and CablesToComponents receive their UI and scene objects from these builders. Parts go under an
 * inactive Prefabs root, whose direct children become the inventory and shop lists in creation
 * order, with quantities and prices matched by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the "Tutorial" scene: the HUD and windows, the player, the shop desk, the assembly
/// platform with the case, the cables, the bench, and the parts kept as prefabs. Art is blank:
/// a renderer with a plain material.
/// </summary>
public static class TutorialScene
{
    /// <summary>
    /// The same categories in two orders: the inventory lists 'All' last and the shop lists it
    /// first. Every category given to Part below appears in both.
    /// </summary>
    static readonly string[] InventoryCategories = { "GPU", "CPU", "Motherboard", "Memory", "Storage", "PSU", "Case", "Cooling", "Misc", "All" };
    static readonly string[] ShopCategories = { "All", "GPU", "CPU", "Motherboard", "Memory", "Storage", "PSU", "Case", "Cooling", "Misc" };
    /// <summary>
    /// Names the cabling menu's connector buttons and, for the first five, the cable panels; part
    /// connectors reuse some of these names, so one name can belong to several objects.
    /// </summary>
    static readonly string[] ConnectorTypes = { "24-pin ATX", "8-pin EPS", "PCIe 8-pin", "SATA Power", "SATA Data", "4-pin Molex", "3-pin Fan", "Front Panel" };
    /// <summary>
    /// Each becomes an inactive child of Cables, and every cable name passed to Connector is one of
    /// these.
    /// </summary>
    static readonly string[] CableNames = { "ATX Cable", "EPS Cable", "PCIe Cable 1", "PCIe Cable 2", "SATA Power Cable", "SATA Data Cable" };

    /// <summary>
    /// One hidden panel per step, named 'Step 1' to 'Step 17'.
    /// </summary>
    static readonly string[] Steps =
    {
        "Step 1: press I to open the inventory, then I again to close it.",
        "Step 2: open the inventory and select the standoffs.",
        "Step 3: install the four standoffs in the case.",
        "Step 4: select the power supply and install it in the case.",
        "Step 5: buy a motherboard at the shop desk: look at it and press E.",
        "Step 6: install the motherboard on the standoffs.",
        "Step 7: the CPU socket is closed by a shield and a lever. Press T to go on.",
        "Step 8: click the socket's shield to open it.",
        "Step 9: put the CPU in the socket, then click the shield to close it.",
        "Step 10: select the thermal paste and click the CPU.",
        "Step 11: install the CPU cooler over the CPU.",
        "Step 12: install the graphics card in the first slot.",
        "Step 13: open both pins of every RAM slot.",
        "Step 14: install the four RAM modules.",
        "Step 15: click the drive bay latch to open it, then install the hard drive.",
        "Step 16: install the case fan.",
        "Step 17: press F1, choose Cabling and click each connector to plug its cable."
    };

    /// <summary>
    /// Five entries, paired by index with the first five connector types.
    /// </summary>
    static readonly string[] CablePanels =
    {
        "The 24-pin ATX cable powers the motherboard.",
        "The 8-pin EPS cable powers the CPU.",
        "The PCIe 8-pin cable powers the graphics card.",
        "The SATA power cable powers the hard drive.",
        "The SATA data cable carries the hard drive's data."
    };

    /// <summary>
    /// Every body shares this one instance as sharedMaterial, and the tutorial gets the same one as
    /// its normalMaterial.
    /// </summary>
    static Material normal;

    public static void Build()
    {
        // Must come first because Body reads it; a later Build call replaces it only for bodies
        // made after that.
        normal = new Material { name = "Normal" };

        GameObject canvas = Parts.Child(null, "Canvas");
        GameObject player = Parts.Child(null, "Player");
        player.AddComponent<CharacterController>();
        GameObject cam = Parts.Child(player, "Main Camera");
        // Eye height 1.6 above the player's origin; the camera carries the look, control and
        // cabling scripts, and Walk is given its transform.
        cam.transform.localPosition = new Vector3(0, 1.6f, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<MouseLook>();
        var ctrl = cam.AddComponent<GameController>();
        var cabling = cam.AddComponent<CablesToComponents>();
        player.AddComponent<Walk>().cam = cam.transform;

        GameObject desk = Parts.Child(null, "Shop Desk");
        desk.transform.position = new Vector3(-3, 1, 2);
        Body(desk);
        var shop = desk.AddComponent<Shop>();
        // Starts with 500; the motherboard, stocked at 0 in the inventory, is listed at 120.
        shop.playerMoney = 500;
        var tutorial = Parts.Child(null, "Tutorial").AddComponent<Tutorial>();
        tutorial.computer = Parts.Child(null, "Computer");
        tutorial.computer.AddComponent<FullComputer>();
        tutorial.ctrl = ctrl;
        tutorial.shop = shop;
        tutorial.normalMaterial = normal;
        // Pure yellow, and a material separate from Normal.
        tutorial.highlightedMaterial = new Material { name = "Highlighted", color = new Color(1, 1, 0, 1) };
        ctrl.shop = shop;
        ctrl.crosshairTexture = new Texture2D(16, 16) { name = "Crosshair" };

        GameObject platform = Parts.Child(null, "Assembly Platform");
        platform.transform.position = new Vector3(2, 0.8f, 3);
        platform.AddComponent<AssemblyPlatform>();
        GameObject buttons = Parts.Child(platform, "Buttons");
        // The left button gets direction -1 and the right one 1.
        PlatformButton(buttons, "Left Button", -1);
        PlatformButton(buttons, "Right Button", 1);
        GameObject plate = Parts.Child(platform, "Plate");
        Body(plate);
        PlatformPlate plateScript = plate.AddComponent<PlatformPlate>();
        GameObject pcCase = Parts.Child(platform, "Case");
        // Four standoff slots, each also carrying a StandoffSlot; the array holds the GameObjects,
        // not the Slot components.
        tutorial.standoffSlots = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            tutorial.standoffSlots[i] = Slot(pcCase, "Standoff Slot " + (i + 1), "Standoff").gameObject;
            tutorial.standoffSlots[i].AddComponent<StandoffSlot>();
        }
        tutorial.psuSlot = Slot(pcCase, "PSU Slot", "PSU").gameObject;
        tutorial.MBSlot = Slot(pcCase, "MB Slot", "MB").gameObject;
        tutorial.FanSlot = Slot(pcCase, "Fan Slot", "Fan").gameObject;
        GameObject bay = Parts.Child(pcCase, "HDD Bay");
        Body(bay);
        // The bay is its own rotation point, and its HDD Slot is a child of the bay, so the slot
        // moves with the bay's transform.
        var latch = bay.AddComponent<Scout2DrivesPin>();
        latch.rotPoint = bay;
        latch.plastic = Parts.Child(bay, "Latch Plastic");
        latch.slot = Slot(bay, "HDD Slot", "HDD");
        latch.speed = 30;
        tutorial.HDDSlot = latch.slot.gameObject;

        cabling.cables = Parts.Child(null, "Cables");
        foreach (string cable in CableNames)
            Parts.Child(cabling.cables, cable, false);

        GameObject bench = Parts.Child(null, "Bench");
        GameObject looseFan = Parts.Child(bench, "Loose Fan");
        // Set in world space after Child zeroed the local position: the fan starts 1 unit from the
        // drag target at z 3, farther than the 0.2 minDist.
        looseFan.transform.position = new Vector3(0, 1.6f, 2);
        Body(looseFan);
        looseFan.AddComponent<Rigidbody>();
        var drag = looseFan.AddComponent<MouseDrag>();
        drag.slot = Parts.Child(bench, "Drag Target");
        drag.slot.transform.position = new Vector3(0, 1.6f, 3);
        drag.minDist = 0.2f;

        // BuildCanvas takes the scripts made above and fills in their UI fields.
        BuildPrefabs(ctrl, shop);
        BuildCanvas(canvas, ctrl, cabling, shop, tutorial, plateScript);
    }

    static void BuildCanvas(GameObject canvas, GameController ctrl, CablesToComponents cabling, Shop shop, Tutorial tutorial, PlatformPlate plate)
    {
        // The HUD labels start as 'None' and 'Mount', and the money label starts empty.
        ctrl.HUD = Parts.Child(canvas, "HUD");
        ctrl.partNameDisplay = Parts.Label(ctrl.HUD, "Part Name", "None");
        ctrl.modeNameDisplay = Parts.Label(ctrl.HUD, "Mode Name", "Mount");
        shop.moneyDisplay = Parts.Label(ctrl.HUD, "Money", "");

        ctrl.inventory = Parts.Child(canvas, "Inventory", false);
        // Nine item buttons named 'Item 1' to 'Item 9', all labelled 'Empty' at the start.
        ctrl.itemSlots = new Button[9];
        for (int i = 0; i < 9; i++)
            ctrl.itemSlots[i] = Parts.Button(ctrl.inventory, "Item " + (i + 1), "Empty");
        ctrl.leftArrow = Parts.Button(ctrl.inventory, "Left", "<");
        ctrl.rightArrow = Parts.Button(ctrl.inventory, "Right", ">");
        ctrl.categoryButtons = new Button[InventoryCategories.Length];
        for (int i = 0; i < InventoryCategories.Length; i++)
            ctrl.categoryButtons[i] = Parts.Button(ctrl.inventory, InventoryCategories[i]);

        ctrl.modeSelectMenu = Parts.Child(canvas, "Mode Select", false);
        // Indices 0 to 2 follow Mount, Unmount and Cabling.
        ctrl.modeButtons[0] = Parts.Button(ctrl.modeSelectMenu, "Mount");
        ctrl.modeButtons[1] = Parts.Button(ctrl.modeSelectMenu, "Unmount");
        ctrl.modeButtons[2] = Parts.Button(ctrl.modeSelectMenu, "Cabling");
        // Clipboard and Instructions are hidden panels holding one line of text each.
        ctrl.clipboard = Parts.Panel(canvas, "Clipboard", "Order: one desktop computer, built from the parts in stock and cabled.");
        ctrl.instructionsMenu = Parts.Panel(canvas, "Instructions", "WASD walk, mouse look, Shift crouch, Ctrl hold view, I inventory, F1 mode, F2 clipboard, F3 controls, E shop, T tutorial, Q free play, F8 fans, R/F fan speed, Esc menu.");

        ctrl.inGameMenu = Parts.Child(canvas, "In-Game Menu", false);
        ctrl.resumeButton = Parts.Button(ctrl.inGameMenu, "Resume");
        ctrl.orderButton = Parts.Button(ctrl.inGameMenu, "Order");
        ctrl.optionsButton = Parts.Button(ctrl.inGameMenu, "Options");
        ctrl.mainMenuButton = Parts.Button(ctrl.inGameMenu, "Main Menu");
        ctrl.exitGameButton = Parts.Button(ctrl.inGameMenu, "Exit Game");
        // This options panel's Back leads to the in-game menu, while the menu scene's leads to the
        // main menu.
        ctrl.optionsMenu = Parts.Options(canvas, ctrl.inGameMenu).gameObject;

        ctrl.cablingMenu = Parts.Child(canvas, "Cabling Menu", false);
        cabling.connectorButtons = new GameObject[ConnectorTypes.Length];
        for (int i = 0; i < ConnectorTypes.Length; i++)
        {
            cabling.connectorButtons[i] = Parts.Button(ctrl.cablingMenu, ConnectorTypes[i]).gameObject;
            // Each connector button gets a hidden 'Error' child, reachable by a path such as
            // 'Canvas/Cabling Menu/24-pin ATX/Error'.
            Parts.Panel(cabling.connectorButtons[i], "Error", "Wrong cable");
        }

        shop.shop = Parts.Child(canvas, "Shop", false);
        shop.inShopMoneyDisplay = Parts.Label(shop.shop, "Shop Money", "");
        shop.shopButtons = new GameObject[9];
        // Shop slots 'Buy 1' to 'Buy 9', stored as GameObjects, not buttons.
        for (int i = 0; i < 9; i++)
            shop.shopButtons[i] = Parts.Button(shop.shop, "Buy " + (i + 1), "Empty").gameObject;
        shop.categoryButtons = new GameObject[ShopCategories.Length];
        for (int i = 0; i < ShopCategories.Length; i++)
            shop.categoryButtons[i] = Parts.Button(shop.shop, ShopCategories[i]).gameObject;
        shop.shopPrompt = Parts.Panel(canvas, "Shop Prompt", "Press E to shop");
        plate.projectCanvas = Parts.Panel(canvas, "Project", "Project: a desktop computer, from the standoffs to the cables.");

        tutorial.panels = new GameObject[Steps.Length];
        for (int i = 0; i < Steps.Length; i++)
            tutorial.panels[i] = Parts.Panel(canvas, "Step " + (i + 1), Steps[i]);
        tutorial.cablePanels = new GameObject[CablePanels.Length];
        for (int i = 0; i < CablePanels.Length; i++)
            tutorial.cablePanels[i] = Parts.Panel(canvas, ConnectorTypes[i], CablePanels[i]);
    }

    static void BuildPrefabs(GameController ctrl, Shop shop)
    {
        // An inactive root: the parts under it exist but are not active in the hierarchy, so Host
        // describes them as inactive.
        GameObject prefabs = Parts.Child(null, "Prefabs", false);
        Part(prefabs, "Standoff", "Standoff", "Standoff", "Case");

        ComponentPC psu = Part(prefabs, "PSU", "500W PSU", "PSU", "PSU");
        // Both fields refer to the same array of two screw holes.
        psu.screws = psu.subslots = new[] { Slot(psu.gameObject, "Screw Hole 1", "Screw").gameObject, Slot(psu.gameObject, "Screw Hole 2", "Screw").gameObject };

        BuildMotherboard(prefabs);

        ComponentPC cpu = Part(prefabs, "CPU", "Core i7-2600K", "CPU", "CPU");
        var chip = cpu.gameObject.AddComponent<CPU>();
        chip.thermalPasteMaterial = new Material { name = "Thermal Paste" };
        chip.thermalPasteClean = new Texture2D(64, 64) { name = "Paste Clean" };
        chip.thermalPasteDot = new Texture2D(64, 64) { name = "Paste Dot" };
        chip.thermalPasteSpread = new Texture2D(64, 64) { name = "Paste Spread" };
        // The CPU's renderer uses the paste material instead of Normal, so changes to that
        // material affect the CPU alone among the bodies.
        cpu.GetComponent<Renderer>().sharedMaterial = chip.thermalPasteMaterial;

        Part(prefabs, "Thermal Paste", "Thermal Paste", "ThermalPaste", "Cooling");
        Part(prefabs, "CPU Cooler", "CPU Cooler", "Cooler", "Cooling");
        ComponentPC gpu = Part(prefabs, "GPU", "Graphics Card", "GPU", "GPU");
        // Either PCIe cable name is accepted by this connector.
        gpu.powerConnectors = new[] { Connector(gpu, "PCIe 8-pin", "PCIe Cable 1", "PCIe Cable 2") };
        Part(prefabs, "RAM", "4GB DDR3", "RAM", "Memory");
        ComponentPC hdd = Part(prefabs, "HDD", "1TB Hard Drive", "HDD", "Storage");
        hdd.powerConnectors = new[] { Connector(hdd, "SATA Power", "SATA Power Cable"), Connector(hdd, "SATA Data", "SATA Data Cable") };
        ComponentPC fan = Part(prefabs, "Case Fan", "Case Fan", "Fan", "Cooling");
        fan.gameObject.AddComponent<Fan>().rotator = Parts.Child(fan.gameObject, "Rotor");
        Part(prefabs, "Screw", "Screw", "Screw", "Misc").gameObject.AddComponent<Screw>();

        ctrl.itemsInInventory = new List<GameObject>();
        for (int i = 0; i < prefabs.transform.childCount; i++)
            ctrl.itemsInInventory.Add(prefabs.transform.GetChild(i).gameObject);
        // Matched by index to the Prefabs children in creation order: Standoff 4, PSU 1,
        // motherboard 0, CPU 1, paste 1, cooler 1, GPU 1, RAM 4, HDD 1, case fan 1, screw 4; both
        // arrays have 11 entries, one per part.
        ctrl.itemQuantities = new[] { 4, 1, 0, 1, 1, 1, 1, 4, 1, 1, 4 };
        // The shop gets a new array holding the same GameObjects as the inventory list.
        shop.itemsInShop = ctrl.itemsInInventory.ToArray();
        // Prices by the same index, e.g. index 2, the motherboard, costs 120, and index 10, a
        // screw, costs 0.5.
        shop.itemPrices = new[] { 2f, 60f, 120f, 300f, 8f, 35f, 250f, 40f, 55f, 10f, 0.5f };
    }

    static void BuildMotherboard(GameObject prefabs)
    {
        // The object name and the displayed Name differ.
        ComponentPC mb = Part(prefabs, "ASUS P8P67_Final", "ASUS P8P67", "MB", "Motherboard");
        var board = mb.gameObject.AddComponent<Motherboard>();
        // Everything on the board hangs under a child named 'GameObject'.
        GameObject group = Parts.Child(mb.gameObject, "GameObject");
        GameObject socket = Parts.Child(group, "LGA-1156 socket with Core i7-2600K");
        GameObject shield = Parts.Child(socket, "Shield");
        Body(shield);
        var lga = shield.AddComponent<LGASlot>();
        lga.shield = shield;
        lga.pin = Parts.Child(socket, "Lever");
        lga.pinRotationPoint = Parts.Child(socket, "Lever Hinge");
        lga.shieldRotationPoint = Parts.Child(socket, "Shield Hinge");
        lga.pinRotationDirection = "right";
        lga.shieldMovementDirection = "front";
        lga.shieldRotationDirection = "right";
        lga.pinRotationSpeed = 40;
        lga.shieldRotationSpeed = 40;
        lga.shieldMovementSpeed = 0.01f;
        // The CPU slot sits under the socket and is shared with the board as cpuSlot.
        lga.CPUSlot = Slot(socket, "CPUSlot", "CPU");
        board.cpuSlot = lga.CPUSlot.gameObject;
        board.cpuCoolerSlot = Slot(socket, "CPU Cooler Slot", "Cooler").gameObject;
        board.cpuPin = shield;
        // GPUSlot1 gets order 0 and GPUSlot2 order 1.
        board.pcieSlots = new[] { Slot(group, "GPUSlot1", "GPU", 0).gameObject, Slot(group, "GPUSlot2", "GPU", 1).gameObject };
        // subslots ends with 8 entries in this order: CPU, cooler, two PCIe slots and four RAM
        // slots.
        var subslots = new List<GameObject> { board.cpuSlot, board.cpuCoolerSlot };
        subslots.AddRange(board.pcieSlots);
        for (int i = 1; i <= 4; i++)
        {
            GameObject holder = Parts.Child(group, "RAM Holder " + i);
            var ram = holder.AddComponent<RAMSlot>();
            ram.slot = Slot(holder, "RAMSlot" + i, "RAM").gameObject;
            // The left pin turns with direction 1 and the right one with -1, both about the holder
            // at speed 90.
            ram.pin1 = Pin(holder, "Left Pin", 1);
            ram.pin2 = Pin(holder, "Right Pin", -1);
            subslots.Add(ram.slot);
        }
        mb.subslots = subslots.ToArray();
        // The board takes the ATX and EPS cables, one name each.
        mb.powerConnectors = new[] { Connector(mb, "24-pin ATX", "ATX Cable"), Connector(mb, "8-pin EPS", "EPS Cable") };
    }

    static void Body(GameObject go)
    {
        // Relies on normal already being set; all bodies share it until a renderer gets its own
        // copy, as reading Renderer.material does.
        go.AddComponent<MeshRenderer>().sharedMaterial = normal;
        go.AddComponent<Collider>();
    }

    /// <summary>
    /// The Type strings match the partType of the slots built with Slot, e.g. 'MB' for the MB Slot,
    /// while 'ThermalPaste' has no slot here.
    /// </summary>
    static ComponentPC Part(GameObject prefabs, string objectName, string partName, string type, string category)
    {
        GameObject go = Parts.Child(prefabs, objectName);
        Body(go);
        var part = go.AddComponent<ComponentPC>();
        part.Name = partName;
        part.Type = type;
        part.category = category;
        return part;
    }

    static Slot Slot(GameObject parent, string name, string partType, int order = 0)
    {
        GameObject go = Parts.Child(parent, name);
        Body(go);
        // Slots keep their collider but turn the renderer off, which Describe reports as 'renderer
        // off'.
        go.GetComponent<Renderer>().enabled = false;
        var slot = go.AddComponent<Slot>();
        slot.partType = partType;
        slot.slotOrderNumber = order;
        return slot;
    }

    static PowerConnector Connector(ComponentPC part, string type, params string[] cableNames)
    {
        // The connector object is named by its type, so it can share a name with a cabling button.
        GameObject go = Parts.Child(part.gameObject, type);
        Body(go);
        var connector = go.AddComponent<PowerConnector>();
        connector.type = type;
        connector.cableNames = cableNames;
        return connector;
    }

    static GameObject Pin(GameObject holder, string name, int direction)
    {
        GameObject go = Parts.Child(holder, name);
        Body(go);
        var pin = go.AddComponent<Pin>();
        pin.rotPoint = holder;
        pin.speed = 90;
        pin.direction = direction;
        return go;
    }

    static void PlatformButton(GameObject parent, string name, int direction)
    {
        GameObject go = Parts.Child(parent, name);
        Body(go);
        go.AddComponent<PlatformButton>().direction = direction;
    }
}
