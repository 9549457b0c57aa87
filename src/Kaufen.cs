/*
 * Order form for a single license. On load it opens the database through MainWindow, reads the
 * price and any stored name and mail, and closes the connection. On ordering it checks the three
 * fields, reopens the connection, raises the stored attempt counter and writes the order data. It
 * then closes the connection, sets and saves the bestellt and switched settings, calls
 * MainWindow.bestellinfo and closes the form. Each database block calls db_connect before and
 * condb.Close after.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace mdc
{
    //*******************************************************************************************************************
    //Bestellformular: Preis aus der Datenbank, Bestelldaten werden in der Lizenzzeile dieses PCs gespeichert
    //*******************************************************************************************************************
    public class Kaufen : Form
    {
        /// <summary>
        /// Static, so the last count stays readable from other classes after the form has closed.
        /// </summary>
        public static int bestellversuche = 0;

        private string preis = "";
        //*******************************************************************************************************************
        public Kaufen()
        {
            InitializeComponent();
        }
        //*******************************************************************************************************************
        public static string land()
        {
            // Returns the lowercase two-letter region code of the current regional settings, e.g.
            // "de" for Germany.
            return RegionInfo.CurrentRegion.TwoLetterISORegionName.ToLower();
        }
        //*******************************************************************************************************************
        private void Kaufen_Load(object sender, EventArgs e)
        {
            // The connection must be opened first, because the lookups below use condb.
            MainWindow.db_connect();
            preis = MainWindow.suche_db_preis("mdc");
            textBox_vorname.Text = MainWindow.suche_db_wert("vorname");
            textBox_nachname.Text = MainWindow.suche_db_wert("nachname");
            textBox_mail.Text = MainWindow.suche_db_wert("mail");
            MainWindow.condb.Close();

            // The price is also kept in the field, so the same value is later written as betrag.
            label_preis.Text = "Preis der Lizenz: " + preis + " EUR";
        }
        //*******************************************************************************************************************
        private void button_bestellen_Click(object sender, EventArgs e)
        {
            // The non-short-circuit | evaluates all three tests but gives the same result as ||;
            // text made only of whitespace counts as empty.
            if (textBox_vorname.Text.Trim() == "" | textBox_nachname.Text.Trim() == "" | textBox_mail.Text.Trim() == "")
            {
                MainWindow.infofenstertitel = "Hinweis";
                MainWindow.fehlermeldung = "Bitte füllen Sie Vorname, Nachname und Mailadresse aus !";
                MainWindow.fehler.ShowDialog();
                return;
            }

            MainWindow.db_connect();
            // If the stored value is null, Convert.ToInt32 yields 0, so the first order stores 1;
            // text that is not a number throws.
            bestellversuche = Convert.ToInt32(MainWindow.suche_db_wert("bestellversuche")) + 1;
            // The trimmed values are saved, so spaces typed before or after a name are dropped.
            MainWindow.schreibe_db_wert("vorname", textBox_vorname.Text.Trim());
            MainWindow.schreibe_db_wert("nachname", textBox_nachname.Text.Trim());
            MainWindow.schreibe_db_wert("mail", textBox_mail.Text.Trim());
            MainWindow.schreibe_db_wert("betrag", preis);
            MainWindow.schreibe_db_wert("bestelldatum", MainWindow.datum());
            MainWindow.schreibe_db_wert("bestellversuche", bestellversuche.ToString());
            MainWindow.condb.Close();

            // The flags are set only after the database writes and Close succeed, so an exception
            // there leaves them unchanged.
            Properties.Settings.Default.bestellt = true;
            Properties.Settings.Default.switched = true;
            Properties.Settings.Default.Save();

            MainWindow.bestellinfo();
            this.Close();
        }
        //*******************************************************************************************************************
        #region Designer

        private Label label_info;
        private Label label_preis;
        private Label label_vorname;
        private TextBox textBox_vorname;
        private Label label_nachname;
        private TextBox textBox_nachname;
        private Label label_mail;
        private TextBox textBox_mail;
        private Button button_bestellen;

        private void InitializeComponent()
        {
            this.label_info = new Label();
            this.label_preis = new Label();
            this.label_vorname = new Label();
            this.textBox_vorname = new TextBox();
            this.label_nachname = new Label();
            this.textBox_nachname = new TextBox();
            this.label_mail = new Label();
            this.textBox_mail = new TextBox();
            this.button_bestellen = new Button();
            this.SuspendLayout();
            // 
            // label_info
            // 
            this.label_info.Location = new System.Drawing.Point(12, 9);
            this.label_info.Name = "label_info";
            this.label_info.Size = new System.Drawing.Size(376, 36);
            this.label_info.Text = "Bestellung einer Einzelplatzlizenz des\r\nLANTENEX MusikDateiCleaner ( MDC ) für diesen PC";
            // 
            // label_preis
            // 
            this.label_preis.Location = new System.Drawing.Point(12, 50);
            this.label_preis.Name = "label_preis";
            this.label_preis.Size = new System.Drawing.Size(376, 20);
            // 
            // label_vorname
            // 
            this.label_vorname.Location = new System.Drawing.Point(12, 83);
            this.label_vorname.Name = "label_vorname";
            this.label_vorname.Size = new System.Drawing.Size(90, 20);
            this.label_vorname.Text = "Vorname:";
            // 
            // textBox_vorname
            // 
            this.textBox_vorname.Location = new System.Drawing.Point(108, 80);
            this.textBox_vorname.Name = "textBox_vorname";
            this.textBox_vorname.Size = new System.Drawing.Size(280, 20);
            this.textBox_vorname.TabIndex = 0;
            // 
            // label_nachname
            // 
            this.label_nachname.Location = new System.Drawing.Point(12, 113);
            this.label_nachname.Name = "label_nachname";
            this.label_nachname.Size = new System.Drawing.Size(90, 20);
            this.label_nachname.Text = "Nachname:";
            // 
            // textBox_nachname
            // 
            this.textBox_nachname.Location = new System.Drawing.Point(108, 110);
            this.textBox_nachname.Name = "textBox_nachname";
            this.textBox_nachname.Size = new System.Drawing.Size(280, 20);
            this.textBox_nachname.TabIndex = 1;
            // 
            // label_mail
            // 
            this.label_mail.Location = new System.Drawing.Point(12, 143);
            this.label_mail.Name = "label_mail";
            this.label_mail.Size = new System.Drawing.Size(90, 20);
            this.label_mail.Text = "Mailadresse:";
            // 
            // textBox_mail
            // 
            this.textBox_mail.Location = new System.Drawing.Point(108, 140);
            this.textBox_mail.Name = "textBox_mail";
            this.textBox_mail.Size = new System.Drawing.Size(280, 20);
            this.textBox_mail.TabIndex = 2;
            // 
            // button_bestellen
            // 
            this.button_bestellen.Location = new System.Drawing.Point(108, 175);
            this.button_bestellen.Name = "button_bestellen";
            this.button_bestellen.Size = new System.Drawing.Size(280, 25);
            this.button_bestellen.TabIndex = 3;
            this.button_bestellen.Text = "Jetzt bestellen";
            this.button_bestellen.UseVisualStyleBackColor = true;
            this.button_bestellen.Click += new EventHandler(this.button_bestellen_Click);
            // 
            // Kaufen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 212);
            this.Controls.Add(this.label_info);
            this.Controls.Add(this.label_preis);
            this.Controls.Add(this.label_vorname);
            this.Controls.Add(this.textBox_vorname);
            this.Controls.Add(this.label_nachname);
            this.Controls.Add(this.textBox_nachname);
            this.Controls.Add(this.label_mail);
            this.Controls.Add(this.textBox_mail);
            this.Controls.Add(this.button_bestellen);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Kaufen";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Bestellformular";
            this.Load += new EventHandler(this.Kaufen_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
