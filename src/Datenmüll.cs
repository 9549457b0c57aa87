/*
 * Deletes every file in a chosen folder and all its subfolders whose path ends in one of the
 * checked extensions from the shared lists. The folder starts as MainWindow.songordnerpfad and can
 * be replaced through a folder dialog. The delete button walks all files, tests each against the
 * extension list and reports the count through the shared message window.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace mdc
{
    //*******************************************************************************************************************
    //Weg damit !: löscht in einem Ordner und darunter alle Dateien mit einer angehakten Endung aus "Was soll weg ?"
    //*******************************************************************************************************************
    public class Datenmüll : Form
    {
        /// <summary>
        /// An empty string means no folder is chosen, and the delete button refuses to run then.
        /// </summary>
        private string ordner = "";
        //*******************************************************************************************************************
        public Datenmüll()
        {
            InitializeComponent();
        }
        //*******************************************************************************************************************
        private void Datenmüll_Load(object sender, EventArgs e)
        {
            ordner = MainWindow.songordnerpfad;
            // An empty starting folder shows a prompt in place of a path.
            label_ordner.Text = (ordner == "") ? "Bitte wählen Sie einen Ordner aus" : ordner;
        }
        //*******************************************************************************************************************
        private void button_ordner_Click(object sender, EventArgs e)
        {
            // Only OK changes the folder; Cancel keeps the previous one.
            if (folderBrowserDialog_ordner.ShowDialog() == DialogResult.OK)
            {
                ordner = folderBrowserDialog_ordner.SelectedPath;
                label_ordner.Text = ordner;
            }
        }
        //*******************************************************************************************************************
        private void button_weg_Click(object sender, EventArgs e)
        {
            // The title is set once and serves both the warning and the result message.
            MainWindow.infofenstertitel = "Weg damit !";
            if (ordner == "")
            {
                MainWindow.fehlermeldung = "Bitte wählen Sie zuerst einen Ordner aus !";
                MainWindow.fehler.ShowDialog();
                return;
            }

            int gelöscht = 0;
            // GetFiles collects all paths before the loop deletes anything; ToLower on both sides
            // makes the test case-insensitive, e.g. "Track.NFO" matches ".nfo".
            foreach (string datei in Directory.GetFiles(ordner, "*", SearchOption.AllDirectories))
            {
                for (int i = 0; i < MainWindow.clean_extensions.Count; i++)
                {
                    // Only checked entries count, and the break after the first match makes a file
                    // that matches two entries be deleted and counted once.
                    if (MainWindow.clean_extensions_bools[i] && datei.ToLower().EndsWith(MainWindow.clean_extensions[i].ToLower()))
                    {
                        File.Delete(datei);
                        gelöscht++;
                        break;
                    }
                }
            }
            // Reports the number of deleted files, e.g. "Es wurden 3 Dateien gelöscht." after
            // three matches.
            MainWindow.fehlermeldung = "Es wurden " + gelöscht + " Dateien gelöscht.";
            MainWindow.fehler.ShowDialog();
        }
        //*******************************************************************************************************************
        #region Designer

        private Label label_ordner;
        private Button button_ordner;
        private Button button_weg;
        private FolderBrowserDialog folderBrowserDialog_ordner;

        private void InitializeComponent()
        {
            this.label_ordner = new Label();
            this.button_ordner = new Button();
            this.button_weg = new Button();
            this.folderBrowserDialog_ordner = new FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // label_ordner
            // 
            this.label_ordner.Location = new System.Drawing.Point(12, 12);
            this.label_ordner.Name = "label_ordner";
            this.label_ordner.Size = new System.Drawing.Size(376, 36);
            // 
            // button_ordner
            // 
            this.button_ordner.Location = new System.Drawing.Point(12, 55);
            this.button_ordner.Name = "button_ordner";
            this.button_ordner.Size = new System.Drawing.Size(185, 25);
            this.button_ordner.TabIndex = 0;
            this.button_ordner.Text = "Anderen Ordner auswählen...";
            this.button_ordner.UseVisualStyleBackColor = true;
            this.button_ordner.Click += new EventHandler(this.button_ordner_Click);
            // 
            // button_weg
            // 
            this.button_weg.Location = new System.Drawing.Point(203, 55);
            this.button_weg.Name = "button_weg";
            this.button_weg.Size = new System.Drawing.Size(185, 25);
            this.button_weg.TabIndex = 1;
            this.button_weg.Text = "Weg damit !";
            this.button_weg.UseVisualStyleBackColor = true;
            this.button_weg.Click += new EventHandler(this.button_weg_Click);
            // 
            // folderBrowserDialog_ordner
            // 
            this.folderBrowserDialog_ordner.Description = "Aus welchem Ordner soll der Datenmüll gelöscht werden ?";
            // 
            // Datenmüll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 92);
            this.Controls.Add(this.label_ordner);
            this.Controls.Add(this.button_ordner);
            this.Controls.Add(this.button_weg);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Datenmüll";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Weg damit !";
            this.Load += new EventHandler(this.Datenmüll_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
