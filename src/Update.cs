/*
 * Shows the running version beside the newest one stored in the database for "mdc", and reveals a
 * download link only when the running version is numerically lower. The load handler opens the
 * shared MainWindow connection, reads the value and closes it before filling the labels. Clicking
 * the link hands MainWindow.info_url to the shell.
 */
using System;
using System.Windows.Forms;

namespace mdc
{
    //*******************************************************************************************************************
    //Version und Update: diese Version, die neueste aus der Datenbank und bei Bedarf der Link zum Herunterladen
    //*******************************************************************************************************************
    public class Update : Form
    {
        public Update()
        {
            InitializeComponent();
        }
        //*******************************************************************************************************************
        private void Update_Load(object sender, EventArgs e)
        {
            MainWindow.db_connect();
            string neueste = MainWindow.suche_version_wert("mdc");
            MainWindow.condb.Close();

            label_version.Text = "Ihre Version: v" + MainWindow.version;
            label_neueste.Text = "Neueste Version: v" + neueste;
            // Both strings are parsed as decimals rather than compared as text, so version "1.0"
            // against newest "1.1" shows the link, while equal values keep it hidden.
            linkLabel_download.Visible = Convert.ToDecimal(MainWindow.version) < Convert.ToDecimal(neueste);
        }
        //*******************************************************************************************************************
        private void linkLabel_download_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A failure to start the link is swallowed, so the dialog stays open without a
            // message.
            try { System.Diagnostics.Process.Start(MainWindow.info_url); }
            catch { }
        }
        //*******************************************************************************************************************
        #region Designer

        private Label label_version;
        private Label label_neueste;
        private LinkLabel linkLabel_download;

        private void InitializeComponent()
        {
            this.label_version = new Label();
            this.label_neueste = new Label();
            this.linkLabel_download = new LinkLabel();
            this.SuspendLayout();
            // 
            // label_version
            // 
            this.label_version.Location = new System.Drawing.Point(12, 12);
            this.label_version.Name = "label_version";
            this.label_version.Size = new System.Drawing.Size(276, 20);
            // 
            // label_neueste
            // 
            this.label_neueste.Location = new System.Drawing.Point(12, 37);
            this.label_neueste.Name = "label_neueste";
            this.label_neueste.Size = new System.Drawing.Size(276, 20);
            // 
            // linkLabel_download
            // 
            this.linkLabel_download.Location = new System.Drawing.Point(12, 62);
            this.linkLabel_download.Name = "linkLabel_download";
            this.linkLabel_download.Size = new System.Drawing.Size(276, 20);
            this.linkLabel_download.TabIndex = 0;
            this.linkLabel_download.TabStop = true;
            this.linkLabel_download.Text = "Neue Version herunterladen";
            this.linkLabel_download.Visible = false;
            this.linkLabel_download.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_download_LinkClicked);
            // 
            // Update
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 94);
            this.Controls.Add(this.label_version);
            this.Controls.Add(this.label_neueste);
            this.Controls.Add(this.linkLabel_download);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Update";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Version und Update";
            this.Load += new EventHandler(this.Update_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
