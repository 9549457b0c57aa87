/*
 * Edits the persisted list of performer names whose leading digits must survive cleaning (for
 * example 2Pac). On load the form copies the settings collection into the list box. Adding and
 * removing change the collection first, save the settings, and then mirror the change in the list
 * box, so position i in the box always matches position i in the collection.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace mdc
{
    //*******************************************************************************************************************
    //Blacklist der Interpretennamen: Namen, deren Zahlen am Anfang beim Bereinigen stehen bleiben ( z.B. 2Pac )
    //*******************************************************************************************************************
    public class names : Form
    {
        /// <summary>
        /// Read once when the form is created; every edit goes to this collection and is written
        /// back by speichern.
        /// </summary>
        private StringCollection namensliste = Properties.Settings.Default.names;
        //*******************************************************************************************************************
        public names()
        {
            InitializeComponent();
        }
        //*******************************************************************************************************************
        private void names_Load(object sender, EventArgs e)
        {
            foreach (string name in namensliste)
            {
                listBox_names.Items.Add(name);
            }
        }
        //*******************************************************************************************************************
        private void speichern()
        {
            //neu zuweisen: erst dann gilt die Liste als geändert und wird gespeichert
            Properties.Settings.Default.names = namensliste;
            // Saving on every change means no separate confirm step is needed before closing the
            // form.
            Properties.Settings.Default.Save();
        }
        //*******************************************************************************************************************
        private void button_hinzufügen_Click(object sender, EventArgs e)
        {
            string name = textBox_name.Text.Trim();
            // Only blank or whitespace-only input is rejected. Duplicates are accepted and appear
            // twice in both the collection and the list box.
            if (name == "")
            {
                MainWindow.infofenstertitel = "Hinweis";
                MainWindow.fehlermeldung = "Bitte geben Sie einen Interpretennamen ein !";
                MainWindow.fehler.ShowDialog();
                return;
            }
            namensliste.Add(name);
            speichern();
            listBox_names.Items.Add(name);
            textBox_name.Text = "";
        }
        //*******************************************************************************************************************
        private void button_entfernen_Click(object sender, EventArgs e)
        {
            int nummer = listBox_names.SelectedIndex;
            // SelectedIndex is -1 when nothing is marked, and the click then does nothing.
            if (nummer < 0) { return; }

            // Removing by index is correct only because both lists were filled in the same order
            // and every change hits both at the same position; removing index 2 drops the third
            // name from each.
            namensliste.RemoveAt(nummer);
            speichern();
            listBox_names.Items.RemoveAt(nummer);
        }
        //*******************************************************************************************************************
        #region Designer

        private ListBox listBox_names;
        private TextBox textBox_name;
        private Button button_hinzufügen;
        private Button button_entfernen;

        private void InitializeComponent()
        {
            this.listBox_names = new ListBox();
            this.textBox_name = new TextBox();
            this.button_hinzufügen = new Button();
            this.button_entfernen = new Button();
            this.SuspendLayout();
            // 
            // listBox_names
            // 
            this.listBox_names.Location = new System.Drawing.Point(12, 12);
            this.listBox_names.Name = "listBox_names";
            this.listBox_names.Size = new System.Drawing.Size(276, 186);
            this.listBox_names.TabIndex = 3;
            // 
            // textBox_name
            // 
            this.textBox_name.Location = new System.Drawing.Point(12, 209);
            this.textBox_name.Name = "textBox_name";
            this.textBox_name.Size = new System.Drawing.Size(180, 20);
            this.textBox_name.TabIndex = 0;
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
            this.button_entfernen.Text = "Markierten Namen entfernen";
            this.button_entfernen.UseVisualStyleBackColor = true;
            this.button_entfernen.Click += new EventHandler(this.button_entfernen_Click);
            // 
            // names
            // 
            this.AcceptButton = this.button_hinzufügen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 271);
            this.Controls.Add(this.listBox_names);
            this.Controls.Add(this.textBox_name);
            this.Controls.Add(this.button_hinzufügen);
            this.Controls.Add(this.button_entfernen);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "names";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Blacklist Interpretennamen";
            this.Load += new EventHandler(this.names_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
