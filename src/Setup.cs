/*
 * Settings dialog for how cleaning works. Load copies ten boolean settings into checkboxes, and
 * the OK button writes all ten back, saves them and closes the form. Closing any other way
 * discards the checkbox changes, because nothing is written before OK.
 */
using System;
using System.Windows.Forms;

namespace mdc
{
    //*******************************************************************************************************************
    //Einstellungen: wie das Bereinigen arbeitet, gespeichert mit OK
    //*******************************************************************************************************************
    public class Setup : Form
    {
        public Setup()
        {
            InitializeComponent();
        }
        //*******************************************************************************************************************
        private void Setup_Load(object sender, EventArgs e)
        {
            // When MainWindow.test is true, the copy box shows its stored value but is disabled,
            // so OK writes that same value back unchanged.
            checkBox_copy.Checked = Properties.Settings.Default.copy;
            checkBox_overwrite.Checked = Properties.Settings.Default.overwrite;
            checkBox_rename.Checked = Properties.Settings.Default.rename;
            checkBox_nummern_entf.Checked = Properties.Settings.Default.nummern_entf;
            checkBox_blacklistcheck.Checked = Properties.Settings.Default.blacklistcheck;
            checkBox_punkte_entf.Checked = Properties.Settings.Default.punkte_entf;
            checkBox_unterstriche_entf.Checked = Properties.Settings.Default.unterstriche_entf;
            checkBox_klammern_entf.Checked = Properties.Settings.Default.klammern_entf;
            checkBox_gross.Checked = Properties.Settings.Default.gross;
            checkBox_show_errors.Checked = Properties.Settings.Default.show_errors;

            //in der Testversion ist das Kopieren fest eingeschaltet
            checkBox_copy.Enabled = !MainWindow.test;
        }
        //*******************************************************************************************************************
        private void button_ok_Click(object sender, EventArgs e)
        {
            // Each checkbox maps back to the same setting it was loaded from in Setup_Load.
            Properties.Settings.Default.copy = checkBox_copy.Checked;
            Properties.Settings.Default.overwrite = checkBox_overwrite.Checked;
            Properties.Settings.Default.rename = checkBox_rename.Checked;
            Properties.Settings.Default.nummern_entf = checkBox_nummern_entf.Checked;
            Properties.Settings.Default.blacklistcheck = checkBox_blacklistcheck.Checked;
            Properties.Settings.Default.punkte_entf = checkBox_punkte_entf.Checked;
            Properties.Settings.Default.unterstriche_entf = checkBox_unterstriche_entf.Checked;
            Properties.Settings.Default.klammern_entf = checkBox_klammern_entf.Checked;
            Properties.Settings.Default.gross = checkBox_gross.Checked;
            Properties.Settings.Default.show_errors = checkBox_show_errors.Checked;
            // Save stores every user-scoped setting at once, including values that other dialogs
            // changed.
            Properties.Settings.Default.Save();
            // The form closes only after the settings are saved.
            this.Close();
        }
        //*******************************************************************************************************************
        #region Designer

        private CheckBox checkBox_copy;
        private CheckBox checkBox_overwrite;
        private CheckBox checkBox_rename;
        private CheckBox checkBox_nummern_entf;
        private CheckBox checkBox_blacklistcheck;
        private CheckBox checkBox_punkte_entf;
        private CheckBox checkBox_unterstriche_entf;
        private CheckBox checkBox_klammern_entf;
        private CheckBox checkBox_gross;
        private CheckBox checkBox_show_errors;
        private Button button_ok;

        /// <summary>
        /// The checkboxes are stacked 25 pixels apart starting at y 12, with tab order 0 to 10
        /// running from top to bottom; AcceptButton makes Enter act as OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox_copy = new CheckBox();
            this.checkBox_overwrite = new CheckBox();
            this.checkBox_rename = new CheckBox();
            this.checkBox_nummern_entf = new CheckBox();
            this.checkBox_blacklistcheck = new CheckBox();
            this.checkBox_punkte_entf = new CheckBox();
            this.checkBox_unterstriche_entf = new CheckBox();
            this.checkBox_klammern_entf = new CheckBox();
            this.checkBox_gross = new CheckBox();
            this.checkBox_show_errors = new CheckBox();
            this.button_ok = new Button();
            this.SuspendLayout();
            // 
            // checkBox_copy
            // 
            this.checkBox_copy.Location = new System.Drawing.Point(12, 12);
            this.checkBox_copy.Name = "checkBox_copy";
            this.checkBox_copy.Size = new System.Drawing.Size(376, 20);
            this.checkBox_copy.TabIndex = 0;
            this.checkBox_copy.Text = "Dateien vor dem Bereinigen in einen Zielordner kopieren";
            // 
            // checkBox_overwrite
            // 
            this.checkBox_overwrite.Location = new System.Drawing.Point(12, 37);
            this.checkBox_overwrite.Name = "checkBox_overwrite";
            this.checkBox_overwrite.Size = new System.Drawing.Size(376, 20);
            this.checkBox_overwrite.TabIndex = 1;
            this.checkBox_overwrite.Text = "Vorhandene Dateien im Zielordner überschreiben";
            // 
            // checkBox_rename
            // 
            this.checkBox_rename.Location = new System.Drawing.Point(12, 62);
            this.checkBox_rename.Name = "checkBox_rename";
            this.checkBox_rename.Size = new System.Drawing.Size(376, 20);
            this.checkBox_rename.TabIndex = 2;
            this.checkBox_rename.Text = "Bei schon vorhandenem Dateinamen durchnummerieren ( Name(1) )";
            // 
            // checkBox_nummern_entf
            // 
            this.checkBox_nummern_entf.Location = new System.Drawing.Point(12, 87);
            this.checkBox_nummern_entf.Name = "checkBox_nummern_entf";
            this.checkBox_nummern_entf.Size = new System.Drawing.Size(376, 20);
            this.checkBox_nummern_entf.TabIndex = 3;
            this.checkBox_nummern_entf.Text = "Zahlen am Anfang entfernen ( Tracknummern )";
            // 
            // checkBox_blacklistcheck
            // 
            this.checkBox_blacklistcheck.Location = new System.Drawing.Point(12, 112);
            this.checkBox_blacklistcheck.Name = "checkBox_blacklistcheck";
            this.checkBox_blacklistcheck.Size = new System.Drawing.Size(376, 20);
            this.checkBox_blacklistcheck.TabIndex = 4;
            this.checkBox_blacklistcheck.Text = "Interpretennamen der Blacklist behalten ihre Zahlen";
            // 
            // checkBox_punkte_entf
            // 
            this.checkBox_punkte_entf.Location = new System.Drawing.Point(12, 137);
            this.checkBox_punkte_entf.Name = "checkBox_punkte_entf";
            this.checkBox_punkte_entf.Size = new System.Drawing.Size(376, 20);
            this.checkBox_punkte_entf.TabIndex = 5;
            this.checkBox_punkte_entf.Text = "Punkte entfernen";
            // 
            // checkBox_unterstriche_entf
            // 
            this.checkBox_unterstriche_entf.Location = new System.Drawing.Point(12, 162);
            this.checkBox_unterstriche_entf.Name = "checkBox_unterstriche_entf";
            this.checkBox_unterstriche_entf.Size = new System.Drawing.Size(376, 20);
            this.checkBox_unterstriche_entf.TabIndex = 6;
            this.checkBox_unterstriche_entf.Text = "Unterstriche entfernen";
            // 
            // checkBox_klammern_entf
            // 
            this.checkBox_klammern_entf.Location = new System.Drawing.Point(12, 187);
            this.checkBox_klammern_entf.Name = "checkBox_klammern_entf";
            this.checkBox_klammern_entf.Size = new System.Drawing.Size(376, 20);
            this.checkBox_klammern_entf.TabIndex = 7;
            this.checkBox_klammern_entf.Text = "Klammern mit Inhalt entfernen";
            // 
            // checkBox_gross
            // 
            this.checkBox_gross.Location = new System.Drawing.Point(12, 212);
            this.checkBox_gross.Name = "checkBox_gross";
            this.checkBox_gross.Size = new System.Drawing.Size(376, 20);
            this.checkBox_gross.TabIndex = 8;
            this.checkBox_gross.Text = "Dateinamen in Großbuchstaben";
            // 
            // checkBox_show_errors
            // 
            this.checkBox_show_errors.Location = new System.Drawing.Point(12, 237);
            this.checkBox_show_errors.Name = "checkBox_show_errors";
            this.checkBox_show_errors.Size = new System.Drawing.Size(376, 20);
            this.checkBox_show_errors.TabIndex = 9;
            this.checkBox_show_errors.Text = "Fehlermeldungen beim Umbenennen anzeigen";
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(12, 267);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(376, 25);
            this.button_ok.TabIndex = 10;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            // 
            // Setup
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 304);
            this.Controls.Add(this.checkBox_copy);
            this.Controls.Add(this.checkBox_overwrite);
            this.Controls.Add(this.checkBox_rename);
            this.Controls.Add(this.checkBox_nummern_entf);
            this.Controls.Add(this.checkBox_blacklistcheck);
            this.Controls.Add(this.checkBox_punkte_entf);
            this.Controls.Add(this.checkBox_unterstriche_entf);
            this.Controls.Add(this.checkBox_klammern_entf);
            this.Controls.Add(this.checkBox_gross);
            this.Controls.Add(this.checkBox_show_errors);
            this.Controls.Add(this.button_ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Setup";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Einstellungen";
            this.Load += new EventHandler(this.Setup_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
