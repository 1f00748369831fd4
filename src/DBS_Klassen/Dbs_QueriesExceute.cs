/*
 * Builds the SQL text for the Department and Employee tables and the sequence, and turns query
 * results from the shared Dbs instance into model objects for the views. Each reader gets a
 * DataTable from Dbs.getDbsInstance().selectDBS and maps every row by column position, so the
 * column order in a SELECT string and the ItemArray indexes that read it must match. A null table
 * gives an empty result instead of null. Loaded models have newAttrib and modifyAttrib set to
 * false, so they count as unchanged until the user edits them.
 */
namespace DB_ABT.DBS_Klassen
{
    using System;
    using System.Data;
    using System.Collections.ObjectModel;
    using DB_ABT.Models;
    using DB_ABT.ViewModels;



    public class Dbs_QueriesExceute
    {
        public static string SQL_getAbteilungen()
        {
            // The column order Pindex, shortname, longname is what the readers below access as
            // indexes 0, 1 and 2.
            string rc = "SELECT Pindex, shortname, longname FROM Department ORDER BY shortname;";
            return rc;
        }

        //
        // Tabellen und Sequenz einer neuen Datenbank
        //
        public static string SQL_createAbteilungen()
        {
            // Pindex has no default value, so every insert has to supply it; the department dialog
            // takes it from the sequence created below.
            string rc = "CREATE TABLE Department (Pindex INTEGER NOT NULL PRIMARY KEY, shortname VARCHAR(40) NOT NULL, longname VARCHAR(100) NOT NULL);";
            return rc;
        }

        public static string SQL_createMitarbeiter()
        {
            // deptindex holds a Department Pindex, but no foreign key is declared, so
            // isForeignKeyInMitarbeiter checks in code whether a department is still in use.
            string rc = "CREATE TABLE Employee (Pindex INTEGER NOT NULL PRIMARY KEY, firstname VARCHAR(40) NOT NULL, lastname VARCHAR(40) NOT NULL, monthsalary DOUBLE PRECISION NOT NULL, deptindex INTEGER NOT NULL);";
            return rc;
        }

        public static string SQL_createSequenz()
        {
            string rc = "CREATE SEQUENCE seq;";
            return rc;
        }

        public static ObservableCollection_Dept getItemsFromDept()
        {
            // Rows are added to the wrapper's Items, which is the collection a grid binds to and
            // the one whose flags save2Database reads.
            ObservableCollection_Dept rc = new ObservableCollection_Dept();
            ObservableCollection<ModelDept> list = rc.Items;

            String sql = SQL_getAbteilungen();
            Dbs dbs = Dbs.getDbsInstance();

            DataTable daten = dbs.selectDBS(sql);
            ModelDept model = null;
            // A failed query leaves the wrapper empty rather than returning null.
            if (daten == null) return rc;
            foreach (DataRow row in daten.Rows)
            {

                model = new ModelDept();
                // The direct casts need non-NULL values of matching types; a DBNull value throws
                // InvalidCastException here.
                model.PIndex = (int)row.ItemArray[0];
                model.ShortName = (string)row.ItemArray[1];
                model.LongName = (string)row.ItemArray[2];
                // With both flags false, save2Database writes nothing for this row until it is
                // changed.
                model.newAttrib = false;
                model.modifyAttrib = false;
                list.Add(model);
            }
            return rc;
        }

        public static ObservableCollection<ModelDept> getListFromAbt()
        {
            // Same mapping as getItemsFromDept, but into a plain collection that has no list of
            // deleted rows.
            ObservableCollection<ModelDept> rc = new ObservableCollection<ModelDept>();

            String sql = SQL_getAbteilungen();
            Dbs dbs = Dbs.getDbsInstance();

            DataTable daten = dbs.selectDBS(sql);
            ModelDept model = null;
            if (daten == null) return rc;
            foreach (DataRow row in daten.Rows)
            {

                model = new ModelDept();
                model.PIndex = (int)row.ItemArray[0];
                model.ShortName = (string)row.ItemArray[1];
                model.LongName = (string)row.ItemArray[2];
                model.newAttrib = false;
                model.modifyAttrib = false;
                rc.Add(model);
            }
            return rc;
        }

        public static string SQL_getMitarbeiter()
        {
            // The employee column order differs from Department: names first, then salary, Pindex
            // and deptindex, which are indexes 0 to 4 in the reader below.
            string rc = "SELECT firstname, lastname, monthsalary, Pindex, deptindex FROM Employee ORDER BY lastname, firstname;";
            return rc;
        }

        public static ObservableCollection_Employee getItemsFromMitarbeiter()
        {
            ObservableCollection_Employee rc = new ObservableCollection_Employee();
            ObservableCollection<ModelEmployee> list = rc.Items;

            String sql = SQL_getMitarbeiter();
            Dbs dbs = Dbs.getDbsInstance();

            DataTable daten = dbs.selectDBS(sql);
            ModelEmployee model = null;
            if (daten == null) return rc;
            foreach (DataRow row in daten.Rows)
            {

                model = new ModelEmployee();
                model.Firstname = (string)row.ItemArray[0];
                model.Lastname = (string)row.ItemArray[1];
                // monthsalary is DOUBLE PRECISION and is read as double.
                model.Monthsalary = (double)row.ItemArray[2];
                model.PIndex = (int)row.ItemArray[3];
                model.DeptIindex = (int)row.ItemArray[4];
                model.newAttrib = false;
                model.modifyAttrib = false;
                list.Add(model);
            }
            return rc;
        }

        public static DataTable getDataTableFromMitarbeiter()
        {
            String sql = SQL_getMitarbeiter();
            Dbs dbs = Dbs.getDbsInstance();

            // Returns the raw table, possibly null, with the columns in the order of the SELECT.
            return dbs.selectDBS(sql);
        }


        public static string SQL_getAbteilungenFromMitarbeiter()
        {
            // DISTINCT gives one row for each department that at least one employee uses.
            string rc = "SELECT DISTINCT DeptIndex FROM Employee;";
            return rc;
        }


        public static bool isForeignKeyInMitarbeiter(long aindex)
        {
            string sql = SQL_getAbteilungenFromMitarbeiter();
            Dbs dbs = Dbs.getDbsInstance();

            DataTable table = dbs.selectDBS(sql);
            // Abfrage fehlgeschlagen: die Abteilung gilt als verwendet und wird nicht gelöscht
            if (table == null) return true;
            bool rc = false;
            foreach(DataRow row in table.Rows)
            {
                // The value is read as int and widened to long for the comparison. For example,
                // rows 2 and 5 with aindex 5 give true on the second row, and the loop stops.
                long key = (int)row.ItemArray[0];
                if (key == aindex)
                {
                    rc = true;
                    break;
                }
            }

            return rc;
        }

    }
}
