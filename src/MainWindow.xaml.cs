/*
 * Main window that creates or opens a Firebird database file and starts the department and
 * employee dialogs. Both file commands close the current database before opening another, and
 * dbOpen records whether the last open succeeded. DbOpen_CanExecute reports that flag, so the
 * commands bound to it can run only while a database is open. Creating a database runs three steps
 * in order: create the file, open it, then run the table and sequence statements against it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using DB_ABT.DBS_Klassen;
using DB_ABT.Middleware;

namespace DB_ABT
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// File dialog filter offering only .fdb files.
        /// </summary>
        private const string C_FILTER = "Firebird-Datenbank (*.fdb)|*.fdb";

        // erst mit geöffneter Datenbank können die Dialoge lesen
        private bool dbOpen = false;

        public MainWindow()
        {
            InitializeComponent();
        }

        //
        // Neue Datenbank anlegen, öffnen, Tabellen und Sequenz anlegen
        //
        private void NewDBFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = C_FILTER;
            if (dlg.ShowDialog(this) != true) return;

            Dbs dbs = Dbs.getDbsInstance();
            // Closes first so that dbOpen is false if the create or open below fails.
            closeDatabase();
            dbs.createDatabase(dlg.FileName);
            // Without an open database the CREATE statements have no target, so they are skipped.
            if (!openDatabase(dlg.FileName)) return;
            // The employee table and the sequence follow the department table in this fixed order.
            dbs.changeDBS(Dbs_QueriesExceute.SQL_createAbteilungen());
            dbs.changeDBS(Dbs_QueriesExceute.SQL_createMitarbeiter());
            dbs.changeDBS(Dbs_QueriesExceute.SQL_createSequenz());
        }

        //
        // Vorhandene Datenbank öffnen
        //
        private void OpenDBFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = C_FILTER;
            if (dlg.ShowDialog(this) != true) return;

            closeDatabase();
            openDatabase(dlg.FileName);
        }

        private void closeDatabase()
        {
            Dbs.getDbsInstance().Close();
            dbOpen = false;
        }

        /// <summary>
        /// Returns dbOpen rather than a local result. It relies on closeDatabase having already
        /// reset the flag, so a failed setDbs yields false.
        /// </summary>
        private bool openDatabase(string filename)
        {
            try
            {
                Dbs.getDbsInstance().setDbs(filename);
                dbOpen = true;
            }
            catch (Exception ex)
            {
                // The message shows the file name and the exception text, and the method then
                // returns false.
                Basis.ErrorMsg("Fehler beim Öffnen der Datenbank\r\n" + filename + "\r\n" + ex.Message, "Fehler");
            }
            return dbOpen;
        }

        //
        // Programm beenden
        //
        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (Basis.readYesNo("Wollen Sie das Programm beenden?", "Beenden"))
            {
                // The database is closed before the window, and only after the user confirms.
                closeDatabase();
                Close();
            }
        }

        private void DbOpen_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Evaluated by WPF whenever it requeries commands, so the bound menu items follow
            // dbOpen.
            e.CanExecute = dbOpen;
        }

        private void Abt_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Mid_Dept.ShowAbt(this, "", "Alle");
        }

        private void Employee_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Mid_Employee.ShowMitarbeiter(this);
        }

        private void Employee2_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Mid_Employee.ShowMitarbeiter2(this);
        }

        private void MasterDetails_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Mid_Employee.ShowMasterDetails(this);
        }
    }
}
