/*
 * Edits the card layout held in the shared RegInfo object in a modal dialog. Each value control's
 * change handler writes straight into that object, so edits are live in memory while the dialog is
 * open. ShowSettings copies the object into the controls. FieldList picks which slot of the
 * parallel per-field arrays (X, Y, FontNames, FontSizes, FontStyles, Colors) is shown and edited.
 * Add and Delete act through RegInfo and then refresh the controls, and closing any way but OK
 * calls ReadRegistry over the in-memory edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace QslPrint
{
  public class Layout : Form
  {

    private RegInfo regInfo;

    private ComboBox FieldList;
    private NumericUpDown FieldX;
    private NumericUpDown FieldY;
    private Button FieldFont;
    private Button FieldColor;
    private TextBox BackgroundE;
    private Button BrowseBackground;
    private NumericUpDown CardWidthE;
    private NumericUpDown CardHeightE;
    private TextBox LayoutName;
    private Button Add;
    private Button Delete;
    private Button OK;
    private Button Cancel;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private Label label5;
    private Label label6;
    private Label label7;

    public Layout(ref RegInfo regInfo)
    {
      // the dialog edits the active layout in place
      this.regInfo = regInfo;
      InitializeComponent();
      // This must come before ShowSettings: the field handler indexes the arrays with
      // SelectedIndex, which is -1 until an item is chosen and would throw.
      FieldList.SelectedIndex = 0;
      ShowSettings();
    }

    private void ShowSettings()
    {
      // show the layout being edited; Default is never deleted

      Text = "Layout: " + regInfo.Layout;
      Delete.Enabled = String.Compare(regInfo.Layout, "Default", true) != 0;
      BackgroundE.Text = regInfo.Background;
      // Assigning Value throws outside 0 to 10000 (Maximum set in InitializeComponent, Minimum
      // left at 0), and it fires ValueChanged, which writes the same number back.
      CardWidthE.Value = regInfo.CardWidth;
      CardHeightE.Value = regInfo.CardHeight;
      FieldList_SelectedIndexChanged(this, EventArgs.Empty);
    }

    private void FieldList_SelectedIndexChanged(object sender, EventArgs e)
    {
      // show the position of the chosen field

      FieldX.Value = regInfo.X[FieldList.SelectedIndex];
      FieldY.Value = regInfo.Y[FieldList.SelectedIndex];
    }

    private void FieldX_ValueChanged(object sender, EventArgs e)
    {
      regInfo.X[FieldList.SelectedIndex] = (Int32)FieldX.Value;
    }

    private void FieldY_ValueChanged(object sender, EventArgs e)
    {
      regInfo.Y[FieldList.SelectedIndex] = (Int32)FieldY.Value;
    }

    private void FieldFont_Click(object sender, EventArgs e)
    {
      Int32 i = FieldList.SelectedIndex;
      FontDialog FontChoice = new FontDialog();

      // This round-trips with what the OK branch stores: Size.ToString and float.Parse both use
      // the current culture, and a combined style such as "Bold, Italic" parses back to both
      // flags.
      FontChoice.Font = new Font(regInfo.FontNames[i], float.Parse(regInfo.FontSizes[i]),
        (FontStyle)Enum.Parse(typeof(FontStyle), regInfo.FontStyles[i]));

      // keep the font as PrintOneQSL reads it back

      if (FontChoice.ShowDialog() == DialogResult.OK)
      {
        regInfo.FontNames[i] = FontChoice.Font.Name;
        regInfo.FontSizes[i] = FontChoice.Font.Size.ToString();
        regInfo.FontStyles[i] = FontChoice.Font.Style.ToString();
      }
    }

    private void FieldColor_Click(object sender, EventArgs e)
    {
      Int32 i = FieldList.SelectedIndex;
      ColorDialog ColorChoice = new ColorDialog();

      // HexNumber parses the bit pattern, so "FF000000" gives -16777216, opaque black, and
      // ToString("X8") turns it back into "FF000000".
      ColorChoice.Color = Color.FromArgb(Int32.Parse(regInfo.Colors[i], NumberStyles.HexNumber));

      // colours are kept as eight-digit ARGB hex

      if (ColorChoice.ShowDialog() == DialogResult.OK)
        regInfo.Colors[i] = ColorChoice.Color.ToArgb().ToString("X8");
    }

    private void BackgroundE_TextChanged(object sender, EventArgs e)
    {
      // This also runs when ShowSettings or Browse sets the text, so a browsed file reaches
      // regInfo through here.
      regInfo.Background = BackgroundE.Text;
    }

    private void BrowseBackground_Click(object sender, EventArgs e)
    {
      OpenFileDialog OpenFile = new OpenFileDialog();

      OpenFile.Filter = "Pictures (*.jpg;*.bmp;*.gif;*.png)|*.jpg;*.bmp;*.gif;*.png|All files (*.*)|*.*";
      OpenFile.FilterIndex = 1;

      if (OpenFile.ShowDialog() == DialogResult.OK)
      {
        BackgroundE.Text = OpenFile.FileName;
      }
    }

    private void CardWidthE_ValueChanged(object sender, EventArgs e)
    {
      regInfo.CardWidth = (Int32)CardWidthE.Value;
    }

    private void CardHeightE_ValueChanged(object sender, EventArgs e)
    {
      regInfo.CardHeight = (Int32)CardHeightE.Value;
    }

    private void Add_Click(object sender, EventArgs e)
    {
      // Only an empty name is refused; a name of spaces passes.
      if (LayoutName.Text.Length == 0)
      {
        MessageBox.Show("Enter a name for the new layout.");
        return;
      }

      // save the settings under the new name, which becomes the current layout

      regInfo.AddLayout(LayoutName.Text);
      regInfo.WriteLayout(LayoutName.Text);
      LayoutName.Text = "";
      ShowSettings();
    }

    private void Delete_Click(object sender, EventArgs e)
    {
      // the registry may list the name in another case, so hand on the listed one

      foreach (String name in regInfo.Layouts)
      {
        // The match ignores case, as in ShowSettings; only the first match is deleted, and with
        // none nothing is.
        if (String.Compare(name, regInfo.Layout, true) == 0)
        {
          regInfo.DeleteLayout(name);
          break;
        }
      }

      ShowSettings();
    }

    private void Layout_FormClosed(object sender, FormClosedEventArgs e)
    {
      // without OK, go back to the saved settings

      if (DialogResult != DialogResult.OK)
        regInfo.ReadRegistry();
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// FieldList's items, Call to Note as indices 0 to 5, follow the slot order of the per-field
    /// arrays. OK and Cancel carry DialogResult values, so either closes the dialog with the result
    /// Layout_FormClosed checks.
    /// </summary>
    private void InitializeComponent()
    {
      FieldList = new ComboBox();
      FieldX = new NumericUpDown();
      FieldY = new NumericUpDown();
      FieldFont = new Button();
      FieldColor = new Button();
      BackgroundE = new TextBox();
      BrowseBackground = new Button();
      CardWidthE = new NumericUpDown();
      CardHeightE = new NumericUpDown();
      LayoutName = new TextBox();
      Add = new Button();
      Delete = new Button();
      OK = new Button();
      Cancel = new Button();
      label1 = new Label();
      label2 = new Label();
      label3 = new Label();
      label4 = new Label();
      label5 = new Label();
      label6 = new Label();
      label7 = new Label();
      ((ISupportInitialize)(FieldX)).BeginInit();
      ((ISupportInitialize)(FieldY)).BeginInit();
      ((ISupportInitialize)(CardWidthE)).BeginInit();
      ((ISupportInitialize)(CardHeightE)).BeginInit();
      SuspendLayout();
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(12, 15);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(29, 13);
      label1.TabIndex = 0;
      label1.Text = "Field";
      // 
      // FieldList
      // 
      FieldList.DropDownStyle = ComboBoxStyle.DropDownList;
      FieldList.Items.AddRange(new object[] {
            "Call",
            "Date",
            "Time",
            "Frequency",
            "Mode",
            "Note"});
      FieldList.Location = new System.Drawing.Point(90, 12);
      FieldList.Name = "FieldList";
      FieldList.Size = new System.Drawing.Size(90, 21);
      FieldList.TabIndex = 1;
      FieldList.SelectedIndexChanged += new EventHandler(FieldList_SelectedIndexChanged);
      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Location = new System.Drawing.Point(190, 15);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(30, 13);
      label2.TabIndex = 2;
      label2.Text = "X, Y";
      // 
      // FieldX
      // 
      FieldX.Location = new System.Drawing.Point(225, 12);
      FieldX.Maximum = 10000;
      FieldX.Name = "FieldX";
      FieldX.Size = new System.Drawing.Size(55, 20);
      FieldX.TabIndex = 3;
      FieldX.ValueChanged += new EventHandler(FieldX_ValueChanged);
      // 
      // FieldY
      // 
      FieldY.Location = new System.Drawing.Point(285, 12);
      FieldY.Maximum = 10000;
      FieldY.Name = "FieldY";
      FieldY.Size = new System.Drawing.Size(55, 20);
      FieldY.TabIndex = 4;
      FieldY.ValueChanged += new EventHandler(FieldY_ValueChanged);
      // 
      // FieldFont
      // 
      FieldFont.Location = new System.Drawing.Point(90, 40);
      FieldFont.Name = "FieldFont";
      FieldFont.Size = new System.Drawing.Size(90, 23);
      FieldFont.TabIndex = 5;
      FieldFont.Text = "Font...";
      FieldFont.UseVisualStyleBackColor = true;
      FieldFont.Click += new EventHandler(FieldFont_Click);
      // 
      // FieldColor
      // 
      FieldColor.Location = new System.Drawing.Point(190, 40);
      FieldColor.Name = "FieldColor";
      FieldColor.Size = new System.Drawing.Size(90, 23);
      FieldColor.TabIndex = 6;
      FieldColor.Text = "Colour...";
      FieldColor.UseVisualStyleBackColor = true;
      FieldColor.Click += new EventHandler(FieldColor_Click);
      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Location = new System.Drawing.Point(12, 80);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(65, 13);
      label3.TabIndex = 7;
      label3.Text = "Background";
      // 
      // BackgroundE
      // 
      BackgroundE.Location = new System.Drawing.Point(90, 77);
      BackgroundE.Name = "BackgroundE";
      BackgroundE.Size = new System.Drawing.Size(250, 20);
      BackgroundE.TabIndex = 8;
      BackgroundE.TextChanged += new EventHandler(BackgroundE_TextChanged);
      // 
      // BrowseBackground
      // 
      BrowseBackground.Location = new System.Drawing.Point(350, 76);
      BrowseBackground.Name = "BrowseBackground";
      BrowseBackground.Size = new System.Drawing.Size(60, 23);
      BrowseBackground.TabIndex = 9;
      BrowseBackground.Text = "Browse";
      BrowseBackground.UseVisualStyleBackColor = true;
      BrowseBackground.Click += new EventHandler(BrowseBackground_Click);
      // 
      // label4
      // 
      label4.AutoSize = true;
      label4.Location = new System.Drawing.Point(12, 110);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(58, 13);
      label4.TabIndex = 10;
      label4.Text = "Card Width";
      // 
      // CardWidthE
      // 
      CardWidthE.Location = new System.Drawing.Point(90, 107);
      CardWidthE.Maximum = 10000;
      CardWidthE.Name = "CardWidthE";
      CardWidthE.Size = new System.Drawing.Size(60, 20);
      CardWidthE.TabIndex = 11;
      CardWidthE.ValueChanged += new EventHandler(CardWidthE_ValueChanged);
      // 
      // label5
      // 
      label5.AutoSize = true;
      label5.Location = new System.Drawing.Point(190, 110);
      label5.Name = "label5";
      label5.Size = new System.Drawing.Size(61, 13);
      label5.TabIndex = 12;
      label5.Text = "Card Height";
      // 
      // CardHeightE
      // 
      CardHeightE.Location = new System.Drawing.Point(260, 107);
      CardHeightE.Maximum = 10000;
      CardHeightE.Name = "CardHeightE";
      CardHeightE.Size = new System.Drawing.Size(60, 20);
      CardHeightE.TabIndex = 13;
      CardHeightE.ValueChanged += new EventHandler(CardHeightE_ValueChanged);
      // 
      // label6
      // 
      label6.AutoSize = true;
      label6.Location = new System.Drawing.Point(12, 132);
      label6.Name = "label6";
      label6.Size = new System.Drawing.Size(150, 13);
      label6.TabIndex = 14;
      label6.Text = "(hundredths of an inch)";
      // 
      // label7
      // 
      label7.AutoSize = true;
      label7.Location = new System.Drawing.Point(12, 165);
      label7.Name = "label7";
      label7.Size = new System.Drawing.Size(64, 13);
      label7.TabIndex = 15;
      label7.Text = "New Layout";
      // 
      // LayoutName
      // 
      LayoutName.Location = new System.Drawing.Point(90, 162);
      LayoutName.Name = "LayoutName";
      LayoutName.Size = new System.Drawing.Size(150, 20);
      LayoutName.TabIndex = 16;
      // 
      // Add
      // 
      Add.Location = new System.Drawing.Point(250, 160);
      Add.Name = "Add";
      Add.Size = new System.Drawing.Size(75, 23);
      Add.TabIndex = 17;
      Add.Text = "Add";
      Add.UseVisualStyleBackColor = true;
      Add.Click += new EventHandler(Add_Click);
      // 
      // Delete
      // 
      Delete.Location = new System.Drawing.Point(335, 160);
      Delete.Name = "Delete";
      Delete.Size = new System.Drawing.Size(75, 23);
      Delete.TabIndex = 18;
      Delete.Text = "Delete";
      Delete.UseVisualStyleBackColor = true;
      Delete.Click += new EventHandler(Delete_Click);
      // 
      // OK
      // 
      OK.DialogResult = DialogResult.OK;
      OK.Location = new System.Drawing.Point(250, 205);
      OK.Name = "OK";
      OK.Size = new System.Drawing.Size(75, 23);
      OK.TabIndex = 19;
      OK.Text = "OK";
      OK.UseVisualStyleBackColor = true;
      // 
      // Cancel
      // 
      Cancel.DialogResult = DialogResult.Cancel;
      Cancel.Location = new System.Drawing.Point(335, 205);
      Cancel.Name = "Cancel";
      Cancel.Size = new System.Drawing.Size(75, 23);
      Cancel.TabIndex = 20;
      Cancel.Text = "Cancel";
      Cancel.UseVisualStyleBackColor = true;
      // 
      // Layout
      // 
      AcceptButton = OK;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = Cancel;
      ClientSize = new System.Drawing.Size(424, 242);
      Controls.Add(label1);
      Controls.Add(FieldList);
      Controls.Add(label2);
      Controls.Add(FieldX);
      Controls.Add(FieldY);
      Controls.Add(FieldFont);
      Controls.Add(FieldColor);
      Controls.Add(label3);
      Controls.Add(BackgroundE);
      Controls.Add(BrowseBackground);
      Controls.Add(label4);
      Controls.Add(CardWidthE);
      Controls.Add(label5);
      Controls.Add(CardHeightE);
      Controls.Add(label6);
      Controls.Add(label7);
      Controls.Add(LayoutName);
      Controls.Add(Add);
      Controls.Add(Delete);
      Controls.Add(OK);
      Controls.Add(Cancel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "Layout";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Layout";
      FormClosed += new FormClosedEventHandler(Layout_FormClosed);
      ((ISupportInitialize)(FieldX)).EndInit();
      ((ISupportInitialize)(FieldY)).EndInit();
      ((ISupportInitialize)(CardWidthE)).EndInit();
      ((ISupportInitialize)(CardHeightE)).EndInit();
      ResumeLayout(false);
      PerformLayout();

    }
    #endregion
  }
}
