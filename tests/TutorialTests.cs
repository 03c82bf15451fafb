/*
 * Walks through the guided build one step at a time. Step runs a batch of player commands and then
 * checks both the tutorial's step counter and that the matching Step panel is shown. Each batch
 * does the work the current step asks for, so the order of batches must follow the order of the
 * steps.
 */
using Xunit;

public class TutorialTests : Play
{
    void Step(int expected, string commands)
    {
        Do(commands);
        Assert.Equal(expected, Get<Tutorial>("Tutorial").step);
        Assert.True(Obj("Step " + expected).activeSelf);
    }

    [Fact]
    public void TheStepsAdvanceAsThePlayerBuildsUpToTheCablePanels()
    {
        Do("click Free Play");
        // Opening and closing the inventory is enough to pass step 1.
        Step(2, "key I\nkey I");
        Step(3, "key T\nkey I\nclick Case\nclick Item 1");
        Step(4, "key T\nclick Standoff Slot 1\nclick Standoff Slot 2\nclick Standoff Slot 3\nclick Standoff Slot 4");
        Step(5, "key T\nkey I\nclick PSU\nclick Item 1\nclick PSU Slot");
        Step(6, "key T\nhover Shop Desk\nkey E\nclick Motherboard\nclick Buy 1\nkey E");
        Step(7, "key T\nkey I\nclick Motherboard\nclick Item 1\nclick MB Slot");
        // Step 7 needs only a press of T.
        Step(8, "key T");
        Step(9, "key T\nclick Shield\nwait 5.1");
        Step(10, "key T\nkey I\nclick CPU\nclick Item 1\nclick CPUSlot\nclick Shield\nwait 5.1");
        Step(11, "key T\nkey I\nclick Cooling\nclick Item 1\nclick CPU(Clone)");
        Step(12, "key T\nkey I\nclick Cooling\nclick Item 2\nclick CPU Cooler Slot");
        Step(13, "key T\nkey I\nclick GPU\nclick Item 1\nclick GPUSlot1");
        string pins = "key T";
        // This builds the clicks that open both pins on all four RAM holders.
        for (int i = 1; i <= 4; i++)
            pins += "\nclick RAM Holder " + i + "/Left Pin\nclick RAM Holder " + i + "/Right Pin";
        Step(14, pins + "\nwait 1.1");
        Step(15, "key T\nkey I\nclick Memory\nclick Item 1\nclick RAMSlot1\nclick RAMSlot2\nclick RAMSlot3\nclick RAMSlot4");
        Step(16, "key T\nclick HDD Bay\nwait 1.1\nkey I\nclick Storage\nclick Item 1\nclick HDD Slot");
        Step(17, "key T\nkey I\nclick Cooling\nclick Item 2\nclick Fan Slot");
        // After the last step, clicking a cable twice shows its panel, and the next cable's panel
        // replaces the one before.
        Do("key T\nkey F1\nclick Cabling\nclick 24-pin ATX\nclick 24-pin ATX");
        Assert.True(Obj("Canvas/24-pin ATX").activeSelf);
        Do("key T\nclick SATA Data\nclick SATA Data");
        Assert.True(Obj("Canvas/SATA Data").activeSelf);
        Assert.False(Obj("Canvas/24-pin ATX").activeSelf);
        Do("click SATA Power\nclick SATA Power");
        Assert.True(Obj("Canvas/SATA Power").activeSelf);
        Assert.False(Obj("Canvas/SATA Data").activeSelf);
        NoScriptThrew();
    }
}
