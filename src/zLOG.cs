/*
 * Shows timestamped log lines in a read-only window and writes them to the console. zLOG owns one
 * zDlgLog and passes each formatted line to logger, which picks the outputs from a LogTo value and
 * appends to the window's text box through InvokeIfRequired. Closing the window only hides it, so
 * the same instance keeps collecting lines and can be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

public class zDlgLog : Form
{
    private System.ComponentModel.IContainer components;
    public RichTextBox richTextBox1;

    public zDlgLog()
    {
        InitializeComponent();
    }

    private void Form_Load(object sender, EventArgs e)
    {
    }

    private void Form_Shown(object sender, EventArgs e)
    {
        // Shown fires only on the first display, so this line is written once per dialog.
        richTextBox1.AppendText("Application starts ..." + Environment.NewLine);
    }

    private void Form_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only a close by the user becomes a hide; other reasons, such as the application exiting,
        // let the form close normally.
        switch (e.CloseReason)
        {
            case CloseReason.UserClosing:
                Hide();
                e.Cancel = true;
                break;
        }
    }

    private void Form_FormClosed(object sender, FormClosedEventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        richTextBox1 = new RichTextBox();
        SuspendLayout();
        // 
        // richTextBox1
        // 
        richTextBox1.BackColor = Color.FromArgb(32, 32, 0);
        richTextBox1.Cursor = Cursors.Arrow;
        richTextBox1.Dock = DockStyle.Fill;
        richTextBox1.ForeColor = Color.Silver;
        richTextBox1.Location = new System.Drawing.Point(0, 0);
        richTextBox1.Name = "richTextBox1";
        richTextBox1.ReadOnly = true;
        richTextBox1.Size = new System.Drawing.Size(784, 761);
        richTextBox1.TabIndex = 0;
        richTextBox1.Tag = "XC";
        richTextBox1.Text = "";
        
        // 
        // dlgLog2
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(784, 761);
        Controls.Add(richTextBox1);
        Font = new Font("맑은 고딕", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
        Margin = new Padding(3, 4, 3, 4);
        Name = "dlgLog2";
        Tag = "XC";
        Text = "Log View";
        FormClosing += new FormClosingEventHandler(Form_FormClosing);
        FormClosed += new FormClosedEventHandler(Form_FormClosed);
        Load += new EventHandler(Form_Load);
        Shown += new EventHandler(Form_Shown);
        ResumeLayout(false);
    }
}

public class zLOG
{
    private enum LogTo
    {
        none,
        console,
        view,
        both
    }

    private readonly zDlgLog dlg;
    public bool Visible { get { return dlg.Visible; } }
	
    public zLOG()
    {
        dlg = new zDlgLog();

        // Showing and then hiding at once creates the dialog's window handle before any logging,
        // and the dialog stays hidden until the caller shows it.
        Show();
        Hide();
    }

    public void Show(IWin32Window owner)
    {
        dlg.Show(owner);
    }
    public void Show()
    {
        dlg.Show();
    }
    public void Hide()
    {
        dlg.Hide();
    }

    private void logger(string log, LogTo logto)
    {
        bool doConsole = false;
        bool doView = false;

        switch (logto)
        {
            case LogTo.none:
                break;
            case LogTo.console:
                doConsole = true;
                doView = false;
                break;
            case LogTo.view:
                doConsole = false;
                doView = true;
                break;
            case LogTo.both:
                doConsole = true;
                doView = true;
                break;
        }

        if (doConsole) Console.WriteLine(log);
        if (doView)
        {
            // Any exception from appending to the window is discarded; by then the console line
            // has already been written.
            try
            {
                dlg.richTextBox1.InvokeIfRequired(c =>
                {
                    c.AppendText(log + Environment.NewLine);
                });
            }
            catch { }
        }
    }
    public void WriteLog<T>(string title, T content)
    {
        // Produces lines like "[09:15:02.007] [Net] 5": the time of day to the millisecond, the
        // title in brackets, then content as text.
        string log = $"[{DateTime.Now:HH:mm:ss.fff}] [{title}] {content}";

        logger(log, LogTo.both);
    }
    public void WriteLog<T>(string title1, string title2, T content)
    {
        string log = $"[{DateTime.Now:HH:mm:ss.fff}] [{title1}]→[{title2}] {content}";

        logger(log, LogTo.both);
    }
    /// <summary>
    /// A string content selects this non-generic overload over the generic one, so its leading and
    /// trailing whitespace is trimmed.
    /// </summary>
    public void WriteLog(string title1, string title2, string content)
    {
        string log = $"[{DateTime.Now:HH:mm:ss.fff}] [{title1}]→[{title2}] {content.Trim()}";

        logger(log, LogTo.both);
    }
    public void WriteLog(string title1, string title2, int content1, string content2)
    {
        string log = $"[{DateTime.Now:HH:mm:ss.fff}] [{title1}]→[{title2}] {content1} → {content2}";

        logger(log, LogTo.both);
    }
    public void WriteLog(string title1, string title2, System.Net.IPAddress content1, int content2)
    {
        string log = $"[{DateTime.Now:HH:mm:ss.fff}] [{title1}]→[{title2}] {content1}:{content2}";

        logger(log, LogTo.both);
    }
    public void WriteLog<T>(string title1, string title2, System.Net.IPAddress content1, int content2, T content3)
    {
        string log = $"[{DateTime.Now:HH:mm:ss.fff}] [{title1}]→[{title2}] {content1}:{content2} → {content3}";

        logger(log, LogTo.both);
    }

    public void WriteByteLog(string title1, string title2, byte[] content)
    {
        string log = $"[{DateTime.Now:HH:mm:ss.fff}] [{title1}]→[{title2}] {BitConverter.ToString(content)}";

        logger(log, LogTo.both);
    }

    /// <summary>
    /// Writes only to the console, never to the window: sep repeated count times, so "=" and 3 give
    /// "===", and a count of 0 prints an empty line.
    /// </summary>
    public void WriteSeparator(string sep, int count)
    {
        StringBuilder str_sep = new StringBuilder();
        for (int i = 0; i < count; i++) str_sep.Append(sep);

        Console.WriteLine("{0}", str_sep.ToString());
    }
}
