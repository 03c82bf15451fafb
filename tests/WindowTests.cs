/*
 * Covers the in-game windows: the HUD, inventory, mode select, clipboard and instructions, the
 * in-game menu and options, the shop, and the tutorial keys. Tests read the host's screen text for
 * labels, prices and cursor state, and read the inventory counts and the shop's money directly.
 */
using UnityEngine;
using Xunit;

public class WindowTests : Play
{
    [Fact]
    public void HudShowsPartAndModeWithTheCrosshairOnlyWhileNoWindowIsOpen()
    {
        FreePlay();
        string seen = Do("screen");
        Assert.Contains("text Canvas/HUD/Part Name: \"None\"", seen);
        Assert.Contains("text Canvas/HUD/Mode Name: \"Mount\"", seen);
        Assert.Contains("Crosshair", seen);
        // With no window open, the cursor is hidden and locked.
        Assert.Contains("cursor hidden, lock Locked", seen);
        Select("PSU", 1);
        Assert.Contains("Part Name: \"500W PSU\"", Do("screen"));
        // Opening the inventory hides the HUD and crosshair and frees the cursor.
        seen = Do("key I\nscreen");
        Assert.DoesNotContain("Canvas/HUD", seen);
        Assert.DoesNotContain("Crosshair", seen);
        Assert.Contains("cursor visible, lock None", seen);
        NoScriptThrew();
    }

    [Fact]
    public void InventoryFiltersPagesByRowsAndSelectsAClickedItem()
    {
        FreePlay();
        string seen = Do("key I\nclick Memory\nscreen");
        // The Memory filter leaves a single item.
        Assert.Contains("Item 1/Text: \"4GB DDR3\\nx4\"", seen);
        Assert.DoesNotContain("Item 2/Text", seen);
        // The second page of the unfiltered list holds seven items and no eighth.
        seen = Do("click All\nclick Right\nscreen");
        Assert.Contains("Item 1/Text: \"Thermal Paste\\nx1\"", seen);
        Assert.Contains("Item 7/Text: \"Screw\\nx4\"", seen);
        Assert.DoesNotContain("Item 8/Text", seen);
        // Paging right and then left ends on the first page, which starts with Standoff.
        Assert.Contains("Item 1/Text: \"Standoff\\nx4\"", Do("click Right\nclick Left\nscreen"));
        // Clicking an item selects it and closes the inventory.
        Do("click Item 2");
        Assert.Equal("PSU", Ctrl.selectedItem.name);
        Assert.False(Obj("Inventory").activeSelf);
        NoScriptThrew();
    }

    [Fact]
    public void ModeSelectSetsMountUnmountAndCabling()
    {
        FreePlay();
        Assert.Contains("Mode Select/Unmount", Do("key F1\nscreen"));
        Assert.Contains("Mode Name: \"Unmount\"", Do("click Unmount\nscreen"));
        Assert.Contains("Mode Name: \"Cabling\"", Do("key F1\nclick Cabling\nscreen"));
        Assert.Contains("Mode Name: \"Mount\"", Do("key F1\nclick Mount\nscreen"));
        NoScriptThrew();
    }

    [Fact]
    public void ClipboardAndInstructionsToggleAndEscapeClosesThemWithoutTheMenu()
    {
        FreePlay();
        Do("key F2\nkey F3");
        Assert.True(Obj("Clipboard").activeSelf && Obj("Instructions").activeSelf);
        Do("key F3");
        Assert.False(Obj("Instructions").activeSelf);
        // Escape closes both windows without opening the in-game menu.
        Do("key F3\nkey Escape");
        Assert.False(Obj("Clipboard").activeSelf || Obj("Instructions").activeSelf);
        Assert.False(Obj("In-Game Menu").activeSelf);
        NoScriptThrew();
    }

    [Fact]
    public void InGameMenuResumesOrdersGoesToTheMainMenuAndExits()
    {
        FreePlay();
        Do("key Escape");
        Assert.True(Obj("In-Game Menu").activeSelf);
        Do("click Resume");
        Assert.False(Obj("In-Game Menu").activeSelf);
        // Order opens the clipboard.
        Do("key Escape\nclick Order");
        Assert.True(Obj("Clipboard").activeSelf);
        Assert.Contains("scene Menu", Do("key Escape\nclick Main Menu"));
        Assert.Contains("the game quit", Do("click Free Play\nkey Escape\nclick Exit Game"));
        NoScriptThrew();
    }

    [Fact]
    public void InGameOptionsShowTheOptionsPanelAndBackReturnsToTheMenu()
    {
        FreePlay();
        Do("key Escape\nclick Options");
        Assert.True(Obj("Options Menu").activeSelf);
        Assert.False(Obj("In-Game Menu").activeSelf);
        Do("click Back");
        Assert.True(Obj("In-Game Menu").activeSelf);
        Assert.False(Obj("Options Menu").activeSelf);
        NoScriptThrew();
    }

    [Fact]
    public void ShopOpensWithEAndABuyAddsThePartAndTakesItsPrice()
    {
        FreePlay();
        Assert.Contains("Shop Prompt/Text", Do("hover Shop Desk\nscreen"));
        Assert.Contains("Buy 3/Text: \"ASUS P8P67\\n \\n120 $\"", Do("key E\nscreen"));
        // Paying 120 leaves 380, so play starts with 500.
        Assert.Contains("Shop Money: \"380 $\"", Do("click Buy 3\nscreen"));
        Assert.Equal(1, Ctrl.itemQuantities[2]);
        // Closing the shop with E shows the same money on the HUD.
        Assert.Contains("HUD/Money: \"380 $\"", Do("key E\nscreen"));
        Assert.False(Obj("Shop").activeSelf);
        NoScriptThrew();
    }

    [Fact]
    public void AFilteredBuyAddsTheItemItsButtonShows()
    {
        FreePlay();
        Assert.Contains("Buy 1/Text: \"4GB DDR3\\n \\n40 $\"", Do("hover Shop Desk\nkey E\nclick Memory\nscreen"));
        Do("click Buy 1");
        // The 4GB DDR3 costs 40, so 500 becomes 460 and the count at index 7 rises to 5.
        Assert.Equal(5, Ctrl.itemQuantities[7]);
        Assert.Equal(460f, Get<Shop>("Shop Desk").playerMoney);
        // Under the Cooling filter, Buy 3 is the case fan at 10.
        Assert.Contains("Buy 3/Text: \"Case Fan\\n \\n10 $\"", Do("click Cooling\nscreen"));
        Do("click Buy 3");
        Assert.Equal(2, Ctrl.itemQuantities[9]);
        NoScriptThrew();
    }

    [Fact]
    public void ABuyIsRefusedWithoutEnoughMoney()
    {
        FreePlay();
        Do("hover Shop Desk\nkey E\nclick CPU\nclick Buy 1\nclick Buy 1");
        // The first CPU leaves 200. That is less than the 300 paid, so the second buy is refused
        // and the count rises only once.
        Assert.Equal(200f, Get<Shop>("Shop Desk").playerMoney);
        Assert.Equal(2, Ctrl.itemQuantities[3]);
    }

    [Fact]
    public void TAndQShowHideAndLeaveTheSteps()
    {
        // T hides step 1, and a second T shows it again.
        Do("click Free Play\nkey T");
        Assert.False(Obj("Step 1").activeSelf);
        Do("key T");
        Assert.True(Obj("Step 1").activeSelf);
        // Q hides the steps, disables the tutorial and opens the inventory, whose first item is
        // Standoff.
        Do("key Q");
        Assert.False(Obj("Step 1").activeSelf);
        Assert.False(Get<Tutorial>("Tutorial").enabled);
        Assert.Contains("Item 1/Text: \"Standoff\\nx4\"", Do("screen"));
        NoScriptThrew();
    }
}
