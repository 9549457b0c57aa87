/*
 * Provides one shared message dialog for the program. Callers set MainWindow.infofenstertitel and
 * MainWindow.fehlermeldung and then call ShowDialog on MainWindow.fehler. The dialog copies both
 * values into its title and label each time it becomes visible.
 */
using System;
using System.Windows.Forms;

namespace mdc
{
    //*******************************************************************************************************************
    //das Meldungsfenster des Programms: Titel und Text kommen bei jedem Anzeigen aus
    //MainWindow.infofenstertitel und MainWindow.fehlermeldung
    //*******************************************************************************************************************
    public class Fehlermeldung : Form
    {
        public Fehlermeldung()
        {
            InitializeComponent();
        }
        //*******************************************************************************************************************
        private void Fehlermeldung_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged also fires when the dialog hides, and only the showing case reloads
            // the text.
            if (this.Visible)
            {
                this.Text = MainWindow.infofenstertitel;
                label_meldung.Text = MainWindow.fehlermeldung;
            }
        }
        //*******************************************************************************************************************
        #region Designer

        private Label label_meldung;
        private Button button_ok;

        /// <summary>
        /// The OK button carries DialogResult.OK, so clicking it or pressing Enter ends ShowDialog
        /// without a click handler of its own.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_meldung = new Label();
            this.button_ok = new Button();
            this.SuspendLayout();
            // 
            // label_meldung
            // 
            this.label_meldung.Dock = DockStyle.Fill;
            this.label_meldung.Name = "label_meldung";
            this.label_meldung.Padding = new Padding(12);
            this.label_meldung.TabIndex = 1;
            this.label_meldung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_ok
            // 
            this.button_ok.DialogResult = DialogResult.OK;
            this.button_ok.Dock = DockStyle.Bottom;
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(460, 28);
            this.button_ok.TabIndex = 0;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // Fehlermeldung
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 260);
            this.Controls.Add(this.label_meldung);
            this.Controls.Add(this.button_ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Fehlermeldung";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.VisibleChanged += new EventHandler(this.Fehlermeldung_VisibleChanged);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
