/*
 * Drives the application for tests as a user would. Starte queues a job to one background STA
 * thread that builds a MainWindow and runs its message loop. While it runs, a 100 ms timer finds
 * each newly shown modal dialog and answers it through the caller's callback, the shared auswahl
 * path, or by closing it. Error dialogs of type Fehlermeldung are recorded in meldungen before
 * they close, so tests can read them after Starte returns. Wähle, Fallenlassen and Feld reach
 * private fields and protected methods by reflection, Ordner and Dateien build and list temporary
 * folder trees, and Datenbank pipes SQL into the mysql client to read or reset the license row.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace mdc.Tests
{
    //*******************************************************************************************************************
    //Startet das Programm wie Program.Main und beantwortet seine Dialoge; alle Fenster laufen auf einem Thread.
    //Die Lizenzdatenbank liest und setzt es als root über das mysql-Programm, wie setup.sh.
    //*******************************************************************************************************************
    static class Programm
    {
        /// <summary>
        /// Texts of the error dialogs from the current run, each given as caption, colon, then
        /// MainWindow.fehlermeldung; it is cleared at the start of each Starte job and read by
        /// tests after Starte returns.
        /// </summary>
        public static List<string> meldungen = new List<string>();
        //womit Ordner- und Speichern-Dialoge beantwortet werden; null bricht sie ab
        public static string auswahl = null;
        /// <summary>
        /// Jobs for the single window thread; Starte adds one per run, and the thread runs them one
        /// after another, so two runs never overlap.
        /// </summary>
        private static BlockingCollection<Action> aufträge = new BlockingCollection<Action>();

        /// <summary>
        /// Runs once, on first use of the class, so every run shares the same window thread.
        /// </summary>
        static Programm()
        {
            // The thread blocks in GetConsumingEnumerable until a job arrives; nothing in this
            // class completes the collection, so the loop lasts as long as the process.
            Thread fensterthread = new Thread(() => { foreach (Action auftrag in aufträge.GetConsumingEnumerable()) { auftrag(); } });
            // Background, so the waiting thread does not keep the test process alive after the
            // tests finish.
            fensterthread.IsBackground = true;
            // Windows Forms and the common dialogs need a single-threaded apartment, and it must
            // be set before Start.
            fensterthread.SetApartmentState(ApartmentState.STA);
            fensterthread.Start();
        }
        //*******************************************************************************************************************
        //antwort bekommt jeden Dialog außer den Meldungen und sagt, ob sie ihn beantwortet hat;
        //sonst werden Ordner- und Speichern-Dialoge mit auswahl beantwortet und alle anderen geschlossen
        public static void Starte(Action<MainWindow> aufgabe, Func<Form, bool> antwort = null)
        {
            // Written on the window thread and read here only after fertig is set, which orders
            // the write before the read.
            Exception fehler = null;
            ManualResetEventSlim fertig = new ManualResetEventSlim();
            aufträge.Add(() =>
            {
                try
                {
                    meldungen.Clear();
                    MainWindow fenster = new MainWindow();
                    // Dialogs already handed to an answer; without this set, a dialog still open
                    // at the next tick would be answered a second time.
                    HashSet<Form> offen = new HashSet<Form>();
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                    // The timer ticks on the window thread in any message loop there, including
                    // the loop of a modal dialog, so it can see dialogs that block the task.
                    timer.Interval = 100;
                    timer.Tick += (s, e) =>
                    {
                        // Works on a copy of OpenForms, because forms opening or closing would
                        // change the live collection.
                        foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
                        {
                            // Skips the main window, hidden or modeless forms, and dialogs already
                            // taken.
                            if (dialog == fenster || !dialog.Visible || !dialog.Modal || offen.Contains(dialog)) { continue; }
                            offen.Add(dialog);
                            // Records the message while the dialog is still open; for example, a
                            // dialog titled Hinweis gives "Hinweis: " followed by the text.
                            if (dialog is Fehlermeldung) { meldungen.Add(dialog.Text + ": " + MainWindow.fehlermeldung); }
                            // The answer is posted instead of run inside the tick, so the tick
                            // returns first and the dialog is answered from its own modal loop.
                            dialog.BeginInvoke(new Action(() =>
                            {
                                // Order of cases: error dialogs are always closed, then the
                                // callback gets its turn, then folder or save dialogs take
                                // auswahl, and anything left is closed.
                                if (dialog is Fehlermeldung) { dialog.Close(); }
                                else if (antwort != null && antwort(dialog)) { }
                                else if (dialog.GetType().Name == "DialogForm" && auswahl != null) { Wähle(dialog, auswahl); }
                                else { dialog.Close(); }
                                // After the answer the form is no longer tracked; if it is still
                                // open and modal at a later tick, it is answered again.
                                offen.Remove(dialog);
                            }));
                        }
                    };
                    // Shown fires once the main window is visible and its loop runs, so the task
                    // sees a started program; closing the window afterwards ends Application.Run.
                    fenster.Shown += (s, e) =>
                    {
                        // Exceptions from the task, including failed asserts, are kept and
                        // rethrown by Starte on the test thread.
                        try { aufgabe(fenster); }
                        catch (Exception x) { fehler = x; }
                        fenster.Close();
                    };
                    timer.Start();
                    // Blocks this job until the main window closes, while dialogs keep being
                    // answered by the timer.
                    Application.Run(fenster);
                    timer.Dispose();
                }
                catch (Exception x) { fehler = x; }
                // Reached after success or failure, so Starte stops waiting in both cases.
                fertig.Set();
            });
            // A run that hangs fails the test after two minutes, but it still occupies the window
            // thread, so later Starte calls queue behind it.
            Assert.True(fertig.Wait(TimeSpan.FromMinutes(2)), "Das Programm hängt");
            // Wraps the error so its message marks it as coming from inside the program, and keeps
            // the original as the inner exception.
            if (fehler != null) { throw new Exception("Im Programm: " + fehler.Message, fehler); }
        }
        //*******************************************************************************************************************
        //wählt im Ordner- oder Speichern-Dialog pfad aus und bestätigt, wie ein Benutzer
        public static void Wähle(Form dialog, string pfad)
        {
            // The shown form keeps the CommonDialog that opened it in its private field owner.
            CommonDialog komponente = Feld<CommonDialog>(dialog, "owner");
            if (komponente is FolderBrowserDialog)
            {
                ((FolderBrowserDialog)komponente).SelectedPath = pfad;
                // Clicks the private OK button, so the dialog accepts SelectedPath through its own
                // click handling.
                Feld<Button>(komponente, "okButton").PerformClick();
            }
            else
            {
                // File dialogs take the path typed into their file name box and then confirm
                // through the open/save button.
                Feld<ComboBox>(komponente, "fileNameComboBox").Text = pfad;
                Feld<Button>(komponente, "openSaveButton").PerformClick();
            }
        }
        //*******************************************************************************************************************
        //lässt Dateien und Ordner auf die Liste des Fensters fallen, wie Drag&Drop
        public static void Fallenlassen(MainWindow fenster, params string[] pfade)
        {
            // Builds drop data in the FileDrop format with the given paths; position and key state
            // are zero.
            DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, pfade), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
            // OnDragDrop is protected on Control, so reflection calls it on the private song list,
            // which raises its DragDrop event as a real drop would.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Feld<ListView>(fenster, "listView_songs"), new object[] { drop });
        }
        //*******************************************************************************************************************
        //die Regeln fürs Bereinigen: alle Einstellungen aus Setup aus, außer den genannten
        public static void Regeln(params string[] an)
        {
            // Each of these nine settings becomes true only if it is named in an; for example,
            // Regeln("rename") turns rename on and the other eight off.
            foreach (string regel in new[] { "overwrite", "rename", "gross", "nummern_entf", "blacklistcheck", "punkte_entf", "unterstriche_entf", "klammern_entf", "show_errors" })
            {
                Properties.Settings.Default[regel] = an.Contains(regel);
            }
        }
        //*******************************************************************************************************************
        //ein neuer Ordner mit diesen Dateien (Pfade darin, Inhalt ist der Pfad)
        public static string Ordner(params string[] dateien)
        {
            // A fresh GUID name keeps each folder apart from other tests and earlier runs.
            string ordner = Path.Combine(Path.GetTempPath(), "mdc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ordner);
            foreach (string datei in dateien)
            {
                // Creates the subfolders of relative names such as b/B.NFO before the file is
                // written.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(ordner, datei)));
                // The content is the relative name itself, so no file needs separate test data.
                File.WriteAllText(Path.Combine(ordner, datei), datei);
            }
            return ordner;
        }
        //*******************************************************************************************************************
        public static string[] Dateien(string ordner)
        {
            // Paths are made relative to ordner, with the +1 dropping the separator, and sorted
            // ordinally so the expected arrays have a fixed order.
            return Directory.GetFiles(ordner, "*", SearchOption.AllDirectories).Select(datei => datei.Substring(ordner.Length + 1)).OrderBy(datei => datei, StringComparer.Ordinal).ToArray();
        }
        //*******************************************************************************************************************
        //ein privates Feld, auch aus einer Basisklasse
        public static T Feld<T>(object objekt, string name)
        {
            // Walks from the object's own type up through its base types, because GetField with
            // NonPublic does not return private fields declared in a base class.
            for (Type typ = objekt.GetType(); ; typ = typ.BaseType)
            {
                FieldInfo feld = typ.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (feld != null) { return (T)feld.GetValue(objekt); }
            }
        }
        //*******************************************************************************************************************
        public static string Datenbank(string sql)
        {
            // -N drops column headers and -B prints rows tab-separated, one per line, from the mdc
            // database.
            ProcessStartInfo start = new ProcessStartInfo("mysql", "-N -B mdc");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            Process mysql = Process.Start(start);
            mysql.StandardInput.WriteLine(sql);
            // Closing input ends the script, so the client runs the statements and exits.
            mysql.StandardInput.Close();
            // Output is read fully before WaitForExit, so the client cannot stall on a full pipe;
            // the trailing newline is trimmed, so a single value 5 comes back as "5".
            string ausgabe = mysql.StandardOutput.ReadToEnd().TrimEnd('\n');
            mysql.WaitForExit();
            return ausgabe;
        }
        //*******************************************************************************************************************
        private static string Lizenztabelle()
        {
            // Finds the license table by its pc_id column instead of by a fixed table name.
            return Datenbank("SELECT table_name FROM information_schema.columns WHERE table_schema = 'mdc' AND column_name = 'pc_id';");
        }
        //*******************************************************************************************************************
        public static string Lizenzwert(string spalte)
        {
            // spalte may list several columns, which come back tab-separated, as the start test
            // compares.
            return Datenbank("SELECT " + spalte + " FROM " + Lizenztabelle() + ";");
        }
        //*******************************************************************************************************************
        //dieser PC ist neu: keine Lizenzzeile, Version 1.0 in der Datenbank
        public static void NeuerPC()
        {
            // Empties the license table and sets every row of versionen to 1.0, so the next start
            // behaves like the first start on a new PC.
            Datenbank("DELETE FROM " + Lizenztabelle() + "; UPDATE versionen SET version = '1.0';");
        }
    }
}
