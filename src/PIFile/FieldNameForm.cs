/*
 * Dialog for renaming the seven field labels of each of five item types in the FieldDescs table
 * the caller assigns. Selecting a type first saves the type still on screen, then fills the boxes
 * from the table. A null entry, or the Use Defaults button, fills them from resource strings
 * instead. Typing in any box marks the type as modified and no longer default, and Close saves the
 * type on screen.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace PIFile;

public class FieldNameForm : Form
{
    /// <summary>
    /// Key is the type index as a string; value is null for default names or an ArrayList of seven
    /// names.
    /// </summary>
    public Hashtable FieldDescs;

    /// <summary>
    /// True until Load makes the first selection, so that change skips SaveType when no type is
    /// shown yet.
    /// </summary>
    private bool bInitialLoad;

    private int iCurType;

    private bool bIsDefault;

    private bool bModified;

    private ListBox TypeBox;

    private System.Windows.Forms.TextBox NameBox1;

    private System.Windows.Forms.TextBox NameBox2;

    private System.Windows.Forms.TextBox NameBox3;

    private System.Windows.Forms.TextBox NameBox4;

    private System.Windows.Forms.TextBox NameBox5;

    private System.Windows.Forms.TextBox NameBox6;

    private System.Windows.Forms.TextBox NameBox7;

    private UltraButton CloseBtn;

    private UltraButton DefBtn;

    private Container components;

    public FieldNameForm()
    {
        bInitialLoad = true;
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The 32-character limit keeps each name within the 64 encrypted bytes per field that
    /// DataStore writes; all seven boxes share one TextChanged handler.
    /// </summary>
    private void InitializeComponent()
    {
        TypeBox = new ListBox();
        NameBox1 = new System.Windows.Forms.TextBox();
        NameBox2 = new System.Windows.Forms.TextBox();
        NameBox3 = new System.Windows.Forms.TextBox();
        NameBox4 = new System.Windows.Forms.TextBox();
        NameBox5 = new System.Windows.Forms.TextBox();
        NameBox6 = new System.Windows.Forms.TextBox();
        NameBox7 = new System.Windows.Forms.TextBox();
        CloseBtn = new UltraButton();
        DefBtn = new UltraButton();
        SuspendLayout();
        TypeBox.Items.AddRange(new object[] { "General Info", "Credit/Bank Card", "Personal Card", "Login Info", "Account Info" });
        TypeBox.Location = new Point(8, 12);
        TypeBox.Name = "TypeBox";
        TypeBox.Size = new Size(128, 186);
        TypeBox.TabIndex = 0;
        TypeBox.SelectedIndexChanged += TypeBox_SelectedIndexChanged;
        NameBox1.Location = new Point(152, 12);
        NameBox1.MaxLength = 32;
        NameBox1.Name = "NameBox1";
        NameBox1.Size = new Size(192, 21);
        NameBox1.TabIndex = 1;
        NameBox1.Text = "";
        NameBox1.TextChanged += NameBox1_TextChanged;
        NameBox2.Location = new Point(152, 40);
        NameBox2.MaxLength = 32;
        NameBox2.Name = "NameBox2";
        NameBox2.Size = new Size(192, 21);
        NameBox2.TabIndex = 2;
        NameBox2.Text = "";
        NameBox2.TextChanged += NameBox1_TextChanged;
        NameBox3.Location = new Point(152, 68);
        NameBox3.MaxLength = 32;
        NameBox3.Name = "NameBox3";
        NameBox3.Size = new Size(192, 21);
        NameBox3.TabIndex = 3;
        NameBox3.Text = "";
        NameBox3.TextChanged += NameBox1_TextChanged;
        NameBox4.Location = new Point(152, 96);
        NameBox4.MaxLength = 32;
        NameBox4.Name = "NameBox4";
        NameBox4.Size = new Size(192, 21);
        NameBox4.TabIndex = 4;
        NameBox4.Text = "";
        NameBox4.TextChanged += NameBox1_TextChanged;
        NameBox5.Location = new Point(152, 124);
        NameBox5.MaxLength = 32;
        NameBox5.Name = "NameBox5";
        NameBox5.Size = new Size(192, 21);
        NameBox5.TabIndex = 5;
        NameBox5.Text = "";
        NameBox5.TextChanged += NameBox1_TextChanged;
        NameBox6.Location = new Point(152, 152);
        NameBox6.MaxLength = 32;
        NameBox6.Name = "NameBox6";
        NameBox6.Size = new Size(192, 21);
        NameBox6.TabIndex = 6;
        NameBox6.Text = "";
        NameBox6.TextChanged += NameBox1_TextChanged;
        NameBox7.Location = new Point(152, 180);
        NameBox7.MaxLength = 32;
        NameBox7.Name = "NameBox7";
        NameBox7.Size = new Size(192, 21);
        NameBox7.TabIndex = 7;
        NameBox7.Text = "";
        NameBox7.TextChanged += NameBox1_TextChanged;
        CloseBtn.DialogResult = DialogResult.Cancel;
        CloseBtn.Location = new Point(352, 12);
        CloseBtn.Name = "CloseBtn";
        CloseBtn.Size = new Size(96, 24);
        CloseBtn.TabIndex = 8;
        CloseBtn.Text = "&Close";
        CloseBtn.Click += CloseBtn_Click;
        DefBtn.Location = new Point(352, 44);
        DefBtn.Name = "DefBtn";
        DefBtn.Size = new Size(96, 24);
        DefBtn.TabIndex = 9;
        DefBtn.Text = "Use &Defaults";
        DefBtn.Click += DefBtn_Click;
        base.AcceptButton = CloseBtn;
        AutoScaleBaseSize = new Size(5, 14);
        base.CancelButton = CloseBtn;
        base.ClientSize = new Size(458, 212);
        base.Controls.Add(DefBtn);
        base.Controls.Add(CloseBtn);
        base.Controls.Add(NameBox7);
        base.Controls.Add(NameBox6);
        base.Controls.Add(NameBox5);
        base.Controls.Add(NameBox4);
        base.Controls.Add(NameBox3);
        base.Controls.Add(NameBox2);
        base.Controls.Add(NameBox1);
        base.Controls.Add(TypeBox);
        Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "FieldNameForm";
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        Text = "Field Description...";
        Load += FieldNameForm_Load;
        ResumeLayout(false);
    }

    /// <summary>
    /// Filling the boxes raises TextChanged, which sets bModified and clears bIsDefault. The flags
    /// are therefore set after the boxes are filled, or a freshly loaded type would look edited.
    /// Default resource keys use the list's current selection, not AType.
    /// </summary>
    private void LoadType(string AType, bool bDefault)
    {
        object descs = FieldDescs[AType];
        System.Windows.Forms.TextBox[] boxes = new System.Windows.Forms.TextBox[DataStore.NumFields];
        boxes[0] = NameBox1;
        boxes[1] = NameBox2;
        boxes[2] = NameBox3;
        boxes[3] = NameBox4;
        boxes[4] = NameBox5;
        boxes[5] = NameBox6;
        boxes[6] = NameBox7;
        if (descs != null && !bDefault)
        {
            IEnumerator enumerator = ((ArrayList)descs).GetEnumerator();
            int index = 0;
            while (enumerator.MoveNext())
            {
                boxes[index++].Text = (string)enumerator.Current;
            }

            bIsDefault = false;
        }
        else
        {
            string prefix = null;
            switch (TypeBox.SelectedIndex)
            {
                case 0:
                    prefix = "Gen";
                    break;
                case 1:
                    prefix = "Credit";
                    break;
                case 2:
                    prefix = "Per";
                    break;
                case 3:
                    prefix = "Login";
                    break;
                case 4:
                    prefix = "Acct";
                    break;
            }

            AppRes appRes = new AppRes();
            int field = 1;
            do
            {
                boxes[field - 1].Text = appRes.GetString(prefix + Convert.ToString(field));
            } while (++field < Module.NumLabels);

            bIsDefault = true;
        }

        bModified = false;
    }

    private void LoadType(string AType)
    {
        LoadType(AType, false);
    }

    /// <summary>
    /// A default type is stored as null and an untouched custom type keeps its entry; only an
    /// edited type is replaced by the seven box texts.
    /// </summary>
    private void SaveType(string AType)
    {
        if (bIsDefault)
        {
            FieldDescs[AType] = null;
        }
        else
        {
            if (!bModified)
            {
                return;
            }

            ArrayList names = new ArrayList(DataStore.NumFields);
            System.Windows.Forms.TextBox[] boxes = new System.Windows.Forms.TextBox[] { NameBox1, NameBox2, NameBox3, NameBox4, NameBox5, NameBox6, NameBox7 };
            foreach (System.Windows.Forms.TextBox box in boxes)
            {
                names.Add(box.Text);
            }

            FieldDescs[AType] = names;
        }
    }

    private void FieldNameForm_Load(object sender, EventArgs e)
    {
        TypeBox.SelectedIndex = 0;
        bInitialLoad = false;
    }

    private void TypeBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!bInitialLoad)
        {
            // iCurType still names the type on screen, so it is saved before the new selection
            // loads.
            SaveType(iCurType.ToString());
        }

        LoadType(TypeBox.SelectedIndex.ToString());
        iCurType = TypeBox.SelectedIndex;
    }

    private void CloseBtn_Click(object sender, EventArgs e)
    {
        SaveType(TypeBox.SelectedIndex.ToString());
    }

    private void DefBtn_Click(object sender, EventArgs e)
    {
        LoadType(TypeBox.SelectedIndex.ToString(), true);
    }

    private void NameBox1_TextChanged(object sender, EventArgs e)
    {
        bModified = true;
        bIsDefault = false;
    }
}
