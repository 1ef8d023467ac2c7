/*
 * Example: a form with a zAccordion and a myAccordion, three elements each, fitted once the form
 * is shown, and a zLOG whose window gets lines from a worker thread with values that the
 * library's helpers compute. The program ends when the form is closed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using normeNo;

/// <summary>
/// Builds a form with two accordion variants side by side, each given three expanded elements whose
/// containers hold a filling text box. Once the form is first shown, it initializes both
/// accordions, fits their area heights, shows the log window owned by the form and starts a worker
/// thread. The worker runs the queue, array, enum and extension helpers and writes each result to
/// the log from off the UI thread. The worker is a background thread, so it does not keep the
/// process alive once the form closes and Application.Run returns.
/// </summary>
static class Program
{
    enum Port
    {
        [Description("Serial port")] Serial,
        [Description("Network socket")] Net
    }

    [STAThread]
    static void Main()
    {
        var form = new Form { Text = "zAccordion | myAccordion", ClientSize = new System.Drawing.Size(640, 480), StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(820, 0) };
        var zAccordion = new zAccordion { Dock = DockStyle.Left, Width = 320 };
        var myAccordion = new myAccordion { Dock = DockStyle.Fill };
        foreach (AccordionControl accordion in new AccordionControl[] { zAccordion, myAccordion })
        {
            for (int i = 1; i <= 3; i++)
            {
                var element = new AccordionControlElementBase { Text = "Area " + i, Expanded = true };
                // Adding the element to Elements puts this container into the accordion's
                // Controls, so the box ends up inside the accordion; the text names the runtime
                // type to show which variant holds it.
                element.Container.Controls.Add(new TextBox { Multiline = true, Dock = DockStyle.Fill, Text = accordion.GetType().Name + ", area " + i });
                accordion.Elements.Add(element);
            }
        }
        // The filling control is added first, so that it takes what the docked one leaves.
        form.Controls.Add(myAccordion);
        form.Controls.Add(zAccordion);

        var log = new zLOG();
        form.Shown += (sender, e) =>
        {
            // Shown fires after the first display, when docking has already sized both accordions;
            // InitContainersHeight follows Initialize, in the same order the tests use.
            zAccordion.Initialize();
            zAccordion.InitContainersHeight();
            myAccordion.Initialize();
            myAccordion.InitContainersHeight();
            log.Show(form);
            // IsBackground lets the program end when the form is closed, even if the worker is
            // still writing.
            new Thread(() => WriteLines(log)) { IsBackground = true }.Start();
        };
        Application.Run(form);
    }

    static void WriteLines(zLOG log)
    {
        var queue = new zQueue<int>();
        queue.Enqueue(new[] { 1, 2, 3, 4, 5 });
        // Dequeue(2) takes 1 and 2 from the front, leaving three items.
        log.WriteLog("zQueue", string.Join(",", queue.Dequeue(2)) + " dequeued, " + queue.Count + " left");

        // With capacity 3, enqueueing 1 to 5 keeps only the newest three, 3,4,5.
        var circular = new zQueue_Circular<int>(3);
        for (int i = 1; i <= 5; i++)
            circular.Enqueue(i);
        log.WriteLog("zQueue_Circular", "last 3 of 1..5", string.Join(",", circular.ToArray()));

        var grid = new int[2, 3];
        // Row 1 of the 2x3 grid becomes 7,8,9.
        zArrays.Copy_1D2D_Array_Row(new[] { 7, 8, 9 }, grid, 1, 3);
        // The resize keeps the overlap, so the 3x3 grid flattens row by row to 0,0,0,7,8,9,0,0,0.
        zArrays.Resize2DArray(ref grid, 3, 3);
        log.WriteLog("zArrays", "grid 3x3", grid.GetLength(0), string.Join(",", grid.Cast<int>()));

        double[] data = { 0, 1.5, 0, 2.5 };
        // Both zeros are dropped, leaving 1.5 and 2.5, so the length logged is 2.
        zArrays.RemoveZero(ref data);
        log.WriteLog("zArrays", "RemoveZero", data.Length);

        log.WriteLog("zEnumHelper", zEnumHelper<Port>.GetDescription(Port.Net), IPAddress.Loopback, 8080);
        // Matching is case-sensitive; a miss gives (Port)0, which in this enum is Serial itself.
        log.WriteLog("zEnumHelper", "Serial port", IPAddress.Loopback, 8081, zEnumHelper<Port>.FromDescription("Serial port"));

        // Each whitespace run becomes one underscore, giving a_b_c.
        log.WriteLog("zExtensions", "ReplaceWhitespace", "a \t b   c".ReplaceWhitespace("_"));
        // "42" converts to the int 42, so 43 is logged.
        log.WriteLog("zExtensions", "ChangeType", "42".ChangeType<int>() + 1);

        var packet = new byte[] { 1, 2, 255 };
        log.WriteByteLog("Net", packet.SequenceEqual(new byte[] { 1, 2, 255 }) ? "Rx, as sent" : "Rx, changed", packet);
        // Writes a line of forty equals signs.
        log.WriteSeparator("=", 40);
    }
}
