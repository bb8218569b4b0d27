/*
 * Collects contact records into a list view, either typed into the manual fields or read from an
 * ADIF file, and prints each one on a card-sized page over a background image. Layout settings
 * such as the background path, card size, field positions, fonts and colours come from regInfo,
 * which is read at construction and read again whenever the layout changes. UpdateScreen scales
 * the background to fit the window and stores the scale in factor, which the Paint handler needs
 * before it draws the preview. Printing copies the first row into qsl, prints one page through
 * PrintOneQSL, removes that row, and repeats until the list is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;

namespace QslPrint
{
  public class QslPrint : Form
  {

    /// <summary>
    /// Texts of the row being printed, in column order Call, Date, Time, Frequency, Mode, Note;
    /// PrintOneQSL draws entry i with layout field i.
    /// </summary>
    private string[] qsl = new string[6];
    /// <summary>
    /// Scale from the full background to the on-screen preview; it stays 0 until UpdateScreen runs,
    /// and Paint draws nothing while it is 0.
    /// </summary>
    private float factor;

    /// <summary>
    /// BK is the full-size background and BKScaled its preview copy; UpdateScreen disposes and
    /// replaces both.
    /// </summary>
    Bitmap BK, BKScaled;
    private IContainer components;
    private ListView QsoList;
    private ColumnHeader Call;
    private ColumnHeader Date;
    private ColumnHeader Time;
    private ColumnHeader Mode;
    private ColumnHeader Note;
    private Button Print;
    private GroupBox ManualGroup;
    private Label label8;
    private Label label9;
    private Label label10;
    private Label label11;
    private Label label12;
    private Label label13;
    private TextBox CallE;
    private Button ManualEnter;
    private TextBox DateE;
    private TextBox NoteE;
    private TextBox TimeE;
    private TextBox ModeE;
    private TextBox FreqE;
    private GroupBox AutoEntry;
    private Button AutoEnter;
    private Label label14;
    private Button Browse;
    private TextBox Filename;
    private ColumnHeader Freq;
    private ComboBox LayoutList;
    private Label label1;
    private Button ConfigureLayout;

    private RegInfo regInfo = new RegInfo();

    public QslPrint()
    {
      // Settings are read before the controls are built, so regInfo is filled by the time Shown
      // lists the layouts.
      regInfo.ReadRegistry();
      InitializeComponent();
    }

    private void QslPrint_Shown(object sender, EventArgs e)
    {
      // fill the layout list

      for (Int32 index = 0; index < regInfo.Layouts.Length; index++)
        LayoutList.Items.Add(regInfo.Layouts[index]);

      // Runs after the list is filled, so the layout name UpdateScreen puts into LayoutList.Text
      // is one of the listed items.
      UpdateScreen();
     }

    private void UpdateScreen()
    {
    
      // load the background

      if (BK != null) BK.Dispose();
      BK = new Bitmap(regInfo.Background);

      // determine the scaling factor so that it fits on the screen

      Single vHeight =  this.ClientRectangle.Height -
        LayoutList.Bottom - 30;
      // The preview gets the space below the layout box, less 30, and left of the Configure
      // button, less 20. With the designer sizes that is 260 wide by 130 high.
      Single vWidth = ConfigureLayout.Left - 20;
      // Setting the text can raise TextChanged, which is handled by LayoutList_TextChanged.
      LayoutList.Text = regInfo.Layout;

      Single Factor1 = vWidth / BK.Width;
      Single Factor2 = vHeight / BK.Height;

      factor = Factor1;
      // The smaller ratio is kept so both sides fit. A 1000x600 background in 260x130 gives 0.26
      // and about 0.2167, so factor is about 0.2167 and the preview is 216x130.
      if (Factor2 < Factor1) factor = Factor2;

      // create the scaled bitmap

      if (BKScaled != null) BKScaled.Dispose();
      BKScaled = new Bitmap(BK, new Size(
        (Int32)(BK.Width * factor), (Int32)(BK.Height * factor)));

    }

    private void LayoutList_TextChanged(object sender, EventArgs e)
    {
      // The choice is written first, then read back, so the background and field settings match
      // the new layout before the redraw. Text typed in that names no listed layout is not taken.
      if (LayoutList.FindStringExact(LayoutList.Text) < 0) return;
      regInfo.WriteLayout(LayoutList.Text);
      regInfo.ReadRegistry();
      UpdateScreen();
      Invalidate();
    }

    private void ConfigureLayout_Click(object sender, EventArgs e)
    {
      String current = regInfo.Layout;
      // The dialog gets regInfo by reference and may change its fields, including the current
      // layout.
      Layout mySetLayout = new Layout(ref regInfo);

      if (mySetLayout.ShowDialog() == DialogResult.OK)
      {
        // Changes are saved only when the dialog ends with OK.
        regInfo.WriteRegistry();
        BK = new Bitmap(regInfo.Background);
        UpdateScreen();
        Invalidate();
      }

      // This compares against the name captured before the dialog. If the layout changed, the list
      // is rebuilt even on Cancel.
      if (regInfo.Layout != current)
      {
        LayoutList.Items.Clear();

        for (Int32 index = 0; index < regInfo.Layouts.Length; index++)
          LayoutList.Items.Add(regInfo.Layouts[index]);

        // Once the name is listed, this raises TextChanged, which writes it, reads it back and
        // redraws.
        LayoutList.Text = regInfo.Layout;
      }
    }

    private void CallE_Leave(object sender, EventArgs e)
    {
      // force the call to uppercase

      CallE.Text = CallE.Text.ToUpper();
    }

    private void ModeE_Leave(object sender, EventArgs e)
    {
      // force the mode to uppercase

      ModeE.Text = ModeE.Text.ToUpper();
    }

    private void FreqE_Leave(object sender, EventArgs e)
    {
      // force the frequency to uppercase
    
      FreqE.Text = FreqE.Text.ToUpper();
    }

    private void ManualEnter_Click(object sender, EventArgs e)
    {
      // get the inputs

      ListViewItem newEntry = new ListViewItem(CallE.Text);

      newEntry.SubItems.Add(DateE.Text);
      newEntry.SubItems.Add(TimeE.Text);
      newEntry.SubItems.Add(FreqE.Text);
      newEntry.SubItems.Add(ModeE.Text);
      newEntry.SubItems.Add(NoteE.Text);

      QsoList.Items.Add(newEntry);

      // clear out the manual inputs
      TimeE.Text = "";
      NoteE.Text = "";
      CallE.Text = "";
      CallE.Focus();

    }

    private void Browse_Click(object sender, EventArgs e)
    {

      // allow the user to select a file

      OpenFileDialog OpenFile = new OpenFileDialog();

      // The first filter, ADIF, is the one shown at start because FilterIndex counts from 1.
      OpenFile.Filter = "ADIF files (*.adi)|*.adi|All files (*.*)|*.*";
      OpenFile.FilterIndex = 1;
      OpenFile.RestoreDirectory = true;

      if (OpenFile.ShowDialog() == DialogResult.OK)
      {
        Filename.Text = OpenFile.FileName;
      }
    }

    private void AutoEnter_Click(object sender, EventArgs e)
    {
      Int32 i;

      // read the file

      String rec = System.IO.File.ReadAllText(Filename.Text);

      // get rid of the header

      i = rec.IndexOf("<eoh>");
      // The header marker is matched only in all-lowercase or all-uppercase form.
      if (i < 0) i = rec.IndexOf("<EOH>");
      // Five is the length of the header marker, so the text from here on starts just past it.
      if (i > 0) rec = rec.Substring(i + 5);

      // A file with no header marker yields no records at all.
      if (i < 0)
      {
        MessageBox.Show("No records found.");
        return;
      }

      // get first record

      do
      {
        // Each pass cuts off the text before the next <eor> as one record and drops the tag. The
        // loop ends when no <eor> remains, so text after the last one is never read.
        i = rec.IndexOf("<eor>");
        if (i < 0) i = rec.IndexOf("<EOR>");

        if (i >= 0)
        {

          String oneRec = rec.Substring(0, i);
          rec = rec.Substring(i + 5);

          // a length that is no number, or runs past the record, makes it unreadable
          try { ProcessAdifRecord(oneRec); }
          catch (SystemException) { MessageBox.Show("Unreadable Record"); }
        }

      } while (i > 0);

    }

    /// <summary>
    /// Finds the CALL, QSO_DATE, TIME_ON, FREQ and MODE fields by tag and takes as many characters
    /// as each one's length says. If any of them is missing, a message is shown and nothing is
    /// added. RST_SENT is optional and becomes the note column.
    /// </summary>
    void ProcessAdifRecord(String rec)
    {
      Int32 i;
      Int32 j;

      //get Call Sign

      i = rec.IndexOf("<CALL");
      if (i < 0) i = rec.IndexOf("<call");

      if (i < 0)
      {
        MessageBox.Show("Unreadable Record");
        return;
      }

      // i + 6 is just past "<CALL:". For "<CALL:5>W1ABC" the digits between there and '>' give 5,
      // and the next 5 characters, W1ABC, are taken. A data type after the length, as in
      // "<CALL:5:S>", is dropped.
      j = rec.IndexOf(">", i + 6);
      if (j < 0)
      {
        MessageBox.Show("Unreadable Record");
        return;
      }
      
      ListViewItem newEntry = new ListViewItem(
        rec.Substring(j + 1, Int32.Parse(rec.Substring(i + 6, j - i - 6).Split(':')[0])));

      // Now get date

      i = rec.IndexOf("<QSO_DATE");
      if (i < 0) i = rec.IndexOf("<qso_date");

      if (i < 0)
      {
        MessageBox.Show("Unreadable Record");
        return;
      }

      // Ten is the length of "<QSO_DATE:", so the length digits start here.
      j = rec.IndexOf(">", i + 10);
      if (j < 0)
      {
        MessageBox.Show("Unreadable Record");
        return;
      }

      newEntry.SubItems.Add(
        rec.Substring(j + 1, Int32.Parse(rec.Substring(i + 10, j - i - 10).Split(':')[0])));

      // Now get time

      i = rec.IndexOf("<TIME_ON");
      if (i < 0) i = rec.IndexOf("<time_on");

      if (i < 0)
      {
        MessageBox.Show("Unreadable Record");
        return;
      }

      // Nine is the length of "<TIME_ON:".
      j = rec.IndexOf(">", i + 9);
      if (j < 0)
      {
        MessageBox.Show("Unreadable Record");
        return;
      }

      newEntry.SubItems.Add(
      rec.Substring(j + 1, Int32.Parse(rec.Substring(i + 9, j - i - 9).Split(':')[0])));

      // Now get frequency

      i = rec.IndexOf("<FREQ");
      if (i < 0) i = rec.IndexOf("<freq");

      if (i < 0)
      {
        MessageBox.Show("Unreadable Record");
        return;
      }

      j = rec.IndexOf(">", i + 6);
      if (j < 0)
      {
        MessageBox.Show("Unreadable Record");
        return;
      }

      newEntry.SubItems.Add(
      rec.Substring(j + 1, Int32.Parse(rec.Substring(i + 6, j - i - 6).Split(':')[0])));

      // Now get mode

      i = rec.IndexOf("<MODE");
      if (i < 0) i = rec.IndexOf("<mode");

      if (i < 0)
      {
        MessageBox.Show("Unreadable Record");
        return;
      }

      j = rec.IndexOf(">", i + 6);
      if (j < 0)
      {
        MessageBox.Show("Unreadable Record");
        return;
      }

      newEntry.SubItems.Add(
      rec.Substring(j + 1, Int32.Parse(rec.Substring(i + 6, j - i - 6).Split(':')[0])));

      // Now get note out of rst

      i = rec.IndexOf("<RST_SENT");
      if (i < 0) i = rec.IndexOf("<rst_sent");

      // With no RST_SENT the row has only five columns, and the print copy leaves the note blank.
      if (i >= 0)
      {
      j = rec.IndexOf(">", i + 10);
        if (j < 0)
        {
          MessageBox.Show("Unreadable Record");
          return;
        }

        // "<RST_SENT:" is also ten characters long.
        newEntry.SubItems.Add("RST: " +
        rec.Substring(j + 1, Int32.Parse(rec.Substring(i + 10, j - i - 10).Split(':')[0])));
      }

      // add to the list

      QsoList.Items.Add(newEntry);
    }

    private void Print_Click(object sender, EventArgs e)
    {
      // setup for printing one page

      PrintDocument pd = new PrintDocument();
      pd.PrintPage += new PrintPageEventHandler(PrintOneQSL);

      // open the dialog box - if they cancel, abort

      PrintDialog Dialog = new PrintDialog();
      Dialog.ShowHelp = false;

      // On Cancel nothing is printed and the list is kept.
      if (Dialog.ShowDialog().Equals(DialogResult.Cancel)) return;
      pd.PrinterSettings = Dialog.PrinterSettings;

      // setup some operational flags

      pd.DefaultPageSettings.Color = true;

      // remove the margins

      pd.DefaultPageSettings.Margins.Left = 0;
      pd.DefaultPageSettings.Margins.Right = 0;
      pd.DefaultPageSettings.Margins.Top = 0;
      pd.DefaultPageSettings.Margins.Bottom = 0;

      // set the page size to match the card size

      pd.DefaultPageSettings.PaperSize = new PaperSize("Custom",
        regInfo.CardWidth, regInfo.CardHeight);

      // process all of the printing selected

      while (QsoList.Items.Count > 0)
      {
        //copy the QSL Data

        for (Int32 i = 0; i < 6; i++)
        {
          // A row with fewer than six columns gets empty strings for the rest, so old text is not
          // carried over from the previous card.
          qsl[i] = i < QsoList.Items[0].SubItems.Count ?
            QsoList.Items[0].SubItems[i].Text : "";
        }

        // print the card and remove from printig list

        pd.Print();
        // The row is removed only after its print call returns.
        QsoList.Items.RemoveAt(0);
      }
    }

    private void PrintOneQSL(object sender, PrintPageEventArgs ev)
    {
      // get background image

      Single Factor = 0.96f;     // do hard adjustment for button boarder
      // The background is loaded from file again for each page and disposed at the end.
      Image Background = Image.FromFile(regInfo.Background);

      // draw the background

      Point BackgroundStart = new Point(0,0);
      ev.Graphics.DrawImage(Background, BackgroundStart);

      // add each field

      for (Int32 i = 0; i < 6; i++)
      {
        // Positions are scaled and rounded up. X = 100 gives 96, and X = 101 gives 96.96, which
        // becomes 97.
        Point Start = new Point(
        (Int32)Math.Ceiling(Factor * regInfo.X[i]),
        (Int32)Math.Ceiling(Factor * regInfo.Y[i]));

        FontStyle Style = FontStyle.Regular;

        // The style text is searched for the words, so a value holding both gives bold italic.
        if (regInfo.FontStyles[i].Contains("Italic")) 
          Style |= FontStyle.Italic;
        if (regInfo.FontStyles[i].Contains("Bold"))
          Style |= FontStyle.Bold;

        Font QslFont = new Font(regInfo.FontNames[i],
          float.Parse(regInfo.FontSizes[i]), Style);

        // The colour is hex ARGB. "FF0000FF" gives opaque blue, while "0000FF" has alpha 0 and
        // draws nothing visible.
        Brush QslBrush = new SolidBrush(Color.FromArgb(
          Int32.Parse(regInfo.Colors[i], System.Globalization.NumberStyles.HexNumber)));

        ev.Graphics.DrawString(qsl[i], QslFont, QslBrush, Start);
        QslFont.Dispose();
        QslBrush.Dispose();
      }
      Background.Dispose();
    }

    private void QslPrint_Paint(object sender, PaintEventArgs e)
    {
      // return if no background image

      if (factor == 0) return;

      // build the screen location

      Point screenLocation = new Point(20,LayoutList.Bottom+10);

      Graphics canvas = e.Graphics;

      // display the rectangle and bitmap

      canvas.DrawImage(BKScaled, screenLocation);

      // The border is drawn after the image so that it stays on top.
      canvas.DrawRectangle(SystemPens.ActiveBorder, screenLocation.X, screenLocation.Y,
        BKScaled.Width, BKScaled.Height);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
       components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// The list columns are added in the order Call, Date, Time, Frequency, Mode, Note. The entry
    /// methods and the qsl copy depend on this order.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(QslPrint));
      QsoList = new ListView();
      Call = new ColumnHeader();
      Date = new ColumnHeader();
      Time = new ColumnHeader();
      Freq = new ColumnHeader();
      Mode = new ColumnHeader();
      Note = new ColumnHeader();
      Print = new Button();
      ManualGroup = new GroupBox();
      label8 = new Label();
      label9 = new Label();
      label10 = new Label();
      label11 = new Label();
      label12 = new Label();
      label13 = new Label();
      CallE = new TextBox();
      ManualEnter = new Button();
      DateE = new TextBox();
      NoteE = new TextBox();
      TimeE = new TextBox();
      ModeE = new TextBox();
      FreqE = new TextBox();
      AutoEntry = new GroupBox();
      AutoEnter = new Button();
      label14 = new Label();
      Browse = new Button();
      Filename = new TextBox();
      LayoutList = new ComboBox();
      label1 = new Label();
      ConfigureLayout = new Button();
      ManualGroup.SuspendLayout();
      AutoEntry.SuspendLayout();
      SuspendLayout();
      // 
      // QsoList
      // 
      QsoList.Columns.AddRange(new ColumnHeader[] {
            Call,
            Date,
            Time,
            Freq,
            Mode,
            Note});
      QsoList.HideSelection = false;
      QsoList.Location = new System.Drawing.Point(40, 19);
      QsoList.Margin = new Padding(2, 2, 2, 2);
      QsoList.Name = "QsoList";
      QsoList.Size = new System.Drawing.Size(519, 123);
      QsoList.TabIndex = 0;
      QsoList.UseCompatibleStateImageBehavior = false;
      QsoList.View = View.Details;
      // 
      // Call
      // 
      Call.Text = "Call";
      // 
      // Date
      // 
      Date.Text = "Date";
      // 
      // Time
      // 
      Time.Text = "Time";
      // 
      // Freq
      // 
      Freq.Text = "Frequency";
      // 
      // Mode
      // 
      Mode.Text = "Mode";
      // 
      // Note
      // 
      Note.Text = "Note";
      Note.Width = 150;
      // 
      // Print
      // 
      Print.Location = new System.Drawing.Point(484, 456);
      Print.Margin = new Padding(2, 2, 2, 2);
      Print.Name = "Print";
      Print.Size = new System.Drawing.Size(90, 41);
      Print.TabIndex = 2;
      Print.Text = "Print";
      Print.UseVisualStyleBackColor = true;
      Print.Click += new EventHandler(Print_Click);
      // 
      // ManualGroup
      // 
      ManualGroup.Controls.Add(label8);
      ManualGroup.Controls.Add(label9);
      ManualGroup.Controls.Add(label10);
      ManualGroup.Controls.Add(label11);
      ManualGroup.Controls.Add(label12);
      ManualGroup.Controls.Add(label13);
      ManualGroup.Controls.Add(CallE);
      ManualGroup.Controls.Add(ManualEnter);
      ManualGroup.Controls.Add(DateE);
      ManualGroup.Controls.Add(NoteE);
      ManualGroup.Controls.Add(TimeE);
      ManualGroup.Controls.Add(ModeE);
      ManualGroup.Controls.Add(FreqE);
      ManualGroup.Location = new System.Drawing.Point(20, 154);
      ManualGroup.Margin = new Padding(2, 2, 2, 2);
      ManualGroup.Name = "ManualGroup";
      ManualGroup.Padding = new Padding(2, 2, 2, 2);
      ManualGroup.Size = new System.Drawing.Size(554, 114);
      ManualGroup.TabIndex = 17;
      ManualGroup.TabStop = false;
      ManualGroup.Text = "Manual Entry";
      // 
      // label8
      // 
      label8.AutoSize = true;
      label8.Location = new System.Drawing.Point(381, 24);
      label8.Margin = new Padding(2, 0, 2, 0);
      label8.Name = "label8";
      label8.Size = new System.Drawing.Size(34, 13);
      label8.TabIndex = 13;
      label8.Text = "Mode";
      // 
      // label9
      // 
      label9.AutoSize = true;
      label9.Location = new System.Drawing.Point(290, 24);
      label9.Margin = new Padding(2, 0, 2, 0);
      label9.Name = "label9";
      label9.Size = new System.Drawing.Size(57, 13);
      label9.TabIndex = 12;
      label9.Text = "Frequency";
      // 
      // label10
      // 
      label10.AutoSize = true;
      label10.Location = new System.Drawing.Point(200, 24);
      label10.Margin = new Padding(2, 0, 2, 0);
      label10.Name = "label10";
      label10.Size = new System.Drawing.Size(30, 13);
      label10.TabIndex = 11;
      label10.Text = "Time";
      // 
      // label11
      // 
      label11.AutoSize = true;
      label11.Location = new System.Drawing.Point(110, 25);
      label11.Margin = new Padding(2, 0, 2, 0);
      label11.Name = "label11";
      label11.Size = new System.Drawing.Size(30, 13);
      label11.TabIndex = 10;
      label11.Text = "Date";
      // 
      // label12
      // 
      label12.AutoSize = true;
      label12.Location = new System.Drawing.Point(20, 25);
      label12.Margin = new Padding(2, 0, 2, 0);
      label12.Name = "label12";
      label12.Size = new System.Drawing.Size(24, 13);
      label12.TabIndex = 9;
      label12.Text = "Call";
      // 
      // label13
      // 
      label13.AutoSize = true;
      label13.Location = new System.Drawing.Point(20, 72);
      label13.Margin = new Padding(2, 0, 2, 0);
      label13.Name = "label13";
      label13.Size = new System.Drawing.Size(35, 13);
      label13.TabIndex = 8;
      label13.Text = "Notes";
      // 
      // CallE
      // 
      CallE.Location = new System.Drawing.Point(20, 44);
      CallE.Margin = new Padding(2, 2, 2, 2);
      CallE.Name = "CallE";
      CallE.Size = new System.Drawing.Size(76, 20);
      CallE.TabIndex = 1;
      CallE.Leave += new EventHandler(CallE_Leave);
      // 
      // ManualEnter
      // 
      ManualEnter.Location = new System.Drawing.Point(462, 72);
      ManualEnter.Margin = new Padding(2, 2, 2, 2);
      ManualEnter.Name = "ManualEnter";
      ManualEnter.Size = new System.Drawing.Size(77, 32);
      ManualEnter.TabIndex = 7;
      ManualEnter.Text = "Enter";
      ManualEnter.UseVisualStyleBackColor = true;
      ManualEnter.Click += new EventHandler(ManualEnter_Click);
      // 
      // DateE
      // 
      DateE.Location = new System.Drawing.Point(110, 44);
      DateE.Margin = new Padding(2, 2, 2, 2);
      DateE.Name = "DateE";
      DateE.Size = new System.Drawing.Size(76, 20);
      DateE.TabIndex = 2;
      // 
      // NoteE
      // 
      NoteE.Location = new System.Drawing.Point(20, 91);
      NoteE.Margin = new Padding(2, 2, 2, 2);
      NoteE.Name = "NoteE";
      NoteE.Size = new System.Drawing.Size(330, 20);
      NoteE.TabIndex = 6;
      // 
      // TimeE
      // 
      TimeE.Location = new System.Drawing.Point(200, 44);
      TimeE.Margin = new Padding(2, 2, 2, 2);
      TimeE.Name = "TimeE";
      TimeE.Size = new System.Drawing.Size(76, 20);
      TimeE.TabIndex = 3;
      // 
      // ModeE
      // 
      ModeE.Location = new System.Drawing.Point(381, 44);
      ModeE.Margin = new Padding(2, 2, 2, 2);
      ModeE.Name = "ModeE";
      ModeE.Size = new System.Drawing.Size(76, 20);
      ModeE.TabIndex = 5;
      ModeE.Leave += new EventHandler(ModeE_Leave);
      // 
      // FreqE
      // 
      FreqE.Location = new System.Drawing.Point(290, 44);
      FreqE.Margin = new Padding(2, 2, 2, 2);
      FreqE.Name = "FreqE";
      FreqE.Size = new System.Drawing.Size(76, 20);
      FreqE.TabIndex = 4;
      FreqE.Leave += new EventHandler(FreqE_Leave);
      // 
      // AutoEntry
      // 
      AutoEntry.Controls.Add(AutoEnter);
      AutoEntry.Controls.Add(label14);
      AutoEntry.Controls.Add(Browse);
      AutoEntry.Controls.Add(Filename);
      AutoEntry.Location = new System.Drawing.Point(20, 273);
      AutoEntry.Margin = new Padding(2, 2, 2, 2);
      AutoEntry.Name = "AutoEntry";
      AutoEntry.Padding = new Padding(2, 2, 2, 2);
      AutoEntry.Size = new System.Drawing.Size(554, 64);
      AutoEntry.TabIndex = 18;
      AutoEntry.TabStop = false;
      AutoEntry.Text = "Enter from ADIF File";
      // 
      // AutoEnter
      // 
      AutoEnter.Location = new System.Drawing.Point(460, 17);
      AutoEnter.Margin = new Padding(2, 2, 2, 2);
      AutoEnter.Name = "AutoEnter";
      AutoEnter.Size = new System.Drawing.Size(77, 32);
      AutoEnter.TabIndex = 8;
      AutoEnter.Text = "Enter";
      AutoEnter.UseVisualStyleBackColor = true;
      AutoEnter.Click += new EventHandler(AutoEnter_Click);
      // 
      // label14
      // 
      label14.AutoSize = true;
      label14.Location = new System.Drawing.Point(20, 15);
      label14.Margin = new Padding(2, 0, 2, 0);
      label14.Name = "label14";
      label14.Size = new System.Drawing.Size(23, 13);
      label14.TabIndex = 2;
      label14.Text = "File";
      // 
      // Browse
      // 
      Browse.Location = new System.Drawing.Point(381, 31);
      Browse.Margin = new Padding(2, 2, 2, 2);
      Browse.Name = "Browse";
      Browse.Size = new System.Drawing.Size(56, 19);
      Browse.TabIndex = 1;
      Browse.Text = "Browse";
      Browse.UseVisualStyleBackColor = true;
      Browse.Click += new EventHandler(Browse_Click);
      // 
      // Filename
      // 
      Filename.Location = new System.Drawing.Point(20, 31);
      Filename.Margin = new Padding(2, 2, 2, 2);
      Filename.Name = "Filename";
      Filename.Size = new System.Drawing.Size(350, 20);
      Filename.TabIndex = 0;
      // 
      // LayoutList
      // 
      LayoutList.FormattingEnabled = true;
      LayoutList.Location = new System.Drawing.Point(96, 337);
      LayoutList.Margin = new Padding(2, 2, 2, 2);
      LayoutList.Name = "LayoutList";
      LayoutList.Size = new System.Drawing.Size(148, 21);
      LayoutList.TabIndex = 22;
      LayoutList.TextChanged += new EventHandler(LayoutList_TextChanged);
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(18, 340);
      label1.Margin = new Padding(2, 0, 2, 0);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(82, 13);
      label1.TabIndex = 23;
      label1.Text = "Current Layout: ";
      // 
      // ConfigureLayout
      // 
      ConfigureLayout.Location = new System.Drawing.Point(280, 407);
      ConfigureLayout.Margin = new Padding(2, 2, 2, 2);
      ConfigureLayout.Name = "ConfigureLayout";
      ConfigureLayout.Size = new System.Drawing.Size(83, 35);
      ConfigureLayout.TabIndex = 24;
      ConfigureLayout.Text = "Configure Layout";
      ConfigureLayout.UseVisualStyleBackColor = true;
      ConfigureLayout.Click += new EventHandler(ConfigureLayout_Click);
      // 
      // QslPrint
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(600, 518);
      Controls.Add(ConfigureLayout);
      Controls.Add(LayoutList);
      Controls.Add(label1);
      Controls.Add(AutoEntry);
      Controls.Add(ManualGroup);
      Controls.Add(Print);
      Controls.Add(QsoList);
      Icon = ((Icon)(resources.GetObject("$this.Icon")));
      Margin = new Padding(2, 2, 2, 2);
      MaximizeBox = false;
      Name = "QslPrint";
      Text = "QSL Printer";
      Shown += new EventHandler(QslPrint_Shown);
      Paint += new PaintEventHandler(QslPrint_Paint);
      ManualGroup.ResumeLayout(false);
      ManualGroup.PerformLayout();
      AutoEntry.ResumeLayout(false);
      AutoEntry.PerformLayout();
      ResumeLayout(false);
      PerformLayout();

    }
    #endregion
  }
}
