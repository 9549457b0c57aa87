/*
 * Implements the main window of a music-file renaming tool together with a database-backed trial
 * and licence check. On load it fills the list of accepted audio extensions and reads settings,
 * then start pings a host, opens the MySQL connection, reads the trial limit and goes through
 * LizenzLeser to programmstart. Files or folders dropped on the list view are collected on a
 * worker thread and added to the list through Invoke. The clean button can copy them to a chosen
 * folder on a second thread and then renames them on a third, while the UI thread pumps messages
 * until a shared flag is set. Nearly all state lives in static fields shared by these threads, and
 * every database helper expects condb to be open from db_connect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using MySql.Data.MySqlClient;

namespace mdc
{

    public class MainWindow : Form
    {
        //*******************************************************************************************************************
        //Debug-Vars für Testzwecke
        //*******************************************************************************************************************
        public static bool interpretnamendebug = false;
        /// <summary>
        /// When set, clean_names shows a message box at each cleaning and rename step, including
        /// the path, the changed flag and each retry.
        /// </summary>
        public static bool renamefiledebug = false;
        /// <summary>
        /// When set, update_gewählt shows every selected index and clean_names shows a wait status
        /// while stripping leading characters.
        /// </summary>
        public static bool UIdebug = false;
        /// <summary>
        /// Number of files renamed on this machine. db_lizenzupdate reads it from the licence row
        /// and testdateikorrektur increments it and writes it back after each processed file in
        /// trial mode.
        /// </summary>
        public static int umbenannte = 0;
        //*******************************************************************************************************************
        //allgemeine Programmvars
        //*******************************************************************************************************************
        public static bool erststart = true;
        /// <summary>
        /// Trial file limit. The value here is only a default; start overwrites it from the
        /// testwerte table before any licence logic runs, and db_lizenzupdate derives nochfrei from
        /// it.
        /// </summary>
        public static int testmaximum = 10;
        /// <summary>
        /// Set once the trial counter reaches zero, in programmstart and test_vorbei, just before
        /// the process exits.
        /// </summary>
        public static bool abgelaufen = false;
        //*******************************************************************************************************************
        //Datenbankvars
        //*******************************************************************************************************************
        public static string db_host = "";
        public static string db_username = "";
        public static string db_port = "";
        public static string db_userpw = "";
        public static string db_name = "";
        /// <summary>
        /// Name of the licence table. Every licence query and update concatenates it directly into
        /// the SQL text.
        /// </summary>
        public static string tabelle = "";
        //*******************************************************************************************************************
        //ThreadTrigger-Vars
        //*******************************************************************************************************************
        public static bool copyready = false;
        /// <summary>
        /// Set by clean_names when its loop ends; bereinigung_start waits on it before it rebuilds
        /// the list view.
        /// </summary>
        public static bool cleanready = false;
        public static bool lizenzfehler = false;

        /// <summary>
        /// Single message dialog shared by the whole class. Callers pass text by assigning
        /// fehlermeldung and infofenstertitel first and then call ShowDialog.
        /// </summary>
        public static System.Windows.Forms.Form fehler = new Fehlermeldung();
        /// <summary>
        /// Base address from which preisurl builds the price list address.
        /// </summary>
        public static string stamm_url = "http://software.vendor.example/";
        public static string info_url = "http://software.vendor.example/";
        //*******************************************************************************************************************
        //Rückgabewerte Catch-Sammler
        //*******************************************************************************************************************
        public static string fehlermeldung = "";
        /// <summary>
        /// Window title of the shared message dialog, set together with fehlermeldung.
        /// </summary>
        public static string infofenstertitel = "FEHLER";

        //*******************************************************************************************************************
        //für die Use-Vars
        //*******************************************************************************************************************
        public static bool test = true;
        /// <summary>
        /// Remaining trial files, computed as testmaximum minus umbenannte in db_lizenzupdate and
        /// decremented after each processed file.
        /// </summary>
        public static int nochfrei = 0;
        public static int testzeitraum = 0;
        public static bool teststopp = false;

        //*******************************************************************************************************************
        //. . . . . . . . . . . . . . . . . . .  Update-Var -  . . . . . . . . . . . . . . . . . . . . . . . . . . . . . . . . 
        public static string version = "1.0";

        /// <summary>
        /// Static instance built when the class is first used. It is a separate object from the
        /// window that Program.Main passes to Application.Run.
        /// </summary>
        public static MainWindow mainfenster = new MainWindow();

        //*******************************************************************************************************************
        //Vars für Clean
        //*******************************************************************************************************************
        public static bool showErrors = false;
        //.............................................
        public static List<string> clean_extensions = new List<string>();
        public static List<bool> clean_extensions_bools = new List<bool>();
        /// <summary>
        /// Loaded from the cleanUP setting at load time; cleanUP itself is reset to false at the
        /// start of every clean click.
        /// </summary>
        public static bool cleanUP_ACTIVATE = false;
        public static bool cleanUP = false;
        /// <summary>
        /// Folder in which the current file is renamed: the copy target when copying, otherwise the
        /// file's own folder. clean_names builds every target path from it.
        /// </summary>
        public static string songordnerpfad = "";

        //*******************************************************************************************************************
        //sonstige Vars
        //*******************************************************************************************************************

        public static bool ladesperre = false;
        /// <summary>
        /// Completion flag of ladeSongsThread; listView_songs_DragDrop spins on it until the worker
        /// sets it.
        /// </summary>
        public static bool fertig = false;

        /// <summary>
        /// Accepted audio extensions, filled in MainWindow_Load and checked by dateiendungOK with a
        /// case-insensitive suffix match.
        /// </summary>
        public static List<string> dateiendungen = new List<string>();

        /// <summary>
        /// Current file name with extension of the file clean_names is working on. It is updated
        /// after each successful rename so that later steps compare against and rename from the new
        /// name.
        /// </summary>
        public static string ursprungsname = "";

        /// <summary>
        /// Phase marker, set to "laden", "kopieren", "cleanen" or empty. The cancel button uses it
        /// to choose which worker thread to abort.
        /// </summary>
        public static string machgrad = "";
        /// <summary>
        /// Target path of the last rename attempt. The catch blocks test its length against 259
        /// characters to tell a too-long path from other failures.
        /// </summary>
        public static string längenteststring = "";
        public static string abfragetext = "";

        //*******************************************************************************************************************
#region Fenster

        //. . . . . . . . . . . . . . . . . . . . . . . . . . . . . Startup / Fenster  - . . . . . . . . . . . . . . . . . . . .
        public static System.Windows.Forms.Form kaufen;
        /// <summary>
        /// Shared connection. Each db_connect call replaces it with a new, opened connection, and
        /// the query helpers all run on whatever it currently holds.
        /// </summary>
        public static MySqlConnection condb;
        System.Net.WebClient internetclient = new System.Net.WebClient();
        /// <summary>
        /// Dialog used by updateprüfung for the update notice; it is replaced by a fresh instance
        /// if showing it throws.
        /// </summary>
        Fehlermeldung infofenster = new Fehlermeldung();

        /// <summary>
        /// Offset table read by pup.
        /// </summary>
        private int[] pupArr = new int[] { -1, -2, 2, -1, 1 };

        /// <summary>
        /// Invoice values filled in bestellbestätigungRechnungToolStripMenuItem_Click: the
        /// surcharge and its text from berechne_paypal, the base price and the customer fields from
        /// the licence row.
        /// </summary>
        private decimal paypal = 0;
        private string paypal_string = "";
        private decimal gesamtpreis = 0;
        private string gesamtpreis_string = "";
        private string preis = "";
        private string mail = "";
        private string vornamen = "";
        private string nachnamen = "";

        //. . . . . . . . . . . . . . . . . . . . . . . . . . . - Variablen intern in Funktionen. . . . . . . . . . . . . . . . . 

        private List<int> gewählte_dateinummern = new List<int>();

        /// <summary>
        /// Copy target folder ending in a backslash, or empty when no copy is made. clean_names and
        /// kopiere append file names to it directly.
        /// </summary>
        private string copyfolderpath = "";
        /// <summary>
        /// Product name inserted into the invoice HTML and into the transfer reference text.
        /// </summary>
        private string produktname = "LANTENEX MusikDateiCleaner";
        //. . . . . . . . . . . . . . . . . . . . . . .  Var für Webzugriff auf RechnungsInfos . . . . . . . . . . . . . . . . . .

        private string empfängername = "";
        private string institut = "";
        private string kontonummer = "";
        private string bankleitzahl = "";
        private string iban = "";
        private string bic = "";

        /// <summary>
        /// Header image address and payment link embedded in the invoice HTML; paypalurl is rebuilt
        /// on every invoice request.
        /// </summary>
        private string headerurl = "http://www.vendor.example/pics/mailheader2.png";
        private string paypalurl = "";

        /// <summary>
        /// Cancel flag shared by all three worker loops. The cancel button sets it, kopiere sets it
        /// on a copy error, and each loop checks it between steps.
        /// </summary>
        public bool ladeabbruch = false;

        /// <summary>
        /// Worker threads for loading, copying and renaming; the cancel button aborts the one that
        /// machgrad names.
        /// </summary>
        public Thread ladeThread;
        public Thread kopierThread;
        public Thread cleanThread;

        //*******************************************************************************************************************
        #region LANTENEX_MUSIKDATEICLEANER
        //*******************************************************************************************************************
        //*******************************       LANTENEX_MUSIKDATEICLEANER       *******************************************
        //*******************************************************************************************************************
        private List<string> songs = new List<string>();
        private List<string> songpfade = new List<string>();
        /// <summary>
        /// Paths as dropped, either files or folders, read by ladeSongsThread.
        /// </summary>
        private List<string> pfade = new List<string>();
        /// <summary>
        /// New names with extension, one per processed file, in the same order as songs.
        /// bereinigung_start uses it for the "after" column and for the renamed count.
        /// </summary>
        private List<string> songs_temp = new List<string>();
        private List<string> rename_protocol = new List<string>();
        /// <summary>
        /// Full paths of copied files, filled by kopiere and cleared at the start of each copy and
        /// clean phase.
        /// </summary>
        private List<string> copypfade = new List<string>();

        /// <summary>
        /// Snapshot of the working name before each cleaning step; comparing it with the result
        /// afterwards marks the file as changed.
        /// </summary>
        public string vergleich = "";
        //*******************************************************************************************************************
        public MainWindow()
        {
            // Creates all controls and wires the event handlers, including MainWindow_Load, so it
            // must run before anything touches a control.
            InitializeComponent();

            // Turns on double buffering for the list so that adding many rows one at a time during
            // loading does not flicker.
            SetDoubleBuffered(listView_songs);
        }
        //*******************************************************************************************************************
        private void MainWindow_Load(object sender, EventArgs e)
        {
            // Connection values must be set before start, because start calls db_connect
            // immediately. Port and table name are passed through pup before use.
            db_host = Properties.Settings.Default.db_host;
            db_username = "DB_USERNAME";
            db_port = pup("45.7");
            db_userpw = "DB_PASSWORD";
            db_name = Properties.Settings.Default.db_name;
            tabelle = pup("nfa`mkxfo|co");

            // Only these suffixes pass dateiendungOK; the comparison lowercases the file name, so
            // the entries here must stay lowercase.
            dateiendungen.Add(".mp3");
            dateiendungen.Add(".flac");
            dateiendungen.Add(".wav");
            dateiendungen.Add(".m4a");
            dateiendungen.Add(".wma");
            dateiendungen.Add(".aac");
            dateiendungen.Add(".ogg");
            dateiendungen.Add(".aif");

            // Clean settings are read here and read again at the end of programmstart.
            clean_extensions = Properties.Settings.Default.clean_ext;
            clean_extensions_bools = Properties.Settings.Default.clean_bools;
            cleanUP_ACTIVATE = Properties.Settings.Default.cleanUP;

            // Runs the network, licence and startup sequence inside the Load event, so the form is
            // only shown once that sequence calls this.Show.
            start();
        }
        //*******************************************************************************************************************
        private void start()
        {
            // InternetVerbindung only reports whether a ping could be sent. Without it the program
            // shows a message and ends the process, so no later step runs offline.
            if (InternetVerbindung())
            {
                db_connect();
                // The trial limit is read before LizenzLeser, because the welcome text and the
                // free-file count both use testmaximum.
                testmaximum = Convert.ToInt32(suche_db_testwerte());

                // LizenzLeser and the methods it calls may open new connections and so replace
                // condb; the Close afterwards closes whichever connection is current.
                LizenzLeser();
                condb.Close();
            }
            else
            {
                infofenstertitel = "FEHLER";
                fehlermeldung = "Sorry ! Ohne Internetverbindung läuft dieses Programm nicht !";
                fehler.ShowDialog();
                Environment.Exit(0);
            }
        }
        //*******************************************************************************************************************
        public static bool InternetVerbindung()
        {
            // Returns true whenever Ping.Send completes without an exception, whatever the reply
            // status, so a timed-out reply still counts as connected.
            Ping ping = new Ping();
            try
            { ping.Send("www.google.de"); return true; }
            catch { return false; }
        }
        //*******************************************************************************************************************
        private void LizenzLeser()
        {
            // Branches on the licence row for this machine. If the row exists, an empty lizenz_id
            // means trial, a lizenz_id equal to the fingerprint means licensed, and anything else
            // shows an error and exits. If no row exists, a first start creates one and starts the
            // trial.
            if (db_eintrag_exisitiert("pc_id", id()))
            {
                // suche_db_wert returns an empty string for a NULL column, because DBNull converts
                // to an empty string, so a NULL lizenz_id is treated like an empty one.
                if (suche_db_wert("lizenz_id") == "")
                {
                    //Gestoppter Test
                    Properties.Settings.Default.Test = false;
                    // Test is saved as false here, but testen_aktivieren ends by saving Test as
                    // true again before programmstart reads it.
                    Properties.Settings.Default.Save();
                    test = true;
                    testen_aktivieren();
                    programmstart();
                }
                else if (suche_db_wert("lizenz_id") == FingerPrint.Value())
                {
                    //aktiver getätigte Lizenz
                    Properties.Settings.Default.Test = false;
                    Properties.Settings.Default.Save();
                    test = false;
                    // In licensed mode the order menu entry stays visible; programmstart renames
                    // it to show the licence data.
                    zumBestellformularToolStripMenuItem.Visible = true;
                    Application.DoEvents();
                    programmstart();
                }
                else
                {
                    // Any other stored licence value is treated as an error: the message is set,
                    // trial mode is saved, and zeige_lizenzfehler shows it and ends the process.
                    fehlermeldung = "Lizenzfehler !\r\nBitte wenden Sie sich an den Support !\r\nsupport@vendor.example";
                    Properties.Settings.Default.Test = true;
                    Properties.Settings.Default.Save();
                    test = true;
                    Application.DoEvents();
                    zeige_lizenzfehler();
                }
            }
            else
            {
                if (erststart)
                {
                    //neue Lizenz
                    ID_Prüfung();
                    testen_aktivieren();

                    zeige_begrüßung();
                    programmstart();
                }
                else
                {
                    // Without a licence row outside a first start, the message is shown and the
                    // process ends.
                    fehlermeldung = "Sorry ! Keine Verbindung zum Lizenzserver möglich !";
                    zeige_lizenzfehler();
                }
            }
        }
        //*******************************************************************************************************************
        private void programmstart()
        {
            // Test is the persisted mode: false means licensed, and in that case a missing
            // password in the licence row opens the password dialog modally.
            if (!Properties.Settings.Default.Test)
            {
                zumBestellformularToolStripMenuItem.Text = "Ihre Lizenzdaten";
                

                if (suche_db_wert("pass") == "")
                {
                    passwort neu = new passwort();
                    neu.ShowDialog();
                }
            }
            else
            {
                // In trial mode with a previous order, the menu entry shows order data instead of
                // the order form.
                if (Properties.Settings.Default.bestellt == true)
                {
                    zumBestellformularToolStripMenuItem.Text = "Ihre Bestelldaten";
                }
            }
            // Opens its own connection, updates the counters and the login data, and recomputes
            // nochfrei before the title below shows it.
            db_lizenzupdate();

            if (Properties.Settings.Default.Test)
            {
                test = true;
                // The title shows the remaining free files, for example testmaximum 10 with 7
                // already renamed shows 3.
                this.Text = "LANTENEX MusikDateiCleaner ( MDC ) (Testversion) - noch " + nochfrei + " Dateien frei";
            }
            else
            {
                test = false;
            }

            // Repeats the menu text decision; exceptions from it are ignored.
            try { if (!Properties.Settings.Default.Test) { zumBestellformularToolStripMenuItem.Text = "Ihre Lizenzdaten"; } else { if (Properties.Settings.Default.bestellt == true) { zumBestellformularToolStripMenuItem.Text = "Ihre Bestelldaten"; } } }
            catch { }

            // Shows the window from inside the Load sequence and pumps messages so that it is
            // drawn before the update check and the second counter update.
            this.Show();           
            Application.DoEvents();

            // updateprüfung reads from condb and closes it, so a fresh connection is opened first.
            db_connect();
            updateprüfung();
            
            // db_lizenzupdate runs a second time here, so each startup raises programstarts, and
            // in trial mode testlaufanzahl, by two.
            db_lizenzupdate();

            // The single & evaluates both sides. With testmaximum 10 and umbenannte 10, nochfrei
            // is 0, so the trial counts as used up and test_vorbei ends the program.
            if (test == true & nochfrei < 1)
            {
                abgelaufen = true;
                this.Text = "LANTENEX MusikDateiCleaner ( MDC ) (Testversion abgelaufen)";
                test_vorbei();
            }

             // Fits the name column to the window width once the form is shown.
             SpaltenbreiteAnpassen(listView_songs); 

            clean_extensions = Properties.Settings.Default.clean_ext;
            clean_extensions_bools = Properties.Settings.Default.clean_bools;
        }
        //*******************************************************************************************************************
        private void test_vorbei()
        {
            // Brings the window forward so the notice appears over it, and disables the list so no
            // more files can be dropped.
            this.Show();
            this.BringToFront();
            this.Activate();
            Application.DoEvents();
            test = true;
            abgelaufen = true;
            this.listView_songs.Enabled = false;

            fehlermeldung = "Das Dateianzahllimit dieser Testversion ist erreicht !\n\rSie haben den LANTENEX MDC nun testen können,\n\rsollte er Ihnen gefallen, so können Sie nun eine Lizenz bestellen.";
            infofenstertitel = "Hinweis";
            fehler.ShowDialog();

            // Shows the order form modally and then ends the process whatever the user does in it.
            kaufen_zeigen();
            System.Environment.Exit(0);
        }
        //*******************************************************************************************************************
        private void updateprüfung()
        {

            // The version lookup needs the connection opened by the caller and closes it right
            // afterwards.
            string vers = suche_version_wert("mdc").ToString();
            condb.Close();
            try
            {
                // Both versions are parsed as decimals with the invariant culture. "1.0" against
                // "1.2" shows the notice, but "1.9" against "1.10" does not, because 1.10 equals
                // 1.1 as a decimal. Parse errors are swallowed, so no notice appears.
                if (Convert.ToDecimal(version, System.Globalization.CultureInfo.InvariantCulture) < Convert.ToDecimal(vers, System.Globalization.CultureInfo.InvariantCulture))
                {
                    infofenstertitel = "Updateinfo";
                    fehlermeldung = "Es ist eine neue Version (v" + vers + ") verfügbar. Zum herunterladen gehen Sie im Menüpunkt Info auf Version und Update.";
                    // If showing the stored dialog throws, a fresh dialog is created and shown
                    // instead.
                    try { infofenster.ShowDialog(); }
                    catch { infofenster = new Fehlermeldung(); infofenster.ShowDialog(); }
                }

            }
            catch { }
         } 
        //*******************************************************************************************************************
        public static bool istBuchstabe(string strAlphanum)
        {

            // True only when the trimmed input is non-empty and made only of ASCII letters.
            // Digits, umlauts and punctuation give false, and a single space trims to an empty
            // string and also gives false, which is why clean_names strips leading spaces like
            // digits.
            Regex reg_check = new Regex("^[A-Za-z]+$");
            return reg_check.IsMatch(strAlphanum.Trim());
        }
        //*******************************************************************************************************************
        public static void SetDoubleBuffered(Control control)
        {
            // DoubleBuffered is a protected property of Control, so it can only be set from
            // outside through reflection with non-public instance binding.
            typeof(Control).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty, null, control, new object[] { true });
        }
        //******************************************************************************************************************
        //. . . . . . . . . . . . . . . . . . . . . . . . . Klicks im Menü / buttons etc. . . . . . . . . . . . . . . . . . . . 
        //*******************************************************************************************************************
        private void zumBestellformularToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the order form without blocking, so several copies can be open at once.
            Kaufen zumKaufen = new Kaufen();
            zumKaufen.Show();
        }
        //*******************************************************************************************************************
        private void bestellbestätigungRechnungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Builds the order confirmation: it reads order and customer fields from the licence
            // row and bank details from the bankdaten table, computes the PayPal surcharge,
            // assembles the HTML, then asks for a save location and opens the saved file.
            string rechnung = "";
            try
            {
                db_connect();
                // preis must be filled before berechne_paypal runs, because the surcharge is
                // computed from it.
                preis = suche_db_wert("betrag");
                vornamen = suche_db_wert("vorname");
                nachnamen = suche_db_wert("nachname");
                this.mail = suche_db_wert("mail");
                string dat = suche_db_wert("bestelldatum");
                // Country code from Kaufen.land; berechne_paypal reads the same value to choose
                // its rate, and it is printed next to the surcharge.
                string toplevel = Kaufen.land();

                kontonummer = suche_db_daten("bankdaten",  "kontonummer");
                empfängername = suche_db_daten("bankdaten", "empfängername");
                institut = suche_db_daten("bankdaten", "institut");
                bankleitzahl = suche_db_daten("bankdaten", "bankleitzahl");
                iban = suche_db_daten("bankdaten", "iban");
                bic = suche_db_daten("bankdaten", "bic");
                // All lookups are done, so the connection is closed before the price is computed.
                condb.Close();

                berechne_paypal();

                // Convert.ToDecimal parses the stored price with the current culture. The "0.##"
                // format drops trailing zeros, for example 20.87 stays "20.87" and 21.00 becomes
                // "21".
                gesamtpreis = paypal + Convert.ToDecimal(preis);
                gesamtpreis_string = gesamtpreis.ToString("0.##");

                // The total is formatted with the current culture, which may use a comma, so
                // commas are replaced with dots for the payment link; the machine id is sent as
                // the item number.
                paypalurl = "https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=zahlung@vendor.example&item_name=LANTENEX MusikDateiCleaner ( MDC ) Lizenz&currency_code=EUR&amount=" + gesamtpreis_string.Replace(",", ".") + "&item_number=" + id();

                // rechnung is assigned only in this last statement, so if any lookup above throws,
                // it is still empty when the save step runs.
                rechnung = "<html><head><title>" + produktname + " Bestellung </title><style type=\"text/css\">p,div,table,ul,ol { margin - left:10px; }</style><meta http-equiv=\"Content - Type\" content=\"text / html; charset = ISO-8859-1\"></head><body><center><img src=\"" + headerurl + "\"></img><p><b>Vielen Dank für Ihre Bestellung des " + produktname + " !</b></p><p><b>Ihre Lizenzdaten im Detail:</b></br></br>Ihr Vorname: " + vornamen + "</br>Ihr Nachname: " + nachnamen + "</br>Ihre Mailadresse: " + mail + "</br></br>Bestellt am: " + dat + "</br></br><i>Ihre Lizenznummer: " + id() + "</i></p><p><b>Bitte entscheiden Sie sich für eine Zahlungsart:</b></br></br></p><p><i><b>Vorkasse per Überweisung:</b></i></br></br><b>Gesamtpreis = " + preis + " EUR </b></br></br><i>- Dauer bis zur Lizenzfreischaltung: ca 2 - 3 Werktage -</i></br></br><b>Bankverbindung für Vorkassezahlung:</b></br>Empfängername: " + empfängername + "</br>IBAN: " + iban + "</br>BIC: " + bic + "</br></br>Kontonummer: " + kontonummer + "</br>Bankleitzahl: " + bankleitzahl + "</br>Institut: " + institut + "</br></br><b>Betrag: " + preis + " EUR</br>Verwendungszweck 1: " + produktname + "</br>Verwendungszweck 2: " + id() + "</b></p></br><b> oder:</b></br><p><i><b>Paypal:</b></i></br></br>Grundpreis: " + preis + " EUR + Paypalgebührenzuschlag (" + toplevel + "): " + paypal_string + " EUR</br><b>Gesamtpreis = " + gesamtpreis_string + " EUR</b></br></br><i>- Dauer bis zur Lizenzfreischaltung: innerhalb von 24h -</i></br><a href =\"" + paypalurl + "\"><img style=\"0px none;\" src=\"https://www.paypalobjects.com/de_DE/DE/i/btn/btn_paynow_SM.gif\" alt=\"Jetzt einfach, schnell und sicher online bezahlen – mit PayPal.\"/></a></p></br><p><font color =\"#ff3333\">Hinweise zum Kauf:</font></p><p>- Diese Lizenz ist nur für den PC gültig über die sie bestellt wurde ( Einzelplatz Lizenz )</br>- Mit der Bezahlung der Lizenz bestätigen Sie, die Funktionalität der Software auf ihrer Hardware getestet zu haben</br>und erklären sich damit einverstanden.</br></br>Einen Anspruch auf Einzelfallproblembehebung gibt es nicht, es werden Updates veröffentlicht !</br></br>Sollte trotz ausgiebiger Testung nach Kauf der Lizenz ein Problem wiederholt auftreten,</br>so senden sie mir bitte eine eMail mit folgenden Daten:</br></br></br>Betreff: Fehlermeldung " + produktname + " - " + id() + "</br></br>Inhalt der Mail:</br></br>- wenn Ihnen bekannt: ihr Betriebssystem / CPU Bezeichung / vorhandene Menge RAM</br>- wann und in welcher Situation trat / tritt das Problem auf</br>- wie möchten Sie kontaktiert werden (Mail oder Telefonnummer angeben bitte )</br></br>an: support @vendor.example</br></br></p><p><i><b>Mit freundlichen Grüßen</br>LANTENEX Multimedia</br>Inh.Max Mustermann</br></b></i></p></center></body></html>";
            }
            catch (Exception x)
            {
                // After a failure the message is shown, but the method still goes on to the save
                // dialog below.
                fehlermeldung = x.Message;
                infofenstertitel = "Fehler";
                fehler.ShowDialog();
            }
            try
            {
                infofenstertitel = "Bestellbestätigung / Rechnung";

                fehlermeldung = "Sie können nun Ihre Bestellbestätigung\r\n";
                fehlermeldung += "\r\n";
                fehlermeldung += "herunterladen, sie öffnet sich danach\r\n";
                fehlermeldung += "\r\n";
                fehlermeldung += "automatisch mit Ihrem Standardbrowser...";
                // The fallback creates a new dialog; the text and title were already set on the
                // shared static fields it reads.
                try { fehler.ShowDialog(); }
                catch { Fehlermeldung neu = new Fehlermeldung(); neu.ShowDialog(); }

                saveFileDialog_bestellung.Title = "Bitte Speicherort auswählen";
                saveFileDialog_bestellung.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveFileDialog_bestellung.FileName = "LANTENEX MusikDateiCleaner ( MDC ) Bestellbestätigung_Rechnung.html";

                // The single & evaluates both sides: the save dialog is shown first and its result
                // and file name are tested together.
                if (saveFileDialog_bestellung.ShowDialog() == DialogResult.OK & saveFileDialog_bestellung.FileName != "")
                {
                    // Encoding.Default writes with the system's ANSI code page, and the file is
                    // overwritten if it exists.
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFileDialog_bestellung.FileName, false, System.Text.Encoding.Default);
                    sw.WriteLine(rechnung);
                    sw.Close();
                    Application.DoEvents();
                    try
                    {
                        // Opens the saved HTML with its associated program; a failure to launch it
                        // is ignored.
                        System.Diagnostics.Process.Start(saveFileDialog_bestellung.FileName);
                    }
                    catch { }
                }

            }
            catch
            {
                Fehlermeldung neu = new Fehlermeldung();
                infofenstertitel = "Fehler";
                fehlermeldung = "Sorry, der Download ist momentan nicht möglich,\r\nprobier es etwas später noch einmal !";
                neu.ShowDialog();
            }
        }
        //*******************************************************************************************************************
        private void versionUndUpdateToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Opens the version and update window without blocking.
            Update updatefenster = new Update();
            updatefenster.Show();
        }
        //*******************************************************************************************************************
        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        //*******************************************************************************************************************
        public static string id()
        {
            // Returns the machine fingerprint used as pc_id in every licence query. On failure it
            // shows an error and calls Application.Exit, which does not stop this method, so
            // callers receive an empty string.
            string computer_id = "";

            try
            {
                computer_id = FingerPrint.Value();
                Application.DoEvents();
                return computer_id;
            }
            catch
            {
                infofenstertitel = "Fehler";
                fehlermeldung = "Fehler beim erstellen der Hardware ID";
                fehler.ShowDialog();
                Application.Exit(); 
                
            }
            return "";
        }
        //*******************************************************************************************************************
        private string pup(string str)
        {
            // Transforms a string character by character: each character code is shifted by an
            // entry of pupArr chosen by the position modulo one less than the table length, and
            // the shifted characters are joined in order.
            str = str.Trim();
            int laenge = str.Length;
            string newstr = "";
            int count = 0;
            for (int i = 0; i < laenge; i++)
            {
                string test = str[i].ToString();
                // The position selects the table entry, so the same input always gives the same
                // output.
                count = i % (pupArr.Length - 1);
                int codenumber = test[0] + pupArr[count];
                char buchst1 = str[i];
                char buchst2 = Convert.ToChar(codenumber);
                // Replace on a one-character string simply swaps that character, so this appends
                // the shifted character.
                newstr = newstr + str[i].ToString().Replace(buchst1, buchst2);
            }
            return newstr;
        }
        //*******************************************************************************************************************
        public static bool db_eintrag_exisitiert(string element, string wert)
        {
            // The column name is spliced into the SQL text and only the value is a parameter. The
            // result is true only for exactly one matching row, so both zero and several rows give
            // false.
            MySqlCommand sqlsucheextist = condb.CreateCommand();
            sqlsucheextist.CommandText = "SELECT COUNT(*) FROM " + tabelle + " WHERE " + element + " = @wert;";
            sqlsucheextist.Parameters.AddWithValue("@wert", wert);
            int vorhanden = Convert.ToInt32(sqlsucheextist.ExecuteScalar());

            if (vorhanden == 1)
            { return true; }
            else
            {
                return false;
            }
        }
        //*******************************************************************************************************************
        public static void zeige_lizenzfehler()
        {
            // Shows the error text the caller set, falling back to a new dialog if the shared one
            // throws, and then always ends the process.
            try
            {
                fehler.ShowDialog();
                
            }
            catch { Fehlermeldung neu = new Fehlermeldung(); neu.ShowDialog(); }
            Environment.Exit(0);
        }
        //*******************************************************************************************************************
        public static void zeige_begrüßung()
        {
            // The text includes testmaximum, so start must have read the limit from the database
            // before this is called.
            fehlermeldung = "Sie haben nun die Möglichkeit den\r\nLANTENEX MusikDateiCleaner ( MDC )\r\nzu testen.\r\nIn der Testversion ist die Anzahl,\r\nder Dateien die Sie umbenennen können,\r\n auf " + testmaximum.ToString() + " begrenzt.\r\nIst ja nur zum testen :-)\n\rZudem wird jedem Dateinamen eine Signatur angehängt...\n\rIm Menü unter Funktionen können Sie nach Ihren Wünschen die Arbeitsweise des Tools einstellen.";
            try
            {
                infofenstertitel = "Herzlich Willkommen";
                fehler.ShowDialog();


            }
            catch { Fehlermeldung neu = new Fehlermeldung(); infofenstertitel = "Herzlich Willkommen"; neu.ShowDialog(); }
        }
        //*******************************************************************************************************************
        private void testen_aktivieren()
        {
            // Trial mode forces copying before renaming; the Save further down persists this
            // setting too.
            Properties.Settings.Default.copy = true;

            // The order attempt lookup below needs an open connection, which is closed at the end
            // of the method.
            db_connect();

            if (!Properties.Settings.Default.Test)
            {
                zumBestellformularToolStripMenuItem.Text = "Ihre Lizenzdaten";
                bestellbestätigungRechnungToolStripMenuItem.Enabled = false;
            }
            else
            {
                // Order attempts come from the licence row; any count above zero counts as an
                // order already placed.
                Kaufen.bestellversuche = Convert.ToInt32(suche_db_wert("bestellversuche"));
                if (Kaufen.bestellversuche > 0)
                {
                    zumBestellformularToolStripMenuItem.Text = "Ihre Bestelldaten";
                    bestellbestätigungRechnungToolStripMenuItem.Enabled = true;

                    // switched makes sure bestellt is set to true and saved only once, on the
                    // first start after an order.
                    if (Properties.Settings.Default.switched == false)
                    {
                        Properties.Settings.Default.bestellt = true;
                        Properties.Settings.Default.switched = true;
                        Properties.Settings.Default.Save();
                    }
                }
                else
                {
                    zumBestellformularToolStripMenuItem.Text = "Zum Bestellformular";
                    bestellbestätigungRechnungToolStripMenuItem.Enabled = false;

                    // With no order attempts, a stored bestellt flag is cleared together with
                    // switched, so a later order can set it again.
                    if (Properties.Settings.Default.bestellt == true)
                    {
                        Properties.Settings.Default.bestellt = false;
                        Properties.Settings.Default.switched = false;
                        Properties.Settings.Default.Save();
                    }
                }
            }

            // Whatever branch ran above, the trial mode is saved as active and the invoice menu
            // entry is enabled.
            test = true;
            Properties.Settings.Default.Test = true;
            Properties.Settings.Default.Save();

            Application.DoEvents();
            this.Text = "LANTENEX MusikDateiCleaner ( MDC ) Testversion";
            bestellbestätigungRechnungToolStripMenuItem.Enabled = true;

            condb.Close();
        }
        //*******************************************************************************************************************
        private void kaufen_zeigen()
        {
            // kaufen is null until first assigned, so the first call throws a
            // NullReferenceException and the catch creates and shows a new order form.
            try
            {
                kaufen.ShowDialog();


            }
            catch { kaufen = new Kaufen(); kaufen.ShowDialog(); }
        }
        //*******************************************************************************************************************
        private void ID_Prüfung()
        {
            // Finds the licence row for this machine: if one exists, the licence logic runs again,
            // otherwise a new trial row is inserted.
            if (db_eintrag_exisitiert("pc_id" ,id()))
            {
                //getätigte Lizenz / Testabbruch
                LizenzLeser();
            }
            else
            {
                //neue Lizenz
                Lizenz_neu_anlegen();
            }
        }
        //*******************************************************************************************************************
        private void Lizenz_neu_anlegen()
        {
            // Inserts one row per machine. Fixed literals give an empty lizenz_id, which later
            // means trial, empty customer fields and zero counters; the other values are
            // parameters. Each id() and ip() call here computes its value again, so ip() makes two
            // web requests.
            MySqlCommand sqllizenzneu = condb.CreateCommand();
            sqllizenzneu.CommandText = "insert " + tabelle + "(pc_id,lizenz_id,version,vorname,nachname,mail,betriebssystem," +
                "erstellungsdatum,erstellungszeit,erstellungsip,logindatum,loginzeit,letzteip,programmstarts,testlaufanzahl,umbenannte,bestellversuche," +
                "bestelldatum,geldeingangsdatum,freischaltdatum,betrag,zahlungsmittel,editierungen,editierungsdatum) values (@pc_id,'',@version,'','',''," +
                "@betriebssystem,@erstellungsdatum,@erstellungszeit,@erstellungsip,@logindatum,@loginzeit,@letzteip,'0','0','0','0','','','','','','','');";
            sqllizenzneu.Parameters.AddWithValue("@pc_id", id());
            sqllizenzneu.Parameters.AddWithValue("@version", version);
            sqllizenzneu.Parameters.AddWithValue("@betriebssystem", WindowsVersion());
            sqllizenzneu.Parameters.AddWithValue("@erstellungsdatum", datum());
            sqllizenzneu.Parameters.AddWithValue("@erstellungszeit", uhrzeit());
            sqllizenzneu.Parameters.AddWithValue("@erstellungsip", ip());
            sqllizenzneu.Parameters.AddWithValue("@logindatum", datum());
            sqllizenzneu.Parameters.AddWithValue("@loginzeit", uhrzeit());
            sqllizenzneu.Parameters.AddWithValue("@letzteip", ip());
            sqllizenzneu.ExecuteNonQuery();
        }
        //*******************************************************************************************************************
        public static string preisurl()
        {
            // Returns the price list address, stamm_url followed by "preise.xml".
            string webanfrage_url = "";

            try
            {
                webanfrage_url = stamm_url + "preise.xml";

                return webanfrage_url;
            }
            catch
            {
                infofenstertitel = "Fehler";
                fehlermeldung = "Bitte entschuldigen Sie diesen Fehler !\r\nServer aktuell nicht erreichbar !\r\nBitte probieren Sie es zu einem späteren Zeitpunkt nocheinmal.";
                fehler.ShowDialog();
                Application.Exit(); 
            }
            return "";
        }
        //*******************************************************************************************************************
        public static void bestellinfo()
        {
            // Builds the post-order notice from fixed lines and shows it in the shared dialog.
            string zeile1 = "Vielen Dank für Ihre Bestellung des LANTENEX MusikDateiCleaner ( MDC ) !\r\n\r\n";
            string zeile2 = "Sie erhalten nun eine Mail mit allen zahlungsrelevanten Daten.\r\n";
            string zeile3 = "Ebenso finden Sie Ihre Bestellbestätigung / Rechnung\r\n";
            string zeile4 = "mit allen zahlungsrelevanten Daten nun im Menü\r\n";
            string zeile5 = "des Programms, wo Sie diese auch herunterladen und öffnen können.\r\n";
            string zeile6 = "\r\n";
            string zeile7 = "Von dort aus können Sie auch direkt die Bezahlung,\r\n";
            string zeile8 = "über den PayPal Button vornehmen,\r\n";
            string zeile9 = "und so eine schnellere Freischaltung erreichen,\r\n";
            string zeile10 = "als wenn Sie per Banküberweisung bezahlen....";
            
            string text = zeile1 + zeile2 + zeile3 + zeile4 + zeile5 + zeile6 + zeile7 + zeile8 + zeile9 + zeile10;

            fehlermeldung = text ;
            infofenstertitel = "Bestellinformation";
            fehler.ShowDialog(); 
            
            
        }
        //*******************************************************************************************************************
        public static string suche_db_wert(string elementname)
        {
            // Reads one column of the licence row for this machine. The column name is spliced
            // into the SQL, and pc_id is a parameter. With no row, ExecuteScalar returns null and
            // ToString throws; the catch shows a database error and ends the process.
            string LiSuche = "";
            try
            {
                MySqlCommand mysqllizenz = condb.CreateCommand();
                mysqllizenz.CommandText = "select " + elementname + " from " + tabelle + " where pc_id=@pc_id;";
                mysqllizenz.Parameters.AddWithValue("@pc_id", id());
                LiSuche = mysqllizenz.ExecuteScalar().ToString(); //.........ExecuteScalar liefert erstes Ergebniss des Querys zurück
            }
            catch { fehlermeldung = "Fehler beim verbinden mit der Datenbank !"; infofenstertitel = "Fehler"; fehler.ShowDialog(); Environment.Exit(0); }
            return LiSuche;
        }
        //*******************************************************************************************************************
        public static string suche_version_wert(string elementname)
        {
            // Reads the published version for a program key from the versionen table; a missing
            // row or a failure ends the process the same way as suche_db_wert.
            string VsSuche = "";
            try
            {
                MySqlCommand mysqlversion = condb.CreateCommand();
                mysqlversion.CommandText = "select version from versionen where programm=@programm;";
                mysqlversion.Parameters.AddWithValue("@programm", elementname);
                VsSuche = mysqlversion.ExecuteScalar().ToString(); //.........ExecuteScalar liefert erstes Ergebniss des Querys zurück
            }
            catch {  fehlermeldung = "Fehler beim verbinden mit der Datenbank !"; infofenstertitel = "Fehler"; fehler.ShowDialog(); Environment.Exit(0); }
            return VsSuche;
        }
        //*******************************************************************************************************************
        public static string suche_db_daten(string tabellenname, string elementname)
        {
            // Has no WHERE clause, so ExecuteScalar returns the given column of the first row the
            // server returns from that table. Both the table and the column name are spliced into
            // the SQL.
            string bankSuche = "";
            try
            {
                MySqlCommand mysqlbank = condb.CreateCommand();
                mysqlbank.CommandText = "select " + elementname + " from " + tabellenname + ";";
                bankSuche = mysqlbank.ExecuteScalar().ToString(); //.........ExecuteScalar liefert erstes Ergebniss des Querys zurück
            }
            catch { fehlermeldung = "Fehler beim verbinden mit der Datenbank !"; infofenstertitel = "Fehler"; fehler.ShowDialog(); Environment.Exit(0); }
            return bankSuche;
        }
        //*******************************************************************************************************************
        public static string suche_db_testwerte()
        {
            // Reads the trial limit for this program; start converts it to an integer.
            string testSuche = "";
            try
            {
                MySqlCommand mysqlbank = condb.CreateCommand();
                mysqlbank.CommandText = "select testwert from testwerte where programm='mdc';";
                testSuche = mysqlbank.ExecuteScalar().ToString(); //.........ExecuteScalar liefert erstes Ergebniss des Querys zurück
            }
            catch { fehlermeldung = "Fehler beim verbinden mit der Datenbank !"; infofenstertitel = "Fehler"; fehler.ShowDialog(); Environment.Exit(0); }
            return testSuche;
        }
        //*******************************************************************************************************************
        public static string suche_db_preis(string elementname)
        {
            // Reads the price for a program key; failures end the process like the other lookups.
            string preisSuche = "";
            try
            {
                MySqlCommand mysqlpreis = condb.CreateCommand();
                mysqlpreis.CommandText = "select preis from preise where programm=@programm;";
                mysqlpreis.Parameters.AddWithValue("@programm", elementname);
                preisSuche = mysqlpreis.ExecuteScalar().ToString(); //.........ExecuteScalar liefert erstes Ergebniss des Querys zurück
            }
            catch { fehlermeldung = "Fehler beim verbinden mit der Datenbank !"; infofenstertitel = "Fehler"; fehler.ShowDialog(); Environment.Exit(0); }
            return preisSuche;
        }
        //*******************************************************************************************************************
        public static void db_connect()
        {
            // The connection string names no database, so the schema is selected afterwards with a
            // USE statement. Every call creates and opens a new connection and stores it in condb.
            String connectionString = "server=" + db_host + "; port=" + db_port + "; username="
            + db_username + "; password=" + db_userpw + ";";

            condb = new MySqlConnection(connectionString);

            try
            {
                condb.Open();

                MySqlCommand usedb = condb.CreateCommand();
                usedb.CommandText = "use " + db_name + ";";
                usedb.ExecuteNonQuery();
            }
            catch
            {
                // On failure only fehlermeldung is set, so the dialog keeps whatever title was
                // last stored, and then the process ends.
                Fehlermeldung fehlerneu = new Fehlermeldung();
                fehlermeldung = "Derzeit keine Verbindung zum Lizenzserver möglich !";
                fehlerneu.ShowDialog();
                Environment.Exit(0);
            }
        }
        //*******************************************************************************************************************
        public static void db_lizenzupdate()
        {
            // Opens its own connection and closes it at the end. In trial mode it recomputes the
            // free count, for example 10 minus 7 renamed gives 3, and raises the trial run count.
            // It then raises programstarts and rewrites version, OS, IP and login date and time.
            db_connect();

            if (Properties.Settings.Default.Test)
            {
                umbenannte = Convert.ToInt32(suche_db_wert("umbenannte"));
                nochfrei = testmaximum - umbenannte;

                int x = Convert.ToInt32(suche_db_wert("testlaufanzahl"));
                x += 1;
                schreibe_db_wert("testlaufanzahl", x.ToString());
            }

            int laufzahl = 0;
            laufzahl = Convert.ToInt32(suche_db_wert("programmstarts"));
            laufzahl += 1;

            schreibe_db_wert("version", version);
            schreibe_db_wert("betriebssystem", WindowsVersion());
            schreibe_db_wert("programmstarts", laufzahl.ToString());
            schreibe_db_wert("letzteip", ip());
            schreibe_db_wert("logindatum", datum());
            schreibe_db_wert("loginzeit", uhrzeit());
            condb.Close();

        }
        //*******************************************************************************************************************
        public static string datum()
        {
            // Date as day.month.four-digit year with the machine's clock, stored as text in the
            // licence row.
            DateTime now = DateTime.Now;
            string datum = now.ToString("dd.MM.yyyy");
            return datum;
        }
        //*******************************************************************************************************************
        public static string uhrzeit()
        {

            DateTime now = DateTime.Now;
            // Time as 24-hour hours and minutes.
            string stunden = now.ToString("HH:mm");
            return stunden;
        }
        //*******************************************************************************************************************
        public static string ip()
        {
            // Sets TLS 1.2 for the whole process before the request, so every later request from
            // this process uses that setting too.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            string external_ip = "";
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://www.vendor.example/ip.php");
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                var reader = new StreamReader(response.GetResponseStream());
                // The whole response body is taken as the external IP address. If the request
                // fails, the exception message is shown and an empty string is returned.
                external_ip = reader.ReadToEnd();
                response.Close();
            }
            catch (Exception ex)
            {
                infofenstertitel = "Fehler";
                fehlermeldung = ex.Message;
                fehler.ShowDialog();
            }
            return external_ip;
        }
        //*******************************************************************************************************************
        private void berechne_paypal()
        {
            // Grosses up the price so that after a percentage fee and a fixed 0.35 fee the base
            // price remains: surcharge = (price + 0.35) / rate - price. For a price of 20 with the
            // "de" rate: 20.35 / 0.9751 is about 20.87, so the surcharge text is "0.87".
            string toplevel = Kaufen.land();
            if (toplevel == "de")
            {
                paypal = Convert.ToDecimal(preis);
                paypal = (paypal + 0.35M) / 0.9751M - paypal;
                paypal_string = paypal.ToString("0.##");
            }
            else if (toplevel == "ch")
            {
                paypal = Convert.ToDecimal(preis);
                paypal = (paypal + 0.35M) / 0.9451M - paypal;
                paypal_string = paypal.ToString("0.##");
            }
            else if (toplevel == "at")
            {
                paypal = Convert.ToDecimal(preis);
                paypal = (paypal + 0.35M) / 0.9551M - paypal;
                paypal_string = paypal.ToString("0.##");
            }
            else
            {
                //auf DE-Gebühren ausweichen wenn TopLevel-Domain nicht erkennbar ist
                paypal = Convert.ToDecimal(preis);
                paypal = (paypal + 0.35M) / 0.9751M - paypal;
                paypal_string = paypal.ToString("0.##");
            }
        }
        //*******************************************************************************************************************
        public static void schreibe_db_wert(string element, string wert)
        {
            // Updates one column of this machine's licence row. The column name is spliced into
            // the SQL and value and pc_id are parameters. Any failure shows a database error and
            // ends the process, and this also happens on the rename thread when the trial counter
            // is written.
            try
            {
                MySqlCommand mysqlwert = condb.CreateCommand();
                mysqlwert.CommandText = "update " + tabelle + " set " + element + " = @wert where pc_id=@pc_id;";
                mysqlwert.Parameters.AddWithValue("@wert", wert);
                mysqlwert.Parameters.AddWithValue("@pc_id", id());
                mysqlwert.ExecuteNonQuery();
            }
            catch { fehlermeldung = "Fehler beim verbinden mit der Datenbank !"; infofenstertitel = "Fehler"; fehler.ShowDialog(); Environment.Exit(0); }
        }
        //*******************************************************************************************************************
        public static string WindowsVersion()
        {
            //Gets the operating system version in a more user-friendly manner than standard .NET functionality.

            int MajorVersion = Environment.OSVersion.Version.Major;
            int MinorVersion = Environment.OSVersion.Version.Minor;
            int BuildVersion = Environment.OSVersion.Version.Build;

            // Maps major, minor and build numbers to a label. For example 6.1 gives "Windows 7",
            // 10 with any minor gives "Windows10", and 6.3 with a build other than 9200 or 9600
            // gives "unbekannt".
            if (MajorVersion == 4 & MinorVersion == 0)
            { return "Windows 95"; }
            else if (MajorVersion == 4 && MinorVersion == 10)
            { return ("Windows 98"); }
            else if (MajorVersion == 4 && MinorVersion == 90)
            { return ("Windows Me"); }
            else if (MajorVersion == 5 && MinorVersion == 0)
            { return ("Windows 2000"); }
            else if (MajorVersion == 5 && (MinorVersion == 1 || MinorVersion == 2))
            { return ("Windows XP"); }
            else if (MajorVersion == 6 && MinorVersion == 0)
            { return ("Windows Vista"); }
            else if (MajorVersion == 6 && MinorVersion == 1)
            { return ("Windows 7"); }
            else if (MajorVersion == 6 && (MinorVersion == 2) && BuildVersion == 9200)
            { return ("Windows 8"); }
            else if (MajorVersion == 6 && (MinorVersion == 3) && BuildVersion == 9200)
            { return ("Windows8.1-Build9200"); }
            else if (MajorVersion == 6 && (MinorVersion == 3) && BuildVersion == 9600)
            { return ("Windows8.1-Build9600"); }
            else if (MajorVersion == 10)
            { return ("Windows10"); }
            else { return "unbekannt"; }
        }
        //*******************************************************************************************************************
        private void sperreNeuesLaden_an()
        {
            // Blocks new drops and shows the progress bar and cancel button while a load runs.
            ladesperre = true;
            listView_songs.AllowDrop = false;
            progressBar_status.Visible = true;
            button_ladenAbbrechen.Visible = true;
        }
        //*******************************************************************************************************************
        private void sperre_NeuesLaden_aus()
        {
            // Clears the cancel flag as well, so a cancel request does not carry over to the next
            // operation.
            ladeabbruch = false;
            ladesperre = false;
            listView_songs.AllowDrop = true;
            progressBar_status.Visible = false;
            button_ladenAbbrechen.Visible = false;
        }
        //*******************************************************************************************************************
        private void update_gewählt()
        {
            // Rebuilds the selected index list from the list view; SelectedIndices comes in
            // ascending order.
            gewählte_dateinummern = new List<int>();

            for (int i = 0; i <= listView_songs.SelectedItems.Count - 1; i++)
            {
                if (UIdebug) { System.Windows.Forms.MessageBox.Show(listView_songs.SelectedIndices[i].ToString()); }
                gewählte_dateinummern.Add(listView_songs.SelectedIndices[i]);

            }
        }
        #endregion
        //*******************************************************************************************************************
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {

            // In trial mode, unless an order was already registered through switched, closing the
            // window first shows the order form modally; any open order form is closed and
            // replaced.
            if (test & !Properties.Settings.Default.switched )
            {
                try { kaufen.Close(); } catch { }
                kaufen = new Kaufen();
                kaufen.ShowDialog();
            }
        }
        //*******************************************************************************************************************
        private void infoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs when the Info menu is clicked and sets the menu text and invoice entry to
                // match the current licence and order state; exceptions are ignored.
                if (!Properties.Settings.Default.Test)
                {
                    zumBestellformularToolStripMenuItem.Text = "Ihre Lizenzdaten";
                    bestellbestätigungRechnungToolStripMenuItem.Visible = false;
                }
                else
                {
                    if (Properties.Settings.Default.bestellt == true)
                    {
                        zumBestellformularToolStripMenuItem.Text = "Ihre Bestelldaten";
                        bestellbestätigungRechnungToolStripMenuItem.Visible = true;
                    }
                }
            }
            catch { }
        }
        //*******************************************************************************************************************
        //*******************************************************************************************************************
        private void blacklistInterpretennamenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the artist-name blacklist editor modally; clean_names reads the names from the
            // settings.
            names objname = new names();
            objname.ShowDialog();
        }
        //*******************************************************************************************************************
        private void listView_songs_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the rows whose indices were stored at the last click or key release.
            if (e.KeyCode == Keys.Delete && listView_songs.SelectedIndices.Count != 0)
            {
                try
                {
                    // The first selected index is kept so the row that moves into its place can be
                    // selected afterwards.
                    int row = listView_songs.SelectedIndices[0];

                    // Removes from the highest index down, so earlier removals do not shift later
                    // ones; with rows 2 and 5 selected, 5 is removed before 2.
                    foreach (int nummer in gewählte_dateinummern.OrderByDescending(nummer => nummer))
                    {
                        songs.RemoveAt(nummer);
                        songpfade.RemoveAt(nummer);
                    }

                    foreach (ListViewItem item in listView_songs.SelectedItems)
                        listView_songs.Items.Remove(item);

                    gewählte_dateinummern = new List<int>();

                    try
                    {
                        // Selects the row now at the old position. If the last row was deleted,
                        // for example row 4 of 5, Items[4] throws and the catch selects row 3
                        // instead; if the list is now empty nothing is selected.
                        if (row > 0) { listView_songs.Items[row].Selected = true; }
                        else { listView_songs.Items[0].Selected = true; }
                    }
                    catch { if (listView_songs.Items.Count != 0) { listView_songs.Items[row - 1].Selected = true; } }

                    label_songanzahl.Text = "Geladene Dateien: " + songs.Count.ToString();
                }
                catch
                {
                    // On any failure the selected index list is rebuilt from the current selection
                    // so the next Delete uses fresh indices.
                    gewählte_dateinummern = new List<int>();

                    for (int i = 0; i <= listView_songs.SelectedItems.Count - 1; i++)
                    {
                        gewählte_dateinummern.Add(listView_songs.SelectedIndices[i]);
                    }
                }
            }

            // The clean button is enabled only while the list has rows.
            if (listView_songs.Items.Count == 0)
            {
                button_clean.Enabled = false;
            }
            else
            {
                button_clean.Enabled = true;
            }
        }
        //*******************************************************************************************************************
        IEnumerable<string> GetAllFiles(string path, string searchPattern)
        {
            // Returns the files in path plus, recursively, those in every subdirectory; Union
            // drops duplicates. A subdirectory whose call throws contributes no files, but an
            // error on path itself reaches the caller.
            return System.IO.Directory.EnumerateFiles(path, searchPattern).Union(System.IO.Directory.EnumerateDirectories(path).SelectMany(d =>
            {
                try
                {
                    return GetAllFiles(d, searchPattern);
                }
                catch
                {
                    return Enumerable.Empty<string>();
                }
            }));
        }
        //*******************************************************************************************************************
        private void listView_songs_DragDrop(object sender, DragEventArgs e)
        {
            // Handles a drop of files or folders. In trial mode it first counts every file under
            // the dropped paths, any extension, against the files still free. It then runs
            // ladeSongsThread and pumps messages until the thread reports fertig.
            ladeabbruch = false;

            listView_songs.AllowDrop = false;
            listView_songs.Enabled = false;

            machgrad = "laden";

            pfade = new List<string>();
            string[] droppedfiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            // GetData returns null when the drop holds no file list, and the null-conditional
            // keeps pfade null so nothing is loaded.
            pfade = droppedfiles?.ToList();

            if (pfade != null)
            {
                if (test)
                {
                    int test_remind = 0;
                    // Free slots are the files still free minus the rows already loaded; for
                    // example 10 free with 3 loaded leaves 7.
                    test_remind = nochfrei - listView_songs.Items.Count;

                    int script_anzahl = 0;

                    foreach (string pfad in pfade)
                    {
                        Application.DoEvents();
                        if (Directory.Exists(pfad))
                        {
                            List<string> dateinamen_moeglich2 = new List<string>();
                            dateinamen_moeglich2.AddRange(GetAllFiles(pfad, "*.*"));

                            foreach (string datei in dateinamen_moeglich2)
                            {
                                script_anzahl++;
                            }
                        }
                        else
                        {
                            // A dropped file counts as one even if its extension is not accepted,
                            // so the check is stricter than the load itself.
                            script_anzahl++;
                        }
                    }

                    if (script_anzahl > test_remind)
                    {
                        if (test_remind > 0)
                        {
                            // When the free slots still equal the whole limit, nothing has been
                            // used yet, so the message uses "nur" instead of "nur noch".
                            if (test_remind == testmaximum)
                            {
                                fehlermeldung = "Sie können nur " + test_remind + " Dateien dazuladen !\n\r( Testversionsbegrenzung )";
                            }
                            else
                            {
                                fehlermeldung = "Sie können nur noch " + test_remind + " Dateien dazuladen !\n\r( Testversionsbegrenzung )";
                            }

                        }
                        else
                        {
                            fehlermeldung = "Sie können keine Dateien mehr dazuladen !\n\r( Testversionsbegrenzung )";
                        }
                        infofenstertitel = "Hinweis";
                        fehler.ShowDialog();
                        listView_songs.AllowDrop = true;
                        listView_songs.Enabled = true;
                        return;
                    }
                }

                fertig = false;
                sperreNeuesLaden_an();
                ladeThread = new System.Threading.Thread(ladeSongsThread);
                ladeThread.Start();
                // The worker adds rows through Invoke, which only returns when this thread
                // processes messages, so this loop must keep calling DoEvents until the worker
                // sets fertig.
                while (fertig == false)
                {
                    Application.DoEvents();
                }
                sperre_NeuesLaden_aus();
                ladesperre = false;
            }
            if (listView_songs.Items.Count == 0)
            { button_clean.Enabled = false; }
            else
            {
                button_clean.Enabled = true;
            }

            machgrad = "";

            listView_songs.AllowDrop = true;
            listView_songs.Enabled = true;
        }
        //*******************************************************************************************************************
        public static bool dateiendungOK(string dateiname)
        {
            // Case-insensitive suffix test against dateiendungen: "Song.MP3" passes,
            // "song.mp3.txt" does not.
            foreach (string ext in dateiendungen)
            {
                if (dateiname.ToLower().EndsWith(ext))
                {
                    return true;
                }
            }
            return false;
        }
        //*******************************************************************************************************************
        public void ladeSongsThread()
        {
            // Runs on the load thread in two phases: it first collects every accepted file from
            // the dropped paths, checking the cancel flag as it goes, then adds each one to songs
            // and songpfade and, through Invoke, to the list view.
            fertig = false;
            ladeabbruch = false;
            ladesperre = true;

            List<string> dateien = new List<string>();

            foreach (string pfad in pfade)
            {
                if (Directory.Exists(pfad))
                {
                    List<string> dateinamen_moeglich2 = new List<string>();
                    dateinamen_moeglich2.AddRange(GetAllFiles(pfad, "*.*"));
                    // A folder with no files at all is skipped.
                    if (dateinamen_moeglich2.Count == 0)
                    {
                        continue;
                    }

                    foreach (string datei in dateinamen_moeglich2)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        if (dateiendungOK(datei))
                        {
                            dateien.Add(datei);
                        }

                    if (ladeabbruch) { break; }

                    }
                   if (ladeabbruch) { break; }
                }
                else
                {
                    if (dateiendungOK(pfad))
                    {
                        dateien.Add(pfad);
                    }
                }
                if (ladeabbruch) { break; }
            }

            Application.DoEvents();
            // Items are added only when something was found and no cancel was requested.
            if (dateien.Count > 0 & ladeabbruch == false)
            {
                int x = 0;
                do
                {
                    Application.DoEvents();
                    try
                    {
                        ListViewItem listitem = new ListViewItem(System.IO.Path.GetFileName(dateien[x]));
                        listitem.SubItems.Add(System.IO.Path.GetDirectoryName(dateien[x]));
                        listitem.ToolTipText = dateien[x];
                        // The file is added to songs and songpfade before the row is handed to the
                        // UI thread.
                        songs.Add(System.IO.Path.GetFileName(dateien[x]));
                        songpfade.Add(System.IO.Path.GetDirectoryName(dateien[x]));
                        // Invoke runs aktualisiere_ListViewSongs on the UI thread and waits for
                        // it; the returned cancel answer is not used, the loop condition checks
                        // ladeabbruch directly.
                        bool antwort = (bool)Invoke(new Func<int, int, ListViewItem, bool>(aktualisiere_ListViewSongs), new object[] { dateien.Count, x, listitem });
                        x += 1;
                    }
                    catch { x++; }
                } while (x < dateien.Count & ladeabbruch == false);
            }
            else
            {
                // With nothing to add or after a cancel, the UI is unlocked on the UI thread
                // through Invoke.
                fertig = true;
                ladeabbruch = false; ladesperre = false;
                Invoke(new Func<bool>(ladesperre_Abschalten));
            }

            fertig = true;
            ladeabbruch = false; ladesperre = false;
        }
        //*******************************************************************************************************************
        bool aktualisiere_ListViewSongs(int count, int zähler, ListViewItem eintrag)
        {
            // Adds one row and moves the progress bar. Maximum is count - 1 because zähler is a
            // zero-based index, so with 5 files the bar runs through values 0 to 4.
            listView_songs.Items.Add(eintrag);
            listView_songs.Update();
            listView_songs.ResumeLayout();
            progressBar_status.Maximum = (count - 1);
            progressBar_status.Value = zähler;

            label_songanzahl.Text = "Geladene Dateien: " + songs.Count.ToString();
            label_songanzahl.Update();
            Application.DoEvents();

            // On cancel it resets the bar and unlocks the UI, and reports false to the caller.
            if (ladeabbruch == true) { fertig = true; progressBar_status.Value = 0; sperre_NeuesLaden_aus(); ladesperre = false; return false; }
            else { return true; }

        }
        //*******************************************************************************************************************
        bool ladesperre_Abschalten()
        {
            sperre_NeuesLaden_aus();
            return true;
        }
        //*******************************************************************************************************************
        private void listView_songs_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any drag effect, so drops are not limited to files here; DragDrop itself
            // ignores data that is not a file list.
            e.Effect = DragDropEffects.All;
        }
        //*******************************************************************************************************************
        private void button_ladenAbbrechen_Click(object sender, EventArgs e)
        {
            // Sets the cancel flag for the loops and aborts the worker named by machgrad, ignoring
            // errors such as a thread that was never created.
            ladeabbruch = true;

            if (machgrad == "laden")
            {
                try
                { ladeThread.Abort(); }
                catch
                { }
                button_clean.Enabled = true;
            }
            else if (machgrad == "kopieren")
            {
                try
                { kopierThread.Abort(); }
                catch { }
            }
            else if (machgrad == "cleanen")
            {
                // After a clean, the button text is changed, which makes the next click of
                // button_clean reset the list instead of cleaning again.
                try
                { cleanThread.Abort(); }
                catch { }
                button_clean.Enabled = true;
                button_clean.Text = "Weitere Dateien bereinigen";
            }
            // Restores the idle UI whatever phase was running; bereinigung_start also calls this
            // through PerformClick to finish a run.
            listView_songs.Enabled = true;
            button_ladenAbbrechen.Visible = false;
            progressBar_status.Visible = false;

            listView_songs.AllowDrop = true;

            Application.DoEvents();
        }
        //*******************************************************************************************************************
        private void listView_songs_Click(object sender, EventArgs e)
        {
            // Selection indices are rebuilt on every click so the Delete handler sees the current
            // selection.
            gewählte_dateinummern = new List<int>();

            for (int i = 0; i <= listView_songs.SelectedItems.Count - 1; i++)
            {
                gewählte_dateinummern.Add(listView_songs.SelectedIndices[i]);
            }
        }
        //*******************************************************************************************************************
        private void listView_songs_KeyUp(object sender, KeyEventArgs e)
        {
            // Key release rebuilds the indices too, so keyboard selection changes also reach the
            // Delete handler.
            gewählte_dateinummern = new List<int>();

            for (int i = 0; i <= listView_songs.SelectedItems.Count - 1; i++)
            {
                gewählte_dateinummern.Add(listView_songs.SelectedIndices[i]);
            }
        }
        //*******************************************************************************************************************
        private void einstellungenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the settings dialog modally; the copy, rename and cleaning options it writes
            // are read from the settings during the next clean run.
            Setup einstellungsfenster = new Setup();
            einstellungsfenster.ShowDialog();
        }
        //*******************************************************************************************************************
        public static bool CanOpenFile(string file)
        {
            // True when the file can be opened for reading right now. Missing files and files
            // locked by another process both give false, and the polling loops use this to wait
            // until a copy or rename is accessible.
            try
            {
                System.IO.FileStream fs = System.IO.File.Open(file, FileMode.Open, FileAccess.Read);
                Application.DoEvents();
                fs.Close();
                Application.DoEvents();
                fs.Dispose();
                Application.DoEvents();
                return true;
            }
            catch
            {
                return false;
            }
        }
        //*******************************************************************************************************************
        private void button_clean_Click(object sender, EventArgs e)
        {
            // The button has two modes chosen by its text. With "Bereinige Dateinamen" it starts a
            // clean run. Any other text, set by the cancel handler after a run, clears all lists
            // and restores that text.
            cleanUP = false;
            showErrors = Properties.Settings.Default.show_errors;

            ladeabbruch = false;

            listView_songs.AllowDrop = false;

            timer1.Stop();

            machgrad = "";

            if (button_clean.Text != "Bereinige Dateinamen")
            {
                columnHeader0.Text = "Dateinamen";
                columnHeader1.Text = "Dateipfade";
                listView_songs.AllowDrop = true;
                listView_songs.Items.Clear();
                songs.Clear();
                songs_temp.Clear();
                label_status.Text = "";
                label_songanzahl.Text = "Geladene Dateien: 0";
                songpfade.Clear();
                pfade.Clear();
                copyfolderpath = "";
                songordnerpfad = "";
                button_clean.Text = "Bereinige Dateinamen";
                button_clean.Enabled = false;

                listView_songs.Update();
                Application.DoEvents();

                // After a reset in trial mode with no free files left, test_vorbei shows the
                // notice and ends the program.
                if (test == true & nochfrei < 1)
                {
                    test_vorbei();
                }
            }
            else
            {
                if (songs.Count > 0)
                {
                    // In trial mode the connection is opened here, because the rename thread
                    // writes the counter through testdateikorrektur while running, and it is
                    // closed afterwards.
                    if (test) { db_connect(); }

                    bereinigung_start();

                    if (test) 
                    {
                        condb.Close(); 
                    }
                }
                else
                {
                    fehlermeldung = "Keine Songs geladen ! Nix zu tun :-)";
                    infofenstertitel = "Hinweis";
                    fehler.ShowDialog();
                }
            }
        }
        //*******************************************************************************************************************
        private void bereinigung_start()
        {
            // Runs an optional copy phase and then the rename phase. Each phase has its own worker
            // thread, and the UI thread pumps messages until the worker's ready flag or the cancel
            // flag is set. Afterwards the list shows each old name next to its new name.
            copypfade.Clear();
            if (songpfade.Count == 0)
            {
                infofenstertitel = "Hinweis";
                fehlermeldung = "Es sind keine Dateien geladen, es gibt nix zu tun :-)";
                fehler.ShowDialog();
                return;
            }

            copyfolderpath = "";

            // With copying on, which is always the case in trial mode, files are renamed in the
            // target folder and the originals stay untouched.
            if (Properties.Settings.Default.copy)
            {
                if (test)
                {
                    infofenstertitel = "Hinweis";
                    fehlermeldung = "In der Testversion ist das kopieren der Dateien fest eingeschaltet,\n\rdarum suchen Sie bitte nun einen Zielordner für die umbenannten Dateien aus.";
                    fehler.ShowDialog();
                }

                folderBrowserDialog1.Description = "Bitte suchen Sie einen Ordner aus wo die neu benannten Dateien hineinkopiert werden sollen";
                DialogResult dres = folderBrowserDialog1.ShowDialog();

                if (dres == DialogResult.OK)
                {
                    // Choosing the desktop folder itself is treated as no choice and stops the
                    // run.
                    if (folderBrowserDialog1.SelectedPath == (Environment.GetFolderPath(Environment.SpecialFolder.Desktop)))
                    {
                        infofenstertitel = "Hinweis";
                        fehlermeldung = "Kein Zielordner für das kopieren ausgewählt,\n\rVorgang wird abgebrochen !\r\nSollten Sie kein kopieren wünschen,\n\rso können Sie diese Option im Menü Funktionen\n\runter Einstellungen abschalten.";
                        fehler.ShowDialog();
                        return;
                    }
                    // A backslash is added so file names can be appended directly.
                    copyfolderpath = folderBrowserDialog1.SelectedPath + "\\";
                    button_ladenAbbrechen.Visible = true;
                    progressBar_status.Visible = true;
                    progressBar_status.Maximum = songs.Count();
                    progressBar_status.Value = 0;
                    kopierThread = new Thread(kopiere);
                    copyready = false;
                    machgrad = "kopieren";
                    kopierThread.Start();
                    // Waits for the copy thread; kopiere sets ladeabbruch itself on an error,
                    // which also ends this wait.
                    while (copyready == false & ladeabbruch == false)
                    {
                        Application.DoEvents();
                    }

                    if (ladeabbruch == true)
                    {
                        // After a cancel or copy error, every file in the target folder that has
                        // the name of a loaded song is deleted.
                        for (int i = 0; i < songs.Count; i++)
                        {
                            if (System.IO.File.Exists(copyfolderpath + songs[i]))
                            {
                                try
                                {
                                    System.IO.File.Delete(copyfolderpath + songs[i]);
                                }
                                catch { }
                                Application.DoEvents(); 
                            }
                        }

                        label_status.Text = "Kopiervorgang abgebrochen, alle bisher kopierten Dateien wurden wieder gelöscht...";
                        timer1.Start();

                        label_songanzahl.Text = "Geladene Dateien: " + songs.Count;
                        foreach (Control mycontrol in this.Controls)
                        {
                            mycontrol.Update();
                            Application.DoEvents();
                        }
                        return;
                    }
                }
                else
                {
                    // A cancelled folder dialog restores the UI through the cancel handler;
                    // machgrad is empty at this point, so no thread is aborted.
                    button_ladenAbbrechen.PerformClick();
                    return;
                }
            }

            button_ladenAbbrechen.Visible = true;
            progressBar_status.Maximum = songs.Count();

            progressBar_status.Visible = true;

            copyready = false;
            cleanready = false;
            // The list is cleared now and rebuilt after renaming with the before and after names.
            listView_songs.Items.Clear();
            songs_temp.Clear();

            machgrad = "cleanen";
            cleanThread = new Thread(clean_names);
            cleanThread.Start();
            // Waits for clean_names while pumping messages so its Invoke calls for progress and
            // counter updates can run.
            while (ladeabbruch == false & cleanready == false)
            {
                Application.DoEvents();
            }
            cleanready = false;

            columnHeader0.Text = "Dateinamen davor";
            columnHeader1.Text = "Dateinamen jetzt";

            listView_songs.Update();
            Application.DoEvents();

            // songs_temp gets one entry per processed file, changed or not, so after a cancel at
            // the 4th of 12 files this reads "Von 12 Dateien wurden 4 umbenannt".
            label_songanzahl.Text = "Von " + songs.Count + " Dateien wurden " + songs_temp.Count + " umbenannt";

            if (ladeabbruch == true)
            {
                label_status.Text = "Bereinigungsvorgang abgebrochen...";
                timer1.Start();
            }
            else
            {
                label_status.Text = "Fertig";
            }

            foreach (Control mycontrol in this.Controls)
            {
                mycontrol.Update();
                Application.DoEvents();
            }



            for (int i = 0; i < songs.Count; i++)
            {
                if (Properties.Settings.Default.copy)
                {
                    songordnerpfad = copyfolderpath;
                }
                else
                {
                    songordnerpfad = songpfade[i];
                }

                ListViewItem listitem = new ListViewItem(Path.GetFileName(songs[i]));
                
                try
                {
                    // A file processed by clean_names has an entry at the same index; after a
                    // cancel the missing index throws and the row shows the cancel text.
                    listitem.SubItems.Add(Path.GetFileName(songs_temp[i]));
                }
                catch
                {
                    listitem.SubItems.Add("nicht umbenannt wegen Abbruch");
                }
                listView_songs.Items.Add(listitem);
                listView_songs.Update();
                Application.DoEvents();

            }
            // songs is cleared so the next run needs a new drop; songpfade is not cleared here.
            if (machgrad == "cleanen") { songs.Clear(); }

            songs_temp.Clear();


            // The cancel handler hides the progress UI and, with machgrad still "cleanen", sets
            // the button text that switches the button into reset mode.
            button_ladenAbbrechen.PerformClick();

            foreach (Control mycontrol in this.Controls)
            {
                mycontrol.Update();
                Application.DoEvents();
            }



        }
        //*******************************************************************************************************************     

        public void kopiere()
        {
            // Copies every loaded file into copyfolderpath on the copy thread. An existing target
            // is left alone unless the overwrite setting is on. After each copy it polls until the
            // target can be opened and adds the target to copypfade.
            machgrad = "kopieren";
            try
            {
                for (int i = 0; i < songpfade.Count; i++)
                {
                    if (ladeabbruch)
                    {
                        break;
                    }
                    bool antwort = false;
                    // Progress numbers are one-based, so the last file sets the bar to
                    // songs.Count, which is its Maximum.
                    antwort = (bool)Invoke(new Func<int, string, string, bool>(updateUi), new object[] { i + 1, songs[i], "Kopiere Datei - " });

                    if (!System.IO.File.Exists(copyfolderpath + songs[i]))
                    {
                        // The source path is built from the stored folder and name, because
                        // songpfade holds folders without a trailing backslash.
                        System.IO.File.Copy(songpfade[i] + "\\" + songs[i], copyfolderpath + songs[i]);
                    }
                    else if (Properties.Settings.Default.overwrite)
                    {
                        System.IO.File.Copy(songpfade[i] + "\\" + songs[i], copyfolderpath + songs[i], true);

                    }

                    bool Fertig = false;

                    // Spins until the copied file can be opened or a cancel is requested.
                    while (Fertig == false & ladeabbruch == false)
                    {
                        if (CanOpenFile(copyfolderpath + songs[i]))
                        {
                            Fertig = true;
                        }
                    }
                    copypfade.Add(copyfolderpath + songs[i]);
                    Fertig = false;

                    if (ladeabbruch)
                    {
                        break;
                    }
                }
                // Also set when the loop stopped on a cancel, so the UI wait ends either way.
                copyready = true;
            }
            catch (Exception e)
            {
                // On any copy error the message is shown, and ladeabbruch is set so
                // bereinigung_start removes the copies already made.
                fehlermeldung = "Fehler beim kopieren !\n\rDer Vorgang wird abgebrochen !\n\rGrund:\n\r" + e.Message;
                infofenstertitel = "Fehler";
                fehler.ShowDialog();
                copyready = false;
                ladeabbruch = true;
            }
        }
        //*******************************************************************************************************************
        private void clean_names()
        {
            // Cleans each name in fixed order: trim, strip leading non-letters (optionally keeping
            // names that start with a blacklisted artist), normalise hyphens, dots, underscores
            // and the first bracket pair, add the trial signature and trim again. It renames the
            // file when anything changed, may apply an uppercase rename, and records the result in
            // songs_temp.
            Invoke(new Action(() => progressBar_status.Maximum = songs.Count()));
            copypfade.Clear();
            rename_protocol.Clear();
            ursprungsname = "";
            bool antwort = false;
            bool namefileworked = false;
            vergleich = "";

            for (int i = 0; i < songpfade.Count; i++)
            {
                if (ladeabbruch) { break; }
                namefileworked = false;
                // The copy folder already ends in a backslash; the source folder gets one added
                // here.
                if (Properties.Settings.Default.copy)
                {
                    songordnerpfad = copyfolderpath;
                }
                else
                {
                    songordnerpfad = songpfade[i] + "\\";
                }

                // The extra separator gives a doubled backslash, for example "C:\Music\\a.mp3"; it
                // is collapsed before each rename.
                String pfad = songordnerpfad + "\\" + songs[i];
                string extension = System.IO.Path.GetExtension(pfad);
                string namefile_old = System.IO.Path.GetFileNameWithoutExtension(pfad);
                 ursprungsname = System.IO.Path.GetFileName(pfad);
                bool namefile_changed = false;
                string namefilearbeits_string = namefile_old;

                namefilearbeits_string = namefile_old.Trim();
                // Only trimming of the name already marks the file as changed.
                if (namefile_old != namefilearbeits_string) { namefile_changed = true; if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("TrimÄnderung1"); } }



                antwort = (bool)Invoke(new Func<int, string, string, bool>(updateUi), new object[] { i + 1, namefilearbeits_string, "Bereinige Dateiname - " });

                bool orginterpret = false;
                bool ablauf_interpretcheck = false;
                int checkzähler = 1;

                // Strips leading characters that are not ASCII letters, such as track numbers, one
                // at a time until a letter comes first. For "01 - Song" it removes '0', '1', the
                // space, '-' and the second space, leaving "Song".
                if (Properties.Settings.Default.nummern_entf)
                {
                    if (Properties.Settings.Default.names.Count > 0 & Properties.Settings.Default.blacklistcheck == true)
                    {
                        // With a blacklist, each pass first checks whether the name starts with a
                        // listed artist, case-insensitive. A match stops stripping, so "2Pac -
                        // Changes" keeps its leading digit when "2Pac" is listed.
                        while (orginterpret == false & ladeabbruch == false & namefilearbeits_string.Length > 0)
                        {
                            ablauf_interpretcheck = false;
                            checkzähler = 1;
                            foreach (string row in Properties.Settings.Default.names)
                            {
                                if (ladeabbruch) { break; }
                                antwort = (bool)Invoke(new Func<int, string, string, bool>(updateUi), new object[] { i + 1, namefilearbeits_string + extension + " - Vergleiche mit Interpretennamen NR:" + checkzähler + "(" + row + ")", "Bereinige Dateiname - Ursprungsname: " + ursprungsname + "----->" });
                               
                                orginterpret = false;
                                if (interpretnamendebug)
                                {
                                    System.Windows.Forms.MessageBox.Show("Interpretenname Nr:" + checkzähler + " - Name=" + row + "\n\rDateiname:" + namefilearbeits_string);
                                    antwort = (bool)Invoke(new Func<string, string, bool>(updateLabel), new object[] { "Warte auf Fertig", namefilearbeits_string });
                                }
                                try
                                {
                                    // Substring throws when the name is shorter than the entry;
                                    // the catch then treats that entry as matched.
                                    if (namefilearbeits_string.ToLower().Substring(0, row.Trim().Length) == row.Trim().ToLower())
                                    {

                                        orginterpret = true;
                                        ablauf_interpretcheck = true;
                                        break;
                                    }
                                }
                                catch { orginterpret = true; }
                                checkzähler += 1;
                            }
                            if (ablauf_interpretcheck == false)
                            {
                                // With no artist match, one leading non-letter is removed and the
                                // pass repeats; a letter ends the loop.
                                if (!istBuchstabe(namefilearbeits_string.Substring(0, 1)))
                                {
                                    namefilearbeits_string = namefilearbeits_string.Remove(0, 1);
                                    namefile_changed = true;
                                    if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Kein Interpret-entferne eine Zahl"); }
                                }
                                else
                                {
                                    orginterpret = true;
                                }
                            }

                        } //while
                    }
                    else
                    {
                        while (orginterpret == false & ladeabbruch == false & namefilearbeits_string.Length > 0)
                        {
                            if (UIdebug) { antwort = (bool)Invoke(new Func<string, string, bool>(updateLabel), new object[] { "Warte auf Fertig2", namefilearbeits_string }); }
                            if (!istBuchstabe(namefilearbeits_string.Substring(0, 1)))
                            {
                                namefilearbeits_string = namefilearbeits_string.Remove(0, 1);
                                namefile_changed = true;
                                if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Kein Interpret in BlackList vorhanden - entferne eine Zahl"); }
                            }
                            else
                            {
                                orginterpret = true;
                            }
                        }
                    } //if Names.......
                    // If stripping removed everything, for example a name "1234", the trimmed
                    // original name is used again.
                    if (namefilearbeits_string.Length == 0) { namefilearbeits_string = namefile_old.Trim(); }
                } //if nummern_entf
                orginterpret = false;
                // First collapses " - " to "-", then widens every "-" to " - ", so "Artist-Title"
                // and "Artist - Title" both end as "Artist - Title".
                if (namefilearbeits_string.Contains("-"))
                {
                    vergleich = namefilearbeits_string;
                    namefilearbeits_string = bindestrich_spaceremove(namefilearbeits_string);
                    namefilearbeits_string = bindestrich_spaceadd(namefilearbeits_string);
                    if (namefilearbeits_string != vergleich) { namefile_changed = true; if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Änderung durch Bindestrich Korrektur"); } }
                }

                // Dots are only in the name part here because the extension was split off earlier;
                // "Mr.Big" becomes "Mr Big".
                if (Properties.Settings.Default.punkte_entf && namefilearbeits_string.Contains("."))
                {
                    vergleich = namefilearbeits_string;
                    namefilearbeits_string = punkte_spaceremove(namefilearbeits_string);
                    namefilearbeits_string = punkte_entf(namefilearbeits_string);
                    if (namefilearbeits_string != vergleich) { namefile_changed = true; if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Änderung durch Punkteentfernung"); } }
                }
                if (Properties.Settings.Default.unterstriche_entf && namefilearbeits_string.Contains("_"))
                {
                    vergleich = namefilearbeits_string;
                    namefilearbeits_string = remove_underlines(namefilearbeits_string);
                    if (namefilearbeits_string != vergleich) { namefile_changed = true; if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Änderung durch entfernen der Unterstriche"); } }
                }
                // & binds tighter than &&, so this runs only when the option is on and both
                // brackets occur somewhere in the name.
                if (Properties.Settings.Default.klammern_entf && namefilearbeits_string.Contains("(") & namefilearbeits_string.Contains(")"))
                {
                    vergleich = namefilearbeits_string;
                    namefilearbeits_string = zwischen_clean(namefilearbeits_string, "(", ")");
                    if (namefilearbeits_string != vergleich) { namefile_changed = true; if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Änderung durch entfernen von Klammern"); } }
                }
                if (test == true)
                {
                    // In trial mode every name gets the signature, so every file counts as changed
                    // and is renamed.
                    namefilearbeits_string = signatur(namefilearbeits_string);
                    namefile_changed = true;
                   if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Änderung aktiv durch Testversionsrename"); }
                }

                pfad = pfad.Replace(@"\\", @"\");
                

                vergleich = namefilearbeits_string;
                namefilearbeits_string = namefilearbeits_string.Trim();
                if (namefilearbeits_string != vergleich)
                {
                    if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Änderung durchTrim2"); }
                    namefile_changed = true;
                }
                if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Dateipfad:" + pfad + "\n\rGeändert:" + namefile_changed.ToString()); }



                // Only changed names are renamed. The rename setting chooses between retrying with
                // a numbered suffix and a single attempt.
                if (namefile_changed == true)
                {
                    namefileworked = true;
                    namefile_changed = false;
                    bool filerenamed44 = false;
                    int runde = 1;
                    if (renamefiledebug) { System.Windows.Forms.MessageBox.Show(Properties.Settings.Default.rename.ToString()); }

                    if (Properties.Settings.Default.rename)
                    {
                        if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Dateipfad:" + pfad + " Rename ja"); }
                        // The comparison ignores case, so a change only in case is not renamed
                        // here; the uppercase step handles that case.
                        if (ursprungsname.ToLower() != (namefilearbeits_string + extension).ToLower())
                        {
                           namefileworked = true;
                            checkzähler = 1;
                            filerenamed44 = false;
                            while (filerenamed44 == false & ladeabbruch == false)
                            {
                                if (renamefiledebug){System.Windows.Forms.MessageBox.Show("Durchlauf NR:" + checkzähler + "\n\rDateiname:"+ namefilearbeits_string);}
                                try
                                {
                                    pfad = pfad.Replace(@"\\", @"\");
                                    if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Dateipfad:" + pfad + " Rename 1"); }
                                    längenteststring = songordnerpfad + namefilearbeits_string + extension;
                                    // RenameFile takes the full source path and only the new file
                                    // name; it throws if a file with that name already exists,
                                    // which leads to the numbered retry.
                                    FileSystem.RenameFile(pfad, namefilearbeits_string + extension);
                                    bool renamedone = false;
                                    if (renamefiledebug) { System.Windows.Forms.MessageBox.Show(songordnerpfad); }
                                    // Polls until the file can be opened under its new name.
                                    while (renamedone == false & ladeabbruch == false)
                                    {
                                        if (renamefiledebug) { System.Windows.Forms.MessageBox.Show(songordnerpfad + namefilearbeits_string + extension); }
                                        if (CanOpenFile(songordnerpfad + namefilearbeits_string + extension))
                                        {
                                            renamedone = true;
                                        }
                                        Application.DoEvents();
                                        if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Warte auf renamedone");}
                                    }
                                    // Later steps, including the uppercase rename, start from this
                                    // new name.
                                    ursprungsname = namefilearbeits_string + extension;
                                    renamedone = false;
                                    filerenamed44 = true;
                                }
                                catch
                                {
                                    // A target path longer than 259 characters, the classic
                                    // Windows path limit, is treated as final: the file is skipped
                                    // and the retry loop ends.
                                    if (längenteststring.Length > 259)
                                    {
                                        if (showErrors)
                                        {
                                            fehlermeldung = "Die Datei:\n\r" + pfad + "\n\rkann nicht in\n\r" + längenteststring + "\n\rumbenannt werden, denn die Gesamtlänge des Dateipfads ist zu groß für Windows !";
                                            infofenstertitel = "Fehler";
                                            fehler.ShowDialog();
                                        }
                                        längenteststring = "";
                                        namefileworked = false;
                                        filerenamed44 = true;
                                    }
                                    else
                                    {
                                        if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("In Catch 1 bin"); }
                                        try
                                        {
                                            pfad = pfad.Replace(@"\\", @"\");
                                            if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Dateipfad:" + pfad + " Rename 2"); }
                                            längenteststring = songordnerpfad + namefilearbeits_string + "(" + runde + ")" + extension;
                                            // Retries with a counter before the extension: if
                                            // "Song.mp3" exists, "Song(1).mp3" is tried, then
                                            // "Song(2).mp3" and so on.
                                            FileSystem.RenameFile(pfad, namefilearbeits_string + "(" + runde + ")" + extension);
                                            namefilearbeits_string = namefilearbeits_string + "(" + runde + ")";
                                            bool renamedone = false;
                                            while (renamedone == false & ladeabbruch == false)
                                            {

                                                if (CanOpenFile(songordnerpfad + namefilearbeits_string + extension))
                                                {

                                                    renamedone = true;
                                                }
                                                Application.DoEvents();
                                            }

                                            ursprungsname = namefilearbeits_string + extension;
                                            renamedone = false;
                                            filerenamed44 = true;
                                        } //end try
                                        catch
                                        {
                                            if (längenteststring.Length > 259)
                                            {
                                                if (showErrors)
                                                {
                                                    fehlermeldung = "Die Datei:\n\r" + pfad + "\n\rkann nicht in\n\r" + längenteststring + "\n\rumbenannt werden, denn die Gesamtlänge des Dateipfads ist zu groß für Windows !";
                                                    infofenstertitel = "Fehler";
                                                    fehler.ShowDialog();
                                                }
                                                längenteststring = "";
                                                namefileworked = false;
                                                filerenamed44 = true;
                                            }
                                            else
                                            {
                                                // Any other failure raises the counter and the while
                                                // loop tries the next number.
                                                runde += 1;
                                            }
                                        }
                                    }
                                }
                                checkzähler += 1;
                            }
                        }


                    }
                    else if (ursprungsname.ToLower() != (namefilearbeits_string + extension).ToLower())
                    {
                        if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Dateipfad:" + pfad + " Rename nein"); }
                        namefileworked = true;
                        try
                        {
                            pfad = pfad.Replace(@"\\", @"\");
                            if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Dateipfad:" + pfad + " Rename3"); }
                            längenteststring = songordnerpfad + namefilearbeits_string + extension;
                            FileSystem.RenameFile(pfad, namefilearbeits_string + extension);
                            while (CanOpenFile(songordnerpfad + namefilearbeits_string + extension) == false & ladeabbruch == false)
                            {
                                Application.DoEvents();
                                }
                            ursprungsname = namefilearbeits_string + extension;
                        }
                        catch 
                        {
                            if (längenteststring.Length > 259)
                            {
                                if (showErrors)
                                {
                                    fehlermeldung = "Die Datei:\n\r" + pfad + "\n\rkann nicht in\n\r" + längenteststring + "\n\rumbenannt werden, denn die Gesamtlänge des Dateipfads ist zu groß für Windows !";
                                    infofenstertitel = "Fehler";
                                    fehler.ShowDialog();
                                }
                                längenteststring = "";
                                namefileworked = false;
                                filerenamed44 = true;
                            }
                            else
                            {
                                // If that attempt fails for a reason other than path length, the
                                // copied file is deleted when copying; without copying the
                                // original is left as it is.
                                if (Properties.Settings.Default.copy)
                                {
                                    if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Konnte Datei:\n\r" + pfad + "\n\rnicht in:" + songordnerpfad + namefilearbeits_string + extension + "\n\rumbenennen !\n\rDarum wird sie nun gelöscht!"); }
                                    namefileworked = false;
                                    lösche_datei(pfad);
                                }
                                else
                                {
                                    if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Konnte Datei:\n\r" + pfad + "\n\rnicht in:" + songordnerpfad + namefilearbeits_string + extension + "\n\rumbenennen !\n\rEs wird nix weiter unternommen"); }
                                    namefileworked = false;
                                }
                            }
                        }
                        
                    }
                    Application.DoEvents();
                }

                // Uppercases only the name part, never the extension. If an earlier rename
                // succeeded, the source path is rebuilt from the current name.
                if (Properties.Settings.Default.gross)
                {
                    if (namefileworked)

                    {
                        pfad = songordnerpfad + @"\" + ursprungsname;
                    }
                    namefilearbeits_string = gross(namefilearbeits_string);
                    if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Kontrolle ob Datei existiert:" + songordnerpfad + namefilearbeits_string + extension); }                   
                    // This comparison is case-sensitive, so a change only in case still counts.
                    if (ursprungsname != (namefilearbeits_string + extension))
                    {
                        namefileworked = true;
                        // File lookups are case-insensitive on the usual Windows file systems, so
                        // a change only in case finds the existing file and takes the two-step
                        // branch below.
                        if (!File.Exists(songordnerpfad + namefilearbeits_string + extension))
                        {
                            bool filerenamedgross = false;
                            try
                            {
                                pfad = pfad.Replace(@"\\", @"\");
                                if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Dateipfad:" + pfad + " Rename4" + "\n\r" + pfad + "----->" + namefilearbeits_string + extension); }
                                längenteststring = songordnerpfad + namefilearbeits_string + extension;
                                FileSystem.RenameFile(pfad, namefilearbeits_string + extension);
                            }
                            catch (Exception e)
                            {
                                if (längenteststring.Length > 259)
                                {
                                    if (showErrors)
                                    {
                                        fehlermeldung = "Die Datei:\n\r" + pfad + "\n\rkann nicht in\n\r" + längenteststring + "\n\rumbenannt werden, denn die Gesamtlänge des Dateipfads ist zu groß für Windows !";
                                        infofenstertitel = "Fehler";
                                        fehler.ShowDialog();
                                    }
                                    längenteststring = "";
                                }
                                else
                                {
                                    if (showErrors)
                                    {
                                        infofenstertitel = "Fehler";
                                        fehlermeldung = "Kann Datei nicht umbenennen !\n\rDateiname:" + songordnerpfad + namefilearbeits_string + extension + "\n\rFehlermeldung:" + e.Message;
                                        fehler.ShowDialog();
                                    }                                
                                }

                                namefileworked = false;
                                filerenamedgross = true;
                            }
                            // Waits until the uppercased file opens; after a failed rename the
                            // flag is already set and the wait is skipped.
                            while (filerenamedgross == false & ladeabbruch == false)
                            {
                                if (CanOpenFile(songordnerpfad + namefilearbeits_string + extension))
                                {
                                    filerenamedgross = true;
                                }
                                Application.DoEvents();
                            }
                            ursprungsname = namefilearbeits_string + extension;
                            filerenamedgross = false;
                            namefileworked = true;
                        }
                        else
                        {
                            namefilearbeits_string = namefilearbeits_string.Trim();
                            bool tstest = false;
                            bool fehlerexit = false;
                            try
                            {
                                pfad = pfad.Replace(@"\\", @"\");
                                if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Dateipfad:" + pfad + " Rename5"); }
                                // Two-step rename for changes only in case: "Song.mp3" is first
                                // renamed to "SONG.mp3_old" and then to "SONG.mp3".
                                längenteststring = songordnerpfad + namefilearbeits_string + extension + "_old";
                                FileSystem.RenameFile(pfad, namefilearbeits_string + extension + "_old");
                            }
                            catch (Exception e)
                            {
                                if (längenteststring.Length > 259)
                                {
                                    if (showErrors)
                                    {
                                        fehlermeldung = "Die Datei:\n\r" + pfad + "\n\rkann nicht in\n\r" + längenteststring + "\n\rumbenannt werden, denn die Gesamtlänge des Dateipfads ist zu groß für Windows !";
                                        infofenstertitel = "Fehler";
                                        fehler.ShowDialog();
                                    }
                                    längenteststring = "";
                                }
                                else
                                {
                                    if (showErrors)
                                    {
                                        infofenstertitel = "Fehler";
                                        fehlermeldung = "Kann Datei nicht umbenennen !\n\rDateiname: " + songordnerpfad + namefilearbeits_string + extension + "\n\rFehlermeldung: " + e.Message;
                                        fehler.ShowDialog(); 
                                    }
                                }
                                namefileworked = false;
                                fehlerexit = true;
                                tstest = true;
                            }
                            while(tstest == false & ladeabbruch == false)
                            {
                                if (CanOpenFile(songordnerpfad + namefilearbeits_string + extension + "_old"))
                                {
                                    tstest = true;
                                }
                                Application.DoEvents();
                            }
                            ursprungsname = namefilearbeits_string + extension;
                            tstest = false;
                            // The second step runs only if the move to the temporary name worked.
                            if (fehlerexit == false)
                            {
                                try
                                {
                                    pfad = pfad.Replace(@"\\", @"\");
                                    if (renamefiledebug) { System.Windows.Forms.MessageBox.Show("Dateipfad:" + pfad + " Rename6"); }
                                    FileSystem.RenameFile(songordnerpfad + namefilearbeits_string + extension + "_old", namefilearbeits_string + extension);
                                    while (tstest == false & ladeabbruch == false)
                                    {
                                        if (CanOpenFile(songordnerpfad + namefilearbeits_string + extension))
                                        {
                                            tstest = true;
                                        }
                                        Application.DoEvents();
                                    }
                                    ursprungsname = namefilearbeits_string + extension;
                                }
                                catch (Exception e)
                                {
                                    if (längenteststring.Length > 259)
                                    {
                                        if (showErrors)
                                        { 
                                            fehlermeldung = "Die Datei:\n\r" + pfad + "\n\rkann nicht in\n\r" + längenteststring + "\n\rumbenannt werden, denn die Gesamtlänge des Dateipfads ist zu groß für Windows !";
                                            infofenstertitel = "Fehler";
                                            fehler.ShowDialog();
                                        }
                                        längenteststring = "";
                                    }
                                    else
                                    {
                                        if (showErrors)
                                        {
                                            infofenstertitel = "Fehler";
                                            fehlermeldung = "Kann Datei nicht umbenennen !\n\rDateiname: " + songordnerpfad + namefilearbeits_string + extension + "\n\rFehlermeldung: " + e.Message;
                                            fehler.ShowDialog(); 
                                        }
                                    }
                                    namefileworked = false;
                                }
                            }
                            tstest = false;
                        }
                    }
                }
                // One entry per processed file, changed or not, so songs_temp stays index-aligned
                // with songs up to the point of a cancel.
                songs_temp.Add(namefilearbeits_string + extension);
                if (test)
                {
                    // In trial mode every processed file uses up one free file; the counter change
                    // and database write run on the UI thread.
                    antwort = (bool)Invoke(new Func<bool>(testdateikorrektur));
                }
            }
            namefileworked = false;
            // Signals bereinigung_start that the rename loop has ended, whether it completed or
            // was cancelled.
            cleanready = true;
        }
        //*******************************************************************************************************************     

        bool testdateikorrektur()
        {
            // Runs on the UI thread for each processed trial file: nochfrei 3 becomes 2,
            // umbenannte 7 becomes 8, the title is updated and the count is written to the licence
            // row on the already open connection.
            nochfrei -= 1;
            umbenannte += 1;
            this.Text = "LANTENEX MusikDateiCleaner ( MDC ) (Testversion) - noch " + nochfrei + " Dateien frei";
            schreibe_db_wert("umbenannte", umbenannte.ToString());
            return true;
        }
        //*******************************************************************************************************************     
        bool updateUi(int value, string datei, string aufgabe)
        {
            // Value must lie within the bar's Maximum, which the callers set to songs.Count before
            // sending one-based positions.
            progressBar_status.Value = value;
            progressBar_status.Update();
            label_songanzahl.Text = "Bearbeite Datei NR: " + value + " von ingsgesamt " + songs.Count + " Dateien";
            label_status.Text = aufgabe + datei;
            label_status.Update();
            Application.DoEvents();
            return true;
        }
        //*******************************************************************************************************************     
        bool updateLabel(string status, string datei)
        {

            // Shows a status text next to the current name; the debug paths in clean_names call it
            // through Invoke.
            label_status.Text = datei + " - (" + status + ")";
            label_status.Update();
            Application.DoEvents();
            return true;
        }
        //*******************************************************************************************************************     
        string signatur(string datei)
        {
            // Appends the trial suffix to the name before the extension is added again.
            string neudatei = datei + " - renamed by LANTENEX MDC Testversion";
            return neudatei;
        }
        //*******************************************************************************************************************     
        private void lösche_datei(string datei)
        {
            // Deletes the file and spins until it no longer exists.
            File.Delete(datei);
            while (File.Exists(datei))
            {
                Application.DoEvents();
            }
        }
        //*******************************************************************************************************************     
        string zwischen_clean(string dateiname, string zeichen1, string zeichen2)
        {
            // Removes the first zeichen1 and the first zeichen2 after it, together with everything
            // between them. "Song (Live) Edit" has the brackets at 5 and 10, so 6 characters are
            // removed, leaving "Song  Edit" with two spaces. Without a closing character after the
            // opening one, the name is returned unchanged.
            string namefilearbeits_string = "";
            bool found = false;
            int stelle1 = 0;
            int stelle2 = 0;
            for (int i = 0; i < dateiname.Length; i++)
            {
                if (dateiname.Substring(i, 1) == zeichen1) { stelle1 = i; found = true; break; }
            }

            if (!found) { return dateiname; }

            found = false;
            for (int i = stelle1 + 1; i < dateiname.Length; i++)
            {
                if (dateiname.Substring(i, 1) == zeichen2) { found = true; stelle2 = i; break; }
            }
            if (!found) { return dateiname; }
            int löschen = stelle2 - stelle1;

            namefilearbeits_string = dateiname.Remove(stelle1, löschen + 1);
            return namefilearbeits_string;
        }
        //*******************************************************************************************************************     
        string remove_underlines(string dateiname)
        {
            // Turns underscores into spaces and then collapses runs of spaces, so "a__b" becomes
            // "a  b" and then "a b".
            string namefilearbeits_string = dateiname;
            while (namefilearbeits_string.Contains("_")) { namefilearbeits_string = namefilearbeits_string.Replace("_", " "); }
            while (namefilearbeits_string.Contains("  ")) { namefilearbeits_string = namefilearbeits_string.Replace("  ", " "); }
            return namefilearbeits_string;
        }
        //*******************************************************************************************************************     
        string gross(string dateiname)
        {

            // ToUpper follows the current culture's casing rules.
            return dateiname.ToUpper();
        }
        //*******************************************************************************************************************     
        string bindestrich_spaceremove(string dateiname)
        {
            // Used before bindestrich_spaceadd so existing " - " separators are not widened twice.
            string namefilearbeits_string = dateiname.Replace(" - ", "-");
            return namefilearbeits_string;
        }
        //*******************************************************************************************************************     
        string bindestrich_spaceadd(string dateiname)
        {
            string namefilearbeits_string = dateiname.Replace("-", " - ");
            return namefilearbeits_string;
        }
        //*******************************************************************************************************************     
        string punkte_spaceremove(string dateiname)
        {
            // Used before punkte_entf so a dot with spaces around it becomes one space rather than
            // three.
            string namefilearbeits_string = dateiname.Replace(" . ", ".");
            return namefilearbeits_string;
        }
        //*******************************************************************************************************************     
        string punkte_entf(string dateiname)
        {
            // Replaces every dot with a space, so "A.B.C" becomes "A B C".
            string namefilearbeits_string = dateiname.Replace(".", " ");
            return namefilearbeits_string;
        }
        //*******************************************************************************************************************     
        private void listView_songs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the clean button in step with whether the list has rows.
            if (listView_songs.Items.Count == 0)
            { button_clean.Enabled = false; }
            else
            {
                button_clean.Enabled = true;
            }
        }
        //*******************************************************************************************************************     
        private void MainWindow_Resize(object sender, EventArgs e)
        {
            // Refits the name column whenever the window size changes.
            SpaltenbreiteAnpassen(listView_songs);
        }

        private void SpaltenbreiteAnpassen(ListView lv)
        {
            // Gives the second-to-last column the window width minus the last column and a
            // 60-pixel margin; with a width of 800 and a last column of 178 it becomes 562.
            lv.Columns[lv.Columns.Count - 2].Width = this.Width - lv.Columns[lv.Columns.Count - 1].Width - 60;
        }

        private void listView_songs_MouseHover(object sender, EventArgs e)
        {
            
        }
        //*******************************************************************************************************************     
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Clears the status text once, 10 seconds after bereinigung_start starts the timer on
            // a cancel.
            label_status.Text = "";
            timer1.Stop();
        }
        //*******************************************************************************************************************     
        private void wasSollWegToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the dialog for choosing what to clean up, modally.
            CleanUP was = new CleanUP();
            was.ShowDialog();
        }
        //*******************************************************************************************************************     
        private void wegDamitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the dialog that removes the unwanted data, modally.
            Datenmüll datenmuell = new Datenmüll();
            datenmuell.ShowDialog();
        }
        //*******************************************************************************************************************     
        #region Designer

        private System.ComponentModel.IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem einstellungenToolStripMenuItem;
        private ToolStripMenuItem funktionenToolStripMenuItem;
        private ToolStripMenuItem infoToolStripMenuItem;
        private ToolStripMenuItem zumBestellformularToolStripMenuItem;
        private ToolStripMenuItem versionUndUpdateToolStripMenuItem1;
        private OpenFileDialog openFileDialog1;
        private FolderBrowserDialog folderBrowserDialog1;
        internal ToolStripMenuItem bestellbestätigungRechnungToolStripMenuItem;
        private SaveFileDialog saveFileDialog_bestellung;
        private Label label_status;
        private Label label3;
        private Button button_clean;
        private ListView listView_songs;
        private ColumnHeader columnHeader0;
        private ToolStripMenuItem blacklistInterpretennamenToolStripMenuItem;
        private Label label_songanzahl;
        private ColumnHeader columnHeader1;
        internal Button button_ladenAbbrechen;
        internal ProgressBar progressBar_status;
        private Label label1;
        private System.Windows.Forms.Timer timer1;
        private ToolStripMenuItem wasSollWegToolStripMenuItem;
        private ToolStripMenuItem wegDamitToolStripMenuItem;
        private ToolStripMenuItem wasIstDoppeltToolStripMenuItem;
        private SkinSoft.VisualStyler.VisualStyler visualStyler1;

        /// <summary>
        /// Disposes the component container, which holds the timer and the visual style component,
        /// before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, builds the menu hierarchy, sets layout and anchoring and attaches
        /// every event handler. The handler names used in this class are bound only here, so
        /// renaming a handler means changing its line here too.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.menuStrip1 = new MenuStrip();
            this.funktionenToolStripMenuItem = new ToolStripMenuItem();
            this.einstellungenToolStripMenuItem = new ToolStripMenuItem();
            this.blacklistInterpretennamenToolStripMenuItem = new ToolStripMenuItem();
            this.wasSollWegToolStripMenuItem = new ToolStripMenuItem();
            this.wegDamitToolStripMenuItem = new ToolStripMenuItem();
            this.wasIstDoppeltToolStripMenuItem = new ToolStripMenuItem();
            this.infoToolStripMenuItem = new ToolStripMenuItem();
            this.zumBestellformularToolStripMenuItem = new ToolStripMenuItem();
            this.bestellbestätigungRechnungToolStripMenuItem = new ToolStripMenuItem();
            this.versionUndUpdateToolStripMenuItem1 = new ToolStripMenuItem();
            this.openFileDialog1 = new OpenFileDialog();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.saveFileDialog_bestellung = new SaveFileDialog();
            this.label_status = new Label();
            this.label3 = new Label();
            this.button_clean = new Button();
            this.listView_songs = new ListView();
            this.columnHeader0 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.label_songanzahl = new Label();
            this.button_ladenAbbrechen = new Button();
            this.progressBar_status = new ProgressBar();
            this.label1 = new Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.visualStyler1 = new SkinSoft.VisualStyler.VisualStyler(this.components);
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.visualStyler1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.funktionenToolStripMenuItem,
            this.infoToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // funktionenToolStripMenuItem
            // 
            this.funktionenToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.einstellungenToolStripMenuItem,
            this.blacklistInterpretennamenToolStripMenuItem,
            this.wasSollWegToolStripMenuItem,
            this.wegDamitToolStripMenuItem,
            this.wasIstDoppeltToolStripMenuItem});
            this.funktionenToolStripMenuItem.Name = "funktionenToolStripMenuItem";
            this.funktionenToolStripMenuItem.Size = new System.Drawing.Size(79, 20);
            this.funktionenToolStripMenuItem.Text = "Funktionen";
            // 
            // einstellungenToolStripMenuItem
            // 
            this.einstellungenToolStripMenuItem.Name = "einstellungenToolStripMenuItem";
            this.einstellungenToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.einstellungenToolStripMenuItem.Text = "Einstellungen";
            this.einstellungenToolStripMenuItem.Click += new EventHandler(this.einstellungenToolStripMenuItem_Click);
            // 
            // blacklistInterpretennamenToolStripMenuItem
            // 
            this.blacklistInterpretennamenToolStripMenuItem.Name = "blacklistInterpretennamenToolStripMenuItem";
            this.blacklistInterpretennamenToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.blacklistInterpretennamenToolStripMenuItem.Text = "Blacklist Interpretennamen";
            this.blacklistInterpretennamenToolStripMenuItem.Click += new EventHandler(this.blacklistInterpretennamenToolStripMenuItem_Click);
            // 
            // wasSollWegToolStripMenuItem
            // 
            this.wasSollWegToolStripMenuItem.Name = "wasSollWegToolStripMenuItem";
            this.wasSollWegToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.wasSollWegToolStripMenuItem.Text = "Was soll weg ?";
            this.wasSollWegToolStripMenuItem.Click += new EventHandler(this.wasSollWegToolStripMenuItem_Click);
            // 
            // wegDamitToolStripMenuItem
            // 
            this.wegDamitToolStripMenuItem.Name = "wegDamitToolStripMenuItem";
            this.wegDamitToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.wegDamitToolStripMenuItem.Text = "Weg damit !";
            this.wegDamitToolStripMenuItem.Click += new EventHandler(this.wegDamitToolStripMenuItem_Click);
            // 
            // wasIstDoppeltToolStripMenuItem
            // 
            this.wasIstDoppeltToolStripMenuItem.Enabled = false;
            this.wasIstDoppeltToolStripMenuItem.Name = "wasIstDoppeltToolStripMenuItem";
            this.wasIstDoppeltToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.wasIstDoppeltToolStripMenuItem.Text = "Was ist doppelt ?";
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.zumBestellformularToolStripMenuItem,
            this.bestellbestätigungRechnungToolStripMenuItem,
            this.versionUndUpdateToolStripMenuItem1});
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.infoToolStripMenuItem.Text = "Info";
            this.infoToolStripMenuItem.Click += new EventHandler(this.infoToolStripMenuItem_Click);
            // 
            // zumBestellformularToolStripMenuItem
            // 
            this.zumBestellformularToolStripMenuItem.Name = "zumBestellformularToolStripMenuItem";
            this.zumBestellformularToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.zumBestellformularToolStripMenuItem.Text = "Zum Bestellformular";
            this.zumBestellformularToolStripMenuItem.Click += new EventHandler(this.zumBestellformularToolStripMenuItem_Click);
            // 
            // bestellbestätigungRechnungToolStripMenuItem
            // 
            this.bestellbestätigungRechnungToolStripMenuItem.Name = "bestellbestätigungRechnungToolStripMenuItem";
            this.bestellbestätigungRechnungToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.bestellbestätigungRechnungToolStripMenuItem.Text = "Rechnung herunterladen";
            this.bestellbestätigungRechnungToolStripMenuItem.Visible = false;
            this.bestellbestätigungRechnungToolStripMenuItem.Click += new EventHandler(this.bestellbestätigungRechnungToolStripMenuItem_Click);
            // 
            // versionUndUpdateToolStripMenuItem1
            // 
            this.versionUndUpdateToolStripMenuItem1.Name = "versionUndUpdateToolStripMenuItem1";
            this.versionUndUpdateToolStripMenuItem1.Size = new System.Drawing.Size(205, 22);
            this.versionUndUpdateToolStripMenuItem1.Text = "Version und Update";
            this.versionUndUpdateToolStripMenuItem1.Click += new EventHandler(this.versionUndUpdateToolStripMenuItem1_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Bilddateien|*.jpg;*.png";
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "Wohin sollen die Dateien gespeichert werden ?";
            // 
            // label_status
            // 
            this.label_status.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.label_status.Location = new System.Drawing.Point(67, 481);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(721, 48);
            this.label_status.TabIndex = 8;
            this.label_status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.label3.Location = new System.Drawing.Point(12, 481);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 47);
            this.label3.TabIndex = 7;
            this.label3.Text = "Status:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button_clean
            // 
            this.button_clean.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.button_clean.Enabled = false;
            this.button_clean.Location = new System.Drawing.Point(11, 402);
            this.button_clean.Name = "button_clean";
            this.button_clean.Size = new System.Drawing.Size(777, 23);
            this.button_clean.TabIndex = 12;
            this.button_clean.Text = "Bereinige Dateinamen";
            this.button_clean.UseVisualStyleBackColor = true;
            this.button_clean.Click += new EventHandler(this.button_clean_Click);
            // 
            // listView_songs
            // 
            this.listView_songs.AllowDrop = true;
            this.listView_songs.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.listView_songs.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader0,
            this.columnHeader1});
            this.listView_songs.HideSelection = false;
            this.listView_songs.Location = new System.Drawing.Point(11, 50);
            this.listView_songs.Name = "listView_songs";
            this.listView_songs.ShowGroups = false;
            this.listView_songs.ShowItemToolTips = true;
            this.listView_songs.Size = new System.Drawing.Size(777, 345);
            this.listView_songs.TabIndex = 11;
            this.listView_songs.UseCompatibleStateImageBehavior = false;
            this.listView_songs.View = View.Details;
            this.listView_songs.SelectedIndexChanged += new EventHandler(this.listView_songs_SelectedIndexChanged);
            this.listView_songs.Click += new EventHandler(this.listView_songs_Click);
            this.listView_songs.DragDrop += new DragEventHandler(this.listView_songs_DragDrop);
            this.listView_songs.DragEnter += new DragEventHandler(this.listView_songs_DragEnter);
            this.listView_songs.KeyDown += new KeyEventHandler(this.listView_songs_KeyDown);
            this.listView_songs.KeyUp += new KeyEventHandler(this.listView_songs_KeyUp);
            // 
            // columnHeader0
            // 
            this.columnHeader0.Text = "Dateinamen";
            this.columnHeader0.Width = 560;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Dateipfade";
            this.columnHeader1.Width = 178;
            // 
            // label_songanzahl
            // 
            this.label_songanzahl.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.label_songanzahl.Location = new System.Drawing.Point(356, 24);
            this.label_songanzahl.Name = "label_songanzahl";
            this.label_songanzahl.Size = new System.Drawing.Size(432, 23);
            this.label_songanzahl.TabIndex = 13;
            this.label_songanzahl.Text = "Geladene Dateien: 0";
            this.label_songanzahl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // button_ladenAbbrechen
            // 
            this.button_ladenAbbrechen.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.button_ladenAbbrechen.Location = new System.Drawing.Point(11, 455);
            this.button_ladenAbbrechen.Name = "button_ladenAbbrechen";
            this.button_ladenAbbrechen.Size = new System.Drawing.Size(777, 23);
            this.button_ladenAbbrechen.TabIndex = 51;
            this.button_ladenAbbrechen.Text = "Vorgang abbrechen";
            this.button_ladenAbbrechen.UseVisualStyleBackColor = true;
            this.button_ladenAbbrechen.Visible = false;
            this.button_ladenAbbrechen.Click += new EventHandler(this.button_ladenAbbrechen_Click);
            // 
            // progressBar_status
            // 
            this.progressBar_status.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.progressBar_status.Location = new System.Drawing.Point(11, 434);
            this.progressBar_status.Name = "progressBar_status";
            this.progressBar_status.Size = new System.Drawing.Size(777, 15);
            this.progressBar_status.TabIndex = 50;
            this.progressBar_status.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(338, 23);
            this.label1.TabIndex = 13;
            this.label1.Text = "Dateien oder Ordner einfach per Drag&Drop in die Liste schieben";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timer1
            // 
            this.timer1.Interval = 10000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // visualStyler1
            // 
            this.visualStyler1.License = ((SkinSoft.VisualStyler.Licensing.VisualStylerLicense)(resources.GetObject("visualStyler1.License")));
            this.visualStyler1.UseSystemFonts = true;
            this.visualStyler1.LoadVisualStyle((System.Reflection.Assembly)null, "OSX (Brushed).vssf");
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 533);
            this.Controls.Add(this.button_ladenAbbrechen);
            this.Controls.Add(this.progressBar_status);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_songanzahl);
            this.Controls.Add(this.button_clean);
            this.Controls.Add(this.listView_songs);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LANTENEX MDC";
            this.FormClosing += new FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Load += new EventHandler(this.MainWindow_Load);
            this.Resize += new EventHandler(this.MainWindow_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.visualStyler1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
//*******************************************************************************************************************     
//*******************************************************************************************************************     
//*******************************************************************************************************************     
#endregion
