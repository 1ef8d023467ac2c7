/*
 * Checks that each WriteLog overload, WriteByteLog and WriteSeparator write matching lines to the
 * console and to the log window, and that closing the window only hides it. Dialog reads the
 * window from the private dlg field. WithoutTime drops blank lines and each line's leading time
 * stamp so lines compare exactly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

public class zLOGTests
{
    static zDlgLog Dialog(zLOG log)
    {
        // Found by the field's name, so renaming dlg breaks these tests.
        return (zDlgLog)typeof(zLOG).GetField("dlg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(log);
    }

    static string[] WithoutTime(string text)
    {
        return text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(line => Regex.Replace(line, @"^\[\d\d:\d\d:\d\d\.\d{3}\] ", "")).ToArray();
    }

    [Fact]
    public void WriteLog_WritesEachOverloadToTheConsoleAndTheWindow()
    {
        var log = new zLOG();
        var console = Console.Out;
        var output = new StringWriter();
        // The console is captured here and restored in finally, so a failure cannot leave later
        // tests writing into this StringWriter.
        Console.SetOut(output);
        try
        {
            log.WriteLog("A", 5);
            log.WriteLog("A", "B", 'x');
            // Leading and trailing spaces are trimmed, so only "text" is expected.
            log.WriteLog("A", "B", "  text  ");
            log.WriteLog("A", "B", 3, "three");
            log.WriteLog("A", "B", IPAddress.Loopback, 80);
            log.WriteLog("A", "B", IPAddress.Loopback, 80, true);
            log.WriteByteLog("Net", "Rx", new byte[] { 1, 2, 255 });
            log.WriteSeparator("=", 3);
        }
        finally
        {
            Console.SetOut(console);
        }
        var lines = new[] { "[A] 5", "[A]→[B] x", "[A]→[B] text", "[A]→[B] 3 → three", "[A]→[B] 127.0.0.1:80",
            "[A]→[B] 127.0.0.1:80 → True", "[Net]→[Rx] 01-02-FF" };
        Assert.Equal(lines.Concat(new[] { "===" }), WithoutTime(output.ToString()));
        // Only window lines starting with "[" are compared, so a separator line does not count.
        Assert.Equal(lines, WithoutTime(Dialog(log).richTextBox1.Text).Where(line => line.StartsWith("[")));
    }

    [Fact]
    public void Window_ClosedByTheUser_OnlyHidesAndKeepsTheLines()
    {
        var log = new zLOG();
        Assert.False(log.Visible);
        log.Show();
        Assert.True(log.Visible);
        // Closing the dialog hides it without disposing it, so lines written later still reach it
        // and Show brings it back.
        Dialog(log).Close();
        Assert.False(log.Visible);
        Assert.False(Dialog(log).IsDisposed);
        log.WriteLog("after", 1);
        log.Show();
        Assert.True(log.Visible);
        Assert.Contains("[after] 1", Dialog(log).richTextBox1.Text);
        log.Hide();
        Assert.False(log.Visible);
    }
}
