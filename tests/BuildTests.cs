/*
 * Plays the part-mounting loop as a player would. Each test starts Free Play with the guided steps
 * left, picks a part from the inventory, clicks slots, and moves time on with wait commands. It
 * then reads the result from child counts under slot objects, component fields, inventory counts,
 * and the host's screen and show text. Mechanisms that must be opened first, such as the socket
 * shield, RAM pins and drive bay latch, are clicked and waited out before a part can be placed.
 */
using UnityEngine;
using Xunit;

public class BuildTests : Play
{
    /// <summary>
    /// A mounted part becomes a child of its slot, as the "PSU Slot/PSU(Clone)" path shows, so 0
    /// means the slot is empty and 1 means one part is in it.
    /// </summary>
    static int Parts(string slot)
    {
        return Obj(slot).transform.childCount;
    }

    [Fact]
    public void MountingInstallsACopyThatEasesIntoTheSlot()
    {
        FreePlay();
        Select("PSU", 1);
        // The prompt box is expected at half the screen width and height, sized 150 by 20.
        Assert.Contains("Box (" + Screen.width / 2 + ", " + Screen.height / 2 + ", 150, 20) \"Install PSU\"", Do("hover PSU Slot\nscreen"));
        Do("click PSU Slot");
        Transform psu = Obj("PSU Slot/PSU(Clone)").transform;
        // The height is taken right after the click. Half a second later the part must be at least
        // 0.1 lower yet still above 0.001, which shows it is still easing into the slot.
        float height = psu.localPosition.y;
        Do("wait 0.5");
        Assert.InRange(psu.localPosition.y, 0.001f, height - 0.1f);
        // Only one item sat at index 1, so mounting it leaves that count at zero.
        Assert.Equal(0, Ctrl.itemQuantities[1]);
        // Mounting clears the selection, so the HUD shows None again.
        Assert.Contains("Part Name: \"None\"", Do("screen"));
        NoScriptThrew();
    }

    [Fact]
    public void APartGoesOnlyIntoAnEmptySlotOfItsType()
    {
        FreePlay();
        Mount("Case", 1, "Standoff Slot 1");
        // A second click on the filled slot and a click on a slot of another type must place
        // nothing more.
        Do("click Standoff Slot 1\nclick PSU Slot");
        Assert.Equal(1, Parts("Standoff Slot 1"));
        Assert.Equal(0, Parts("PSU Slot"));
        // Only one item is used, so the count at index 0 ends at 3.
        Assert.Equal(3, Ctrl.itemQuantities[0]);
    }

    [Fact]
    public void UnmountingReturnsThePartUnlessAScrewHoldsIt()
    {
        FreePlay();
        Mount("PSU", 1, "PSU Slot");
        Mount("Misc", 1, "Screw Hole 1");
        // The first wait lets the screw finish spinning. The unmount click on the PSU is then
        // refused while the screw is in, so after 1.1 seconds the PSU is still there.
        Do("wait 1\nkey F1\nclick Unmount\nclick PSU Slot/PSU(Clone)\nwait 1.1");
        Assert.Equal(1, Parts("PSU Slot"));
        // With the screw out, the PSU lifts. Halfway through, at 0.5 seconds, its height is
        // between 1.5 and 2.5, and after 0.6 more seconds it is gone.
        Do("click Screw(Clone)\nwait 1.1\nclick PSU Slot/PSU(Clone)\nwait 0.5");
        Assert.InRange(Obj("PSU Slot/PSU(Clone)").transform.localPosition.y, 1.5f, 2.5f);
        Do("wait 0.6");
        Assert.Equal(0, Parts("PSU Slot"));
        Assert.Equal(1, Ctrl.itemQuantities[1]);
        // Both the PSU and the screw return to the inventory counts.
        Assert.Equal(4, Ctrl.itemQuantities[10]);
        NoScriptThrew();
    }

    [Fact]
    public void TheSocketOpensInTwoPhasesTakesACpuOnlyOpenAndLocksItClosed()
    {
        FreePlay();
        BuyAndMountMotherboard();
        // The shield is still closed, so the CPU is not placed.
        Mount("CPU", 1, "CPUSlot");
        Assert.Equal(0, Parts("CPUSlot"));
        LGASlot socket = Get<LGASlot>("Shield");
        // The shield opens in two phases, and 2.5 seconds is not enough. After 5.1 seconds in all
        // it is open.
        Do("click Shield\nwait 2.5");
        Assert.False(socket.open);
        Do("wait 2.6\nclick CPUSlot");
        Assert.True(socket.open);
        Assert.Equal(1, Parts("CPUSlot"));
        // Closing the shield again takes 5.1 seconds and locks the CPU in, so the unmount click
        // leaves it in place.
        Do("click Shield\nwait 5.1\nkey F1\nclick Unmount\nclick CPU(Clone)\nwait 1.1");
        Assert.False(socket.open);
        Assert.Equal(1, Parts("CPUSlot"));
        NoScriptThrew();
    }

    [Fact]
    public void PasteDotsTheCpuAndTheCoolerSpreadsItAndLocksTheShield()
    {
        FreePlay();
        BuyAndMountMotherboard();
        // The shield must be open before the CPU can go in.
        Do("click Shield\nwait 5.1");
        Mount("CPU", 1, "CPUSlot");
        // Cooling item 1 applied to the CPU leaves a paste dot texture.
        Mount("Cooling", 1, "CPU(Clone)");
        Assert.Contains("texture Paste Dot", Do("show CPU(Clone)"));
        // Seating the cooler turns the dot into a spread and switches off the shield's collider,
        // so the shield can no longer be clicked.
        Mount("Cooling", 2, "CPU Cooler Slot");
        Assert.Contains("texture Paste Spread", Do("show CPU(Clone)"));
        Assert.Contains("collider off", Do("show Shield"));
        NoScriptThrew();
    }

    [Fact]
    public void RamNeedsBothPinsOpenToGoInOrOutAndClosesThem()
    {
        FreePlay();
        BuyAndMountMotherboard();
        // Mount selects the RAM stick and clicks the left pin, which opens only that pin, so the
        // stick is refused.
        Mount("Memory", 1, "RAM Holder 1/Left Pin");
        Do("wait 1\nclick RAMSlot1");
        Assert.Equal(0, Parts("RAMSlot1"));
        // With the right pin open as well, the stick goes in and both pins close.
        Do("click RAM Holder 1/Right Pin\nwait 1\nclick RAMSlot1\nwait 1");
        Assert.Equal(1, Parts("RAMSlot1"));
        Assert.False(Get<Pin>("RAM Holder 1/Left Pin").open || Get<Pin>("RAM Holder 1/Right Pin").open);
        // With both pins closed, the stick can't be taken out.
        Do("key F1\nclick Unmount\nclick RAMSlot1/RAM(Clone)\nwait 1.1");
        Assert.Equal(1, Parts("RAMSlot1"));
        Do("click RAM Holder 1/Left Pin\nclick RAM Holder 1/Right Pin\nwait 1\nclick RAMSlot1/RAM(Clone)\nwait 1.1");
        Assert.Equal(0, Parts("RAMSlot1"));
        NoScriptThrew();
    }

    [Fact]
    public void TheDriveBayLatchOpensAndClosesAndADriveGoesInOnlyOpen()
    {
        FreePlay();
        // The latch is closed, so the drive is refused.
        Mount("Storage", 1, "HDD Slot");
        Assert.Equal(0, Parts("HDD Slot"));
        Do("click HDD Bay\nwait 1\nclick HDD Slot");
        Assert.Equal(1, Parts("HDD Slot"));
        // A second click on the bay closes the latch again.
        Do("click HDD Bay\nwait 1");
        Assert.False(Get<Scout2DrivesPin>("HDD Bay").open);
        NoScriptThrew();
    }

    [Fact]
    public void CablingShowsWrongPicksPlugsTheRightCableAndUnplugsIt()
    {
        FreePlay();
        Do("click HDD Bay\nwait 1");
        Mount("Storage", 1, "HDD Slot");
        // SATA Data is the wrong pick here. Its Error marker shows, and it hides again within 2.1
        // seconds.
        Do("key F1\nclick Cabling\nclick SATA Power\nclick SATA Data");
        Assert.True(Obj("Cabling Menu/SATA Data/Error").activeSelf);
        Do("wait 2.1");
        Assert.False(Obj("Cabling Menu/SATA Data/Error").activeSelf);
        // The right pick shows the cable, marks the drive's connector as connected and closes the
        // menu.
        Do("click SATA Power");
        Assert.True(Obj("SATA Power Cable").activeSelf);
        Assert.True(Get<PowerConnector>("HDD(Clone)/SATA Power").connected);
        Assert.False(Obj("Cabling Menu").activeSelf);
        // While the cable is plugged in, the drive can't be unmounted.
        Do("key F1\nclick Unmount\nclick HDD(Clone)\nwait 1.1");
        Assert.Equal(1, Parts("HDD Slot"));
        // Picking SATA Power again unplugs the cable.
        Do("key F1\nclick Cabling\nclick SATA Power");
        Assert.False(Obj("SATA Power Cable").activeSelf);
        Assert.False(Get<PowerConnector>("HDD(Clone)/SATA Power").connected);
        NoScriptThrew();
    }

    [Fact]
    public void F8RunsTheFansAndRAndFChangeTheirSpeed()
    {
        FreePlay();
        Mount("Cooling", 3, "Fan Slot");
        Transform rotor = Obj("Fan Slot/Case Fan(Clone)/Rotor").transform;
        Fan fan = Get<Fan>("Case Fan(Clone)");
        // Within 0.1 seconds of F8, the rotor has already turned.
        Do("key F8\nwait 0.1");
        Assert.NotEqual(0, rotor.localRotation.eulerAngles.y);
        // Holding R raises the speed above 1000, and holding F then brings it below 600.
        Do("hold R 60");
        Assert.True(fan.speed > 1000);
        Do("hold F 60");
        Assert.True(fan.speed < 600);
        // A second F8 stops the rotor, so its angle stays the same over the next half second.
        Do("key F8");
        float angle = rotor.localRotation.eulerAngles.y;
        Do("wait 0.5");
        Assert.Equal(angle, rotor.localRotation.eulerAngles.y);
        NoScriptThrew();
    }

    [Fact]
    public void AScrewSpinsForASecondAndHoldsItsPart()
    {
        FreePlay();
        Mount("PSU", 1, "PSU Slot");
        Mount("Misc", 1, "Screw Hole 1");
        Screw screw = Get<Screw>("Screw Hole 1/Screw(Clone)");
        // The screw starts spinning and marks the PSU installed at once, and it stops spinning
        // within 1.1 seconds.
        Assert.True(screw.rotating);
        Assert.True(Get<ComponentPC>("PSU(Clone)").installed);
        Do("wait 1.1");
        Assert.False(screw.rotating);
        NoScriptThrew();
    }
}
