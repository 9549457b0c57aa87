/*
 * Lets the user edit the list of file extensions that the deletion dialog removes, each with an
 * on/off check. The checked list box mirrors the two parallel static lists
 * MainWindow.clean_extensions and MainWindow.clean_extensions_bools index for index. Every add,
 * remove or check change updates both lists and then writes them to the settings at once. Both
 * lists must keep the same length, because this form and the deletion dialog index them together.
 */
using System;
using System.Windows.Forms;

namespace mdc
{
    //*******************************************************************************************************************
    //Was soll weg ?: die Dateiendungen, die "Weg damit !" löscht, jede mit ihrem Haken (MainWindow.clean_extensions
    //und clean_extensions_bools, gespeichert in den Einstellungen clean_ext und clean_bools)
    //*******************************************************************************************************************
    public class CleanUP : Form
    {
        public CleanUP()
        {
            InitializeComponent();
        }
        //*******************************************************************************************************************
        private void CleanUP_Load(object sender, EventArgs e)
        {
            // Fills the box in list order, so box index i always matches list index i;
            // clean_extensions_bools needs at least as many entries as clean_extensions.
            for (int i = 0; i < MainWindow.clean_extensions.Count; i++)
            {
                checkedListBox_endungen.Items.Add(MainWindow.clean_extensions[i], MainWindow.clean_extensions_bools[i]);
            }
            // Attached only after the box is filled, so filling it cannot call the handler and
            // save the settings once per item.
            checkedListBox_endungen.ItemCheck += new ItemCheckEventHandler(this.checkedListBox_endungen_ItemCheck);
        }
        //*******************************************************************************************************************
        private void speichern()
        {
            // Hands the very list objects MainWindow holds to the settings, and Save then writes
            // their current contents; called after every change so the stored settings follow the
            // lists.
            Properties.Settings.Default.clean_ext = MainWindow.clean_extensions;
            Properties.Settings.Default.clean_bools = MainWindow.clean_extensions_bools;
            Properties.Settings.Default.Save();
        }
        //*******************************************************************************************************************
        private void checkedListBox_endungen_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // NewValue is the state the item is about to get, since CurrentValue still holds the
            // old one; e.Index is the box index, which equals the list index.
            MainWindow.clean_extensions_bools[e.Index] = (e.NewValue == CheckState.Checked);
            speichern();
        }
        //*******************************************************************************************************************
        private void button_hinzufügen_Click(object sender, EventArgs e)
        {
            // The trimmed text is stored as typed, with no duplicate check, so the same extension
            // can appear twice with separate checks.
            string endung = textBox_endung.Text.Trim();
            if (endung == "")
            {
                // The title and text must be set before ShowDialog, because the message window
                // reads both when it becomes visible.
                MainWindow.infofenstertitel = "Hinweis";
                MainWindow.fehlermeldung = "Bitte geben Sie eine Dateiendung ein !";
                MainWindow.fehler.ShowDialog();
                return;
            }
            // Both lists grow before the box does, so if adding the checked item raises ItemCheck,
            // the handler already finds a matching entry at e.Index.
            MainWindow.clean_extensions.Add(endung);
            MainWindow.clean_extensions_bools.Add(true);
            speichern();
            checkedListBox_endungen.Items.Add(endung, true);
            textBox_endung.Text = "";
        }
        //*******************************************************************************************************************
        private void button_entfernen_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then nothing is removed.
            int nummer = checkedListBox_endungen.SelectedIndex;
            if (nummer < 0) { return; }

            // Removes the same index from both lists and then from the box, keeping all three in
            // step.
            MainWindow.clean_extensions.RemoveAt(nummer);
            MainWindow.clean_extensions_bools.RemoveAt(nummer);
            speichern();
            checkedListBox_endungen.Items.RemoveAt(nummer);
        }
        //*******************************************************************************************************************
        #region Designer

        private CheckedListBox checkedListBox_endungen;
        private TextBox textBox_endung;
        private Button button_hinzufügen;
        private Button button_entfernen;

        /// <summary>
        /// AcceptButton makes Enter in the text box add the typed extension.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkedListBox_endungen = new CheckedListBox();
            this.textBox_endung = new TextBox();
            this.button_hinzufügen = new Button();
            this.button_entfernen = new Button();
            this.SuspendLayout();
            // 
            // checkedListBox_endungen
            // 
            this.checkedListBox_endungen.CheckOnClick = true;
            this.checkedListBox_endungen.Location = new System.Drawing.Point(12, 12);
            this.checkedListBox_endungen.Name = "checkedListBox_endungen";
            this.checkedListBox_endungen.Size = new System.Drawing.Size(276, 184);
            this.checkedListBox_endungen.TabIndex = 3;
            // 
            // textBox_endung
            // 
            this.textBox_endung.Location = new System.Drawing.Point(12, 209);
            this.textBox_endung.Name = "textBox_endung";
            this.textBox_endung.Size = new System.Drawing.Size(180, 20);
            this.textBox_endung.TabIndex = 0;
            // 
            // button_hinzufügen
            // 
            this.button_hinzufügen.Location = new System.Drawing.Point(198, 207);
            this.button_hinzufügen.Name = "button_hinzufügen";
            this.button_hinzufügen.Size = new System.Drawing.Size(90, 23);
            this.button_hinzufügen.TabIndex = 1;
            this.button_hinzufügen.Text = "Hinzufügen";
            this.button_hinzufügen.UseVisualStyleBackColor = true;
            this.button_hinzufügen.Click += new EventHandler(this.button_hinzufügen_Click);
            // 
            // button_entfernen
            // 
            this.button_entfernen.Location = new System.Drawing.Point(12, 236);
            this.button_entfernen.Name = "button_entfernen";
            this.button_entfernen.Size = new System.Drawing.Size(276, 23);
            this.button_entfernen.TabIndex = 2;
            this.button_entfernen.Text = "Markierte Endung entfernen";
            this.button_entfernen.UseVisualStyleBackColor = true;
            this.button_entfernen.Click += new EventHandler(this.button_entfernen_Click);
            // 
            // CleanUP
            // 
            this.AcceptButton = this.button_hinzufügen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 271);
            this.Controls.Add(this.checkedListBox_endungen);
            this.Controls.Add(this.textBox_endung);
            this.Controls.Add(this.button_hinzufügen);
            this.Controls.Add(this.button_entfernen);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CleanUP";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Was soll weg ?";
            this.Load += new EventHandler(this.CleanUP_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
