/*
 * Wraps one Firebird connection held by a single static instance that callers fetch with
 * getDbsInstance. setDbs has to open the connection before any query runs, since every query
 * method hands _cnn to an FbDataAdapter. changeDBS and selectDBS catch SQL errors, show them in a
 * message box and return normally, selectDBS with null, while getDBSDataSet and GetSchema let
 * exceptions reach the caller. getSequenz uses selectDBS to draw the next value of a named
 * sequence.
 */
using System;
using System.Windows;
using System.Data;
using System.Data.OleDb;
using System.IO;
using FirebirdSql.Data.FirebirdClient;

namespace DB_ABT.DBS_Klassen
{
    public class Dbs
    {
        /// <summary>
        /// Shared by every query method; null until setDbs runs.
        /// </summary>
        private FbConnection _cnn = null;

        private static Dbs dbs = new Dbs();

        public static Dbs getDbsInstance()
        {
            return dbs;
        }

        //
        // getSequenz
        // Sequenzzähler ermitteln
        //
        public static long getSequenz(string seqname)
        {
            // The name is pasted into the SQL text, so only letters, digits, '_' and '$' are
            // allowed and anything else returns 0 without a query. A null or empty name passes
            // this loop but yields invalid SQL, which selectDBS reports before 0 is returned.
            foreach (char c in seqname ?? "")
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '$')
                    return 0;

            string sSQL = "SELECT NEXT VALUE FOR " + seqname + " FROM RDB$DATABASE;";

            using (DataTable dt_behaelter = dbs.selectDBS(sSQL))
            {
                if (dt_behaelter == null)
                    return 0;
                foreach (DataRow r in dt_behaelter.Rows)
                {
                    object[] o = r.ItemArray;
                    // Returns from the first row; the cast expects the 64-bit value that NEXT
                    // VALUE FOR delivers.
                    return (long)o[0];
                }
            }
            return 0;
        }

        //
        // setDbs
        // Datenbank öffnen
        //
        public void setDbs(string sDatabaseFile)
        {
            // dbPath only feeds the error text below.
            string dbPath = Environment.CurrentDirectory;
            if (!dbPath.EndsWith(@"\")) dbPath += @"\";

            string connectionString = "User=SYSDBA;Password=PASSWORD_PLACEHOLDER;"+
                 "Database="+sDatabaseFile+";DataSource=localhost;"+
                 "Port=3050;Dialect=3;Charset=NONE;Role=;"+
                 "Connection lifetime=15;Pooling=true;"+
                 "MinPoolSize=0;MaxPoolSize=50;Packet Size=8192;"+
                 "ServerType=1";

            // Open is not inside a try, so a failure to reach the database surfaces as an
            // exception from this method.
            _cnn = new FbConnection(connectionString);

            if (_cnn == null)
                MessageBox.Show("Fehler beim Öffnen der Datenbank\r\n" + dbPath + sDatabaseFile, "Fehler");
            else
                _cnn.Open();
        }

        //
        // createDatabase
        // Ein neue leere Datenbank anlegen
        //
        public void createDatabase(string filename)
        {
            // Any file already at this path is deleted first, so its contents are lost before the
            // new database is created.
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }

            string connString = "User=SYSDBA;Password=PASSWORD_PLACEHOLDER;" +
                        "Database=" + filename + ";DataSource=localhost;" +
                        "Dialect=3;Packet Size=8192;"+
                        "ServerType=1";

            FbConnection.CreateDatabase(connString);
        }

        public void Close()
        {
            if (_cnn != null)
            {
                _cnn.Close();
            }
        }

        public DataTable GetSchema(string sItem,string[] filter)
        {
            return _cnn.GetSchema(sItem,filter);
        }

        //
        // changeDBS
        // Ändern der Datenbank durch Übergabe eines SQL Strings
        //
        public void changeDBS(string sSQL)
        {
            // A data adapter runs the statement and the filled table is discarded, so this also
            // serves INSERT, UPDATE and DELETE; on error the caller gets no signal beyond the
            // message box.
            using (FbDataAdapter pAdapter = new FbDataAdapter(sSQL, _cnn))
            {
                try
                {
                    using (DataTable dt = new DataTable("RELATIONS"))
                    {
                        pAdapter.Fill(dt);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Fehlerhafte SQL-Anweisung\r\n" + ex.Message +"\r\n"+sSQL, "SQL-Fehler", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
        }

        //
        // selectDBS
        // Übergabe einer SQL-Selektion liefert Ergebnis
        //
        public DataTable selectDBS(string sSQL)
        {
            try
            {
                // Returns null after showing the error, so callers have to check for null as
                // getSequenz does.
                var pAdapter = new FbDataAdapter(sSQL, _cnn);
                var pDataTable = new DataTable("RELATIONS");
                pAdapter.Fill(pDataTable);
                return pDataTable;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehlerhafte SQL-Anweisung\r\n" + ex.Message + "\r\n"+ sSQL, "SQL-Fehler", MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }
        }

        //
        // getDBSDataSet
        // Rückgabe einer SQL-Selektion in eine DataSet (Eine oder mehre Tabellen)
        //
        public DataSet getDBSDataSet(string sSQL,string sTable)
        {
            // Fills the result under the table name sTable; errors are not caught here.
            FbDataAdapter pAdapter = new FbDataAdapter(sSQL, _cnn);
            DataSet pDataSet = new DataSet();
            pAdapter.Fill(pDataSet, sTable);

            return pDataSet;
        }
    }
}
