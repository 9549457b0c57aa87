/*
 * Asks for a password twice and, when the entries match and are not empty, writes it to the
 * database under the key "pass" and closes. Empty or mismatching input shows the shared MainWindow
 * error dialog and leaves the form open for another try. Enter triggers the save button.
 */
using System;
using System.Windows.Forms;

namespace mdc
{
    //*******************************************************************************************************************
    //Passwortvergabe für eine freigeschaltete Lizenz (die Datenbankverbindung ist beim Aufruf offen)
    //*******************************************************************************************************************
    public class passwort : Form
    {
        public passwort()
        {
            InitializeComponent();
        }
        //*******************************************************************************************************************
        private void button_speichern_Click(object sender, EventArgs e)
        {
            // The title is set once and serves both error branches.
            MainWindow.infofenstertitel = "Hinweis";
            if (textBox_pass1.Text == "")
            {
                MainWindow.fehlermeldung = "Bitte geben Sie ein Passwort ein !";
                MainWindow.fehler.ShowDialog();
            }
            else if (textBox_pass1.Text != textBox_pass2.Text)
            {
                MainWindow.fehlermeldung = "Die beiden Passwörter stimmen nicht überein !";
                MainWindow.fehler.ShowDialog();
            }
            else
            {
                // The text is stored exactly as typed, with no trimming, so leading or trailing
                // spaces become part of the password.
                MainWindow.schreibe_db_wert("pass", textBox_pass1.Text);
                this.Close();
            }
        }
        //*******************************************************************************************************************
        #region Designer

        private Label label_pass1;
        private TextBox textBox_pass1;
        private Label label_pass2;
        private TextBox textBox_pass2;
        private Button button_speichern;

        private void InitializeComponent()
        {
            this.label_pass1 = new Label();
            this.textBox_pass1 = new TextBox();
            this.label_pass2 = new Label();
            this.textBox_pass2 = new TextBox();
            this.button_speichern = new Button();
            this.SuspendLayout();
            // 
            // label_pass1
            // 
            this.label_pass1.Location = new System.Drawing.Point(12, 15);
            this.label_pass1.Name = "label_pass1";
            this.label_pass1.Size = new System.Drawing.Size(130, 20);
            this.label_pass1.Text = "Passwort:";
            // 
            // textBox_pass1
            // 
            this.textBox_pass1.Location = new System.Drawing.Point(148, 12);
            this.textBox_pass1.Name = "textBox_pass1";
            this.textBox_pass1.PasswordChar = '*';
            this.textBox_pass1.Size = new System.Drawing.Size(180, 20);
            this.textBox_pass1.TabIndex = 0;
            // 
            // label_pass2
            // 
            this.label_pass2.Location = new System.Drawing.Point(12, 45);
            this.label_pass2.Name = "label_pass2";
            this.label_pass2.Size = new System.Drawing.Size(130, 20);
            this.label_pass2.Text = "Passwort wiederholen:";
            // 
            // textBox_pass2
            // 
            this.textBox_pass2.Location = new System.Drawing.Point(148, 42);
            this.textBox_pass2.Name = "textBox_pass2";
            this.textBox_pass2.PasswordChar = '*';
            this.textBox_pass2.Size = new System.Drawing.Size(180, 20);
            this.textBox_pass2.TabIndex = 1;
            // 
            // button_speichern
            // 
            this.button_speichern.Location = new System.Drawing.Point(148, 75);
            this.button_speichern.Name = "button_speichern";
            this.button_speichern.Size = new System.Drawing.Size(180, 25);
            this.button_speichern.TabIndex = 2;
            this.button_speichern.Text = "Passwort speichern";
            this.button_speichern.UseVisualStyleBackColor = true;
            this.button_speichern.Click += new EventHandler(this.button_speichern_Click);
            // 
            // passwort
            // 
            this.AcceptButton = this.button_speichern;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 112);
            this.Controls.Add(this.label_pass1);
            this.Controls.Add(this.textBox_pass1);
            this.Controls.Add(this.label_pass2);
            this.Controls.Add(this.textBox_pass2);
            this.Controls.Add(this.button_speichern);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "passwort";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Bitte vergeben Sie ein Passwort";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
