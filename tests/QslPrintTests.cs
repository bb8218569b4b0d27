/*
 * xUnit tests that run the real QslPrint main window and its Layout dialog in process, checking
 * results both in the controls and in the program's key under the current user. Parallelism is off
 * for the assembly because every test clears and rewrites that one key. Start opens the window,
 * Find and Settings reach its controls and private RegInfo, and Value reads stored values back.
 * Click is the way through modal dialogs: it presses a button and hands each form that opens, in
 * order, to a step that fills and closes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QslPrint.Tests
{
  // drives the real main window under Xvfb, with the real registry
  public class QslPrintTests : IDisposable
  {
    /// <summary>
    /// This is the full hive path for Registry.GetValue and SetValue; the constructor deletes the
    /// same key by its path under CurrentUser, so the two must name the same key.
    /// </summary>
    const string Root = @"HKEY_CURRENT_USER\SOFTWARE\ZALMETRO\QslPrint";
    QslPrint window;

    public QslPrintTests()
    {
      // each test starts from an empty program key, in the program's folder
      Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\ZALMETRO\QslPrint", false);
      // Relative names resolve against this folder, as with Path.GetFullPath("sample.jpg") in the
      // migration test.
      Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
    }

    public void Dispose()
    {
      if (window != null) window.Dispose();
    }

    void Start()
    {
      window = new QslPrint();
      window.Show();
      // This pumps queued window messages once, so the work set off by showing has run before a
      // test looks.
      Application.DoEvents();
    }

    T Find<T>(string name, Form form = null) where T : Control
    {
      // The search covers child controls at every depth and defaults to the main window; a missing
      // name throws on the index rather than giving null.
      return (T)(form ?? window).Controls.Find(name, true)[0];
    }

    RegInfo Settings()
    {
      // If the private regInfo field is renamed, GetField returns null and this throws.
      return (RegInfo)typeof(QslPrint).GetField("regInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
    }

    static object Value(string layout, string name)
    {
      // Registry.GetValue gives null for a missing value and for a missing key alike; a null
      // layout reads the program key itself.
      return Registry.GetValue(Root + (layout == null ? "" : @"\" + layout), name, null);
    }

    // clicks a button; each modal form it opens is handed to the next step, in turn, each step
    // with its own timer, as a timer does not tick again while its step waits on a nested form
    static void Click(Button button, params Action<Form>[] steps)
    {
      List<Form> seen = new List<Form>();
      List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();
      foreach (Action<Form> step in steps)
      {
        // This is the step's place in the order: its timer acts only once exactly that many forms
        // have been taken, so steps run one after another though all timers tick together.
        int turn = timers.Count;
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 200;
        timer.Tick += (s, e) =>
        {
          // The main window is shown with Show, not ShowDialog, so it is never Modal and never
          // picked up.
          Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !seen.Contains(f));
          if (form == null || seen.Count != turn) return;
          seen.Add(form);
          step(form);
        };
        timer.Start();
        timers.Add(timer);
      }
      // This blocks while an opened dialog runs its own message loop; the timers tick inside it,
      // and the call returns after the last dialog closes. With no steps, a dialog that opens is
      // never closed and the test waits forever.
      button.PerformClick();
      timers.ForEach(timer => timer.Dispose());
      // The assertion fails when a step never got a form, such as an expected message box that did
      // not appear.
      Assert.Equal(steps.Length, seen.Count);
    }

    // a step that keeps a message box's text and closes it
    static Action<Form> Message(List<string> said)
    {
      return form =>
      {
        // This rests on the Windows Forms implementation in use having a private msgbox_text field
        // on its message box form.
        said.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
        form.Close();
      };
    }

    string[] Listed()
    {
      // Names are lowercased because the stored list may hold a name in another case than it was
      // given in.
      return Find<ComboBox>("LayoutList").Items.Cast<string>().Select(s => s.ToLower()).ToArray();
    }

    [Fact]
    public void FirstRunWritesDefaultAndListsIt()
    {
      Start();

      Assert.Equal("QSL Printer", window.Text);
      Assert.NotNull(window.Icon);
      Assert.Equal("default", ((string)Value(null, "Layout")).ToLower());
      Assert.Equal("550", Value("Default", "CardWidth"));
      Assert.Equal("sample.jpg", Value("Default", "Background"));
      Assert.Equal(new[] { "default" }, Listed());
      Assert.Equal("default", Find<ComboBox>("LayoutList").Text.ToLower());

      // the preview is painted through the form's own paint graphics: its frame lies below the list
      using (Bitmap shot = new Bitmap(window.Width, window.Height))
      {
        window.DrawToBitmap(shot, new Rectangle(0, 0, shot.Width, shot.Height));
        // DrawToBitmap captures the whole window, border and title bar included, so the client
        // point goes to screen coordinates and is then made relative to the window's corner.
        Point frame = window.PointToScreen(new Point(20, Find<ComboBox>("LayoutList").Bottom + 40));
        Assert.Equal(SystemColors.ActiveBorder.ToArgb(), shot.GetPixel(frame.X - window.Left, frame.Y - window.Top).ToArgb());
      }
    }

    [Fact]
    public void OldFlatSettingsMoveIntoMainAtStart()
    {
      string background = Path.GetFullPath("sample.jpg");
      // This is a flat height in inches: 3.5 must come out as 350 hundredths of an inch in Main.
      Registry.SetValue(Root, "CardHeight", "3.5");
      Registry.SetValue(Root, "CallLeft", "150");
      Registry.SetValue(Root, "FontName", "Serif");
      Registry.SetValue(Root, "FontSize", "12");
      Registry.SetValue(Root, "Background", background);

      Start();

      Assert.Equal("main", ((string)Value(null, "Layout")).ToLower());
      Assert.NotNull(Value(null, "Version"));
      foreach (string name in new[] { "CardHeight", "CardWidth", "CallLeft", "FontName", "FontSize", "Background" })
        Assert.Null(Value(null, name));
      Assert.Equal(350, int.Parse(Value("Main", "CardHeight").ToString()));
      Assert.Equal(550, int.Parse(Value("Main", "CardWidth").ToString()));
      // Main's numbers are compared as integers and Default's as strings, pinning the kind of
      // value each is stored as.
      Assert.Equal(150, Value("Main", "CallLeft"));
      // The one flat font setting is copied into all six per-field slots.
      Assert.Equal(Enumerable.Repeat("Serif", 6), (string[])Value("Main", "FontNames"));
      Assert.Equal(Enumerable.Repeat("12", 6), (string[])Value("Main", "FontSizes"));
      Assert.Equal(background, Value("Main", "Background"));
      Assert.Equal("350", Value("Default", "CardHeight"));
      Assert.Equal("32", Value("Default", "CallTop"));
      Assert.Equal("sample.jpg", Value("Default", "Background"));
      Assert.Equal("main", Find<ComboBox>("LayoutList").Text.ToLower());
    }

    [Fact]
    public void ManualEntryAddsRowsAndClearsForTheNext()
    {
      Start();
      foreach (string call in new[] { "w1abc", "k2xy" })
      {
        Find<TextBox>("CallE").Text = call;
        Find<TextBox>("DateE").Text = "2026-12-13";
        Find<TextBox>("TimeE").Text = "1200";
        Find<TextBox>("FreqE").Text = "14.074 mhz";
        Find<TextBox>("ModeE").Text = "ft8";
        Find<TextBox>("NoteE").Text = "tnx";
        // leaving each box in turn
        foreach (string box in new[] { "CallE", "FreqE", "ModeE", "NoteE" })
        {
          // Moving focus away raises each box's leave handling; the expected row shows call,
          // frequency and mode upper-cased and the note as typed.
          Find<TextBox>(box).Focus();
          Application.DoEvents();
        }
        Find<Button>("ManualEnter").PerformClick();

        // Call, time and note are cleared after each entry while the date is kept.
        Assert.Equal("", Find<TextBox>("CallE").Text);
        Assert.Equal("", Find<TextBox>("TimeE").Text);
        Assert.Equal("", Find<TextBox>("NoteE").Text);
        Assert.Equal("2026-12-13", Find<TextBox>("DateE").Text);
      }

      ListView list = Find<ListView>("QsoList");
      Assert.Equal(2, list.Items.Count);
      Assert.Equal(new[] { "W1ABC", "2026-12-13", "1200", "14.074 MHZ", "FT8", "tnx" },
        list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
      Assert.Equal("K2XY", list.Items[1].Text);
    }

    [Fact]
    public void AdifImportAddsOneRowPerRecord()
    {
      string file = Path.GetTempFileName();
      // Text before <EOH> is header; each length counts the characters that follow, and a type
      // suffix such as :D is accepted.
      File.WriteAllText(file, "QSL log <ADIF_VER:5>3.1.0 <EOH>\n" +
        "<CALL:5>W1ABC<QSO_DATE:8:D>20261201<TIME_ON:4>1200<FREQ:6>14.074<MODE:3>FT8<RST_SENT:3>-10<EOR>\n" +
        "<CALL:4>K2XY<QSO_DATE:8>20261202<TIME_ON:6>130500<FREQ:5>7.074<MODE:2>CW<EOR>\n");
      Start();
      Find<TextBox>("Filename").Text = file;

      // With no steps, the import must finish without any dialog.
      Click(Find<Button>("AutoEnter"));

      ListView list = Find<ListView>("QsoList");
      Assert.Equal(2, list.Items.Count);
      // RST_SENT becomes a sixth column "RST: -10"; the second record has none and has five
      // columns.
      Assert.Equal(new[] { "W1ABC", "20261201", "1200", "14.074", "FT8", "RST: -10" },
        list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
      Assert.Equal(new[] { "K2XY", "20261202", "130500", "7.074", "CW" },
        list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
    }

    [Fact]
    public void AdifImportReportsWhatItCannotRead()
    {
      string file = Path.GetTempFileName();
      List<string> said = new List<string>();
      Start();
      Find<TextBox>("Filename").Text = file;

      // no header end: nothing is read
      File.WriteAllText(file, "<CALL:5>W1ABC<QSO_DATE:8>20261201<TIME_ON:4>1200<FREQ:6>14.074<MODE:3>FT8<EOR>");
      Click(Find<Button>("AutoEnter"), Message(said));
      Assert.Equal(new[] { "No records found." }, said);
      Assert.Empty(Find<ListView>("QsoList").Items);

      // a record without a mode, or with a length that is no number, is skipped; the good one is added
      File.WriteAllText(file, "<EOH> <CALL:4>K2XY<QSO_DATE:8>20261202<TIME_ON:4>1300<FREQ:5>7.074<EOR>" +
        "<CALL:x>K2XY<QSO_DATE:8>20261202<TIME_ON:4>1300<FREQ:5>7.074<MODE:2>CW<EOR>" +
        "<CALL:5>W1ABC<QSO_DATE:8>20261201<TIME_ON:4>1200<FREQ:6>14.074<MODE:3>FT8<EOR>");
      // said keeps the first part's message, so the expected list holds all three in order.
      Click(Find<Button>("AutoEnter"), Message(said), Message(said));
      Assert.Equal(new[] { "No records found.", "Unreadable Record", "Unreadable Record" }, said);
      Assert.Equal("W1ABC", Find<ListView>("QsoList").Items.Cast<ListViewItem>().Single().Text);
    }

    [Fact]
    public void ChoosingALayoutMakesItActiveAndLoadsIt()
    {
      // The second layout is stored through a separate RegInfo before the window starts.
      RegInfo second = new RegInfo();
      second.ReadRegistry();
      second.X[0] = 200;
      second.CardWidth = 600;
      second.AddLayout("Second");
      Start();
      ComboBox layouts = Find<ComboBox>("LayoutList");

      // a name typed in that no layout has changes nothing
      layouts.Text = "Sec";
      Assert.Equal("default", ((string)Value(null, "Layout")).ToLower());

      layouts.SelectedItem = layouts.Items.Cast<string>().Single(s => s.ToLower() == "second");
      Application.DoEvents();

      Assert.Equal("second", ((string)Value(null, "Layout")).ToLower());
      Assert.Equal(200, Settings().X[0]);
      Assert.Equal(600, Settings().CardWidth);
    }

    [Fact]
    public void ConfigureLayoutSavesAddsAndDeletes()
    {
      Start();
      Button configure = Find<Button>("ConfigureLayout");

      // a field's position and the card size, saved by OK
      Click(configure, dialog =>
      {
        // Index 2 is Time, so the position lands in TimeLeft and TimeTop.
        Find<ComboBox>("FieldList", dialog).SelectedIndex = 2;
        Find<NumericUpDown>("FieldX", dialog).Value = 140;
        Find<NumericUpDown>("FieldY", dialog).Value = 110;
        Find<NumericUpDown>("CardWidthE", dialog).Value = 600;
        Find<Button>("OK", dialog).PerformClick();
      });
      Assert.Equal(140, Value("Default", "TimeLeft"));
      Assert.Equal(110, Value("Default", "TimeTop"));
      Assert.Equal(600, Value("Default", "CardWidth"));

      // added under a name, the list holds it
      Click(configure, dialog =>
      {
        Find<TextBox>("LayoutName", dialog).Text = "Second";
        Find<Button>("Add", dialog).PerformClick();
        Find<Button>("OK", dialog).PerformClick();
      });
      // The new layout starts from the settings active when Add was pressed.
      Assert.Equal(140, Value("Second", "TimeLeft"));
      Assert.Equal(new[] { "default", "second" }, Listed());

      // deleted, Default is active again and can't be deleted
      bool deletable = true;
      Click(configure, dialog =>
      {
        Find<Button>("Delete", dialog).PerformClick();
        // This is read after Delete: Default is active again, and ShowSettings has disabled the
        // button.
        deletable = Find<Button>("Delete", dialog).Enabled;
        Find<Button>("Cancel", dialog).PerformClick();
      });
      Assert.False(deletable);
      // The deletion holds even though the dialog closes by Cancel.
      Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZALMETRO\QslPrint\Second"));
      Assert.Equal(new[] { "default" }, Listed());
      Assert.Equal("default", ((string)Value(null, "Layout")).ToLower());

      // an empty name adds nothing
      List<string> said = new List<string>();
      // The first step is the Layout dialog and the second the message box that Add opens inside
      // it; the first step's timer is busy in its step, so the box needs its own.
      Click(configure, dialog =>
      {
        Find<Button>("Add", dialog).PerformClick();
        Find<Button>("Cancel", dialog).PerformClick();
      }, Message(said));
      Assert.Equal(new[] { "Enter a name for the new layout." }, said);
      Assert.Equal(new[] { "default" }, Listed());
    }

    [Fact]
    public void PrintSendsOneCardPerRowToThePdfQueue()
    {
      string pdfs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
      Directory.CreateDirectory(pdfs);
      // The start is set one second back so a file written in the starting second still counts as
      // new.
      DateTime before = DateTime.Now.AddSeconds(-1);
      Start();
      foreach (string call in new[] { "W1ABC", "K2XY" })
      {
        Find<TextBox>("CallE").Text = call;
        Find<Button>("ManualEnter").PerformClick();
      }

      Click(Find<Button>("Print"), dialog => ((IButtonControl)dialog.AcceptButton).PerformClick());

      Assert.Empty(Find<ListView>("QsoList").Items);
      string[] cards = new string[0];
      for (int wait = 0; wait < 60 && cards.Length < 2; wait++)
      {
        Thread.Sleep(1000);
        cards = Directory.GetFiles(pdfs, "*.pdf").Where(f => File.GetLastWriteTime(f) > before).ToArray();
      }
      Assert.Equal(2, cards.Length);
      foreach (string card in cards)
      {
        Process info = Process.Start(new ProcessStartInfo("pdfinfo", card) { RedirectStandardOutput = true, UseShellExecute = false });
        string text = info.StandardOutput.ReadToEnd();
        Assert.Contains("Pages:           1", text);
        // 396 by 252 points is 5.5 by 3.5 inches at 72 points to the inch, the Default card of 550
        // by 350 hundredths of an inch.
        Assert.Contains("Page size:       396 x 252 pts", text);
      }
    }
  }
}
