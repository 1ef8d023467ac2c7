/*
 * Tests both accordion subclasses with one helper that docks the accordion in a 300x426 form, adds
 * three expanded elements, each holding a filling text box, and shows the form. The helper then
 * calls Initialize, and optionally InitContainersHeight, by reflection and returns the containers
 * in element order. The tests check area heights and bottoms after resizing, collapsing and
 * overflow. For zAccordion they also drag the border between areas, using mouse events sent to the
 * protected handlers. Each test disposes its form at the end.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using normeNo;
using Xunit;

public class AccordionTests
{
    // Header 30 and three rows of 32 leave 300 of 426 for the areas: 100 each.
    static AccordionContentContainer[] Open(AccordionControl accordion, bool init = true)
    {
        var form = new Form { ClientSize = new Size(300, 426) };
        accordion.Dock = DockStyle.Fill;
        for (int i = 1; i <= 3; i++)
        {
            var element = new AccordionControlElementBase { Text = "Area " + i, Expanded = true };
            element.Container.Controls.Add(new TextBox { Multiline = true, Dock = DockStyle.Fill });
            accordion.Elements.Add(element);
        }
        form.Controls.Add(accordion);
        form.Show();
        foreach (string name in init ? new[] { "Initialize", "InitContainersHeight" } : new[] { "Initialize" })
            accordion.GetType().GetMethod(name).Invoke(accordion, null);
        return accordion.Elements.Select(element => element.Container).ToArray();
    }

    static void Mouse(Control control, string on, int y)
    {
        // The mouse handlers are protected, so they are called through reflection; x stays 10 and
        // y is in the area's own coordinates.
        typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, y, 0) });
    }

    [Theory]
    [InlineData(typeof(myAccordion))]
    [InlineData(typeof(zAccordion))]
    public void Areas_FitTheHeight_WhenShownResizedAndCollapsed(Type type)
    {
        var accordion = (AccordionControl)Activator.CreateInstance(type);
        var areas = Open(accordion);
        Assert.Equal(new[] { 100, 100, 100 }, areas.Select(area => area.Height));
        Assert.Equal(426, areas[2].Bottom);

        accordion.FindForm().ClientSize = new Size(300, 526);
        // The extra 100 pixels all go to the last area: 100,100,200, ending at 526.
        Assert.Equal(new[] { 100, 100, 200 }, areas.Select(area => area.Height));
        Assert.Equal(526, areas[2].Bottom);

        areas[2].OwnerElement.Expanded = false;
        // Only area 3's 32-pixel row remains below area 2, so area 2 must end at 494.
        Assert.Equal(526 - 32, areas[1].Bottom);
        accordion.FindForm().Dispose();
    }

    [Theory]
    [InlineData(typeof(myAccordion))]
    [InlineData(typeof(zAccordion))]
    public void Areas_PushedPastTheBottom_AreCollapsed(Type type)
    {
        var accordion = (AccordionControl)Activator.CreateInstance(type);
        var areas = Open(accordion);
        // 30 + 32 + 400 already passes 426, so areas 2 and 3 lie below the bottom.
        areas[0].Height = 400;
        areas[1].OwnerElement.Expanded = false;
        // The collapse triggers a new fit; area 3, pushed past the bottom, is collapsed as well.
        Assert.False(areas[2].OwnerElement.Expanded);
        // Two rows of 32 stay below area 1, so it ends at 362.
        Assert.Equal(426 - 2 * 32, areas[0].Bottom);
        accordion.FindForm().Dispose();
    }

    [Theory]
    [InlineData(typeof(myAccordion))]
    [InlineData(typeof(zAccordion))]
    public void Areas_AreNotFitted_BeforeInitContainersHeight(Type type)
    {
        var accordion = (AccordionControl)Activator.CreateInstance(type);
        var areas = Open(accordion, false);
        // Without InitContainersHeight, collapsing area 3 must leave area 2's height unchanged.
        int height = areas[1].Height;
        areas[2].OwnerElement.Expanded = false;
        Assert.Equal(height, areas[1].Height);
        accordion.FindForm().Dispose();
    }

    [Fact]
    public void zAccordion_DragsTheBorderWithTheNextArea_AlsoAfterReordering()
    {
        var accordion = new zAccordion();
        var areas = Open(accordion);
        // Pressing at 98 inside a 100-high area grabs its lower border; moving to 128 drags the
        // border down by 30, giving 130 and 70 with the total unchanged.
        Mouse(areas[0], "OnMouseDown", 98);
        Mouse(areas[0], "OnMouseMove", 128);
        Mouse(areas[0], "OnMouseUp", 128);
        Assert.Equal(new[] { 130, 70, 100 }, areas.Select(area => area.Height));
        Assert.Equal(426, areas[2].Bottom);

        // Area 1 goes last, so area 3 now drags its border with area 1.
        accordion.Controls.SetChildIndex(areas[0], accordion.Controls.GetChildIndex(areas[2]));
        // The order is now 2,3,1, so area 1 is last and ends at the bottom.
        Assert.Equal(426, areas[0].Bottom);
        // Dragging area 3's border up 20 gives area 3 80 pixels and its new neighbour, area 1,
        // 150.
        Mouse(areas[2], "OnMouseDown", 98);
        Mouse(areas[2], "OnMouseMove", 78);
        Mouse(areas[2], "OnMouseUp", 78);
        Assert.Equal(new[] { 150, 70, 80 }, areas.Select(area => area.Height));
        Assert.Equal(426, areas[0].Bottom);
        accordion.FindForm().Dispose();
    }
}
