/*
 * Holds the employees shown in the UI plus a second list of removed ones, and turns their flags
 * into SQL. Delete moves an item into deleteItems. save2Database first deletes those rows by
 * Pindex, then inserts items flagged newAttrib and updates items flagged modifyAttrib. clearModify
 * resets the flags and empties deleteItems; save2Database resets nothing, so without clearModify a
 * second save repeats the same statements.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Collections.ObjectModel;
using FirebirdSql.Data.FirebirdClient;
using System.Windows;
using DB_ABT.Models;
using DB_ABT.DBS_Klassen;

//
// Collection Employees
//
// DeleteItems ... to delete in database
//
namespace DB_ABT.ViewModels
{
    public class ObservableCollection_Employee
    {

        private ObservableCollection<ModelEmployee> items = new ObservableCollection<ModelEmployee>();
        private ObservableCollection<ModelEmployee> deleteItems = new ObservableCollection<ModelEmployee>();  // Delete in Database

        //
        // public properties
        //
        public ObservableCollection<ModelEmployee> Items
        {
            get
            {
                return items;
            }
        }

        //
        // get Delete Items count
        //
        public int getDeleteItemsCount()
        {
            return deleteItems.Count;
        }
        //
        // Constructor
        //
        public ObservableCollection_Employee()
        {}

        //
        // Delete employee
        //
        public void Delete(ModelEmployee item)
        {
            // The item is kept so its Pindex is still known when the DELETE is built.
            items.Remove(item);
            deleteItems.Add(item);
        }

        //
        // Insert sorted employee into collection
        //
        protected void InsertItem(int index, object item)
        {
            // Linear scan that inserts before the first element ordering at or after the new one
            // (CompareTo giving 0 or 1), else appends: with A and C present and B new, A gives -1
            // and C gives 1, so B goes to index 1. Equal names land in front of existing ones.
            int i;

            for (i = 0; i < items.Count; i++)
            {
              ModelEmployee model = (ModelEmployee)item;
               int v = items[i].CompareTo(model);

                switch (v)
                {
                    case 0:
                    case 1:
                        items.Insert(i, model);
                        return;
                    case -1:
                        break;
                }
            }

            items.Add((ModelEmployee)item);

        }

        //
        // mark employees = unmodified and remove them from delete Collection
        //
        public void clearModify()
        {
            foreach (ModelEmployee p in items)
            {
                p.modifyAttrib = false;
                p.newAttrib = false;
            }

            deleteItems.Clear();
        }

        //
        // Save employees to database
        //
        public void save2Database()
        {
            Dbs dbs = Dbs.getDbsInstance();

            //
            // delete
            //
            foreach (ModelEmployee p in deleteItems)
            {
                // PIndex is numeric, so it is concatenated without quotes.
                string sSQL = "DELETE FROM Employee WHERE Pindex=" + p.PIndex + ";";
                dbs.changeDBS(sSQL);
            }

            foreach (ModelEmployee p in items)
            {
                //
                // new items
                //
                if (p.newAttrib == true)
                {
                    // The invariant culture gives the salary a decimal point whatever the user's
                    // locale; names pass through the quote helpers so apostrophes stay inside the
                    // literal.
                    string sSQL = "INSERT INTO Employee(Pindex, firstname, lastname, monthsalary, deptindex) Values ("
                            + p.PIndex + ", "
                            + p.getFirstnameQuote()  + ", "
                            + p.getLastnameQuote() + ", "
                            + p.Monthsalary.ToString(CultureInfo.InvariantCulture) + ", "
                            + p.DeptIindex + ");";
                     dbs.changeDBS(sSQL);
                    // Skips the UPDATE check, so a new item that is also flagged modified is
                    // written only once.
                    continue;
                }

                if (p.modifyAttrib == true)
                {
                    // Rewrites every column except Pindex, which selects the row; a failing
                    // statement only shows its message and the loop goes on.
                    string sSQL = "UPDATE Employee  SET firstname=" + p.getFirstnameQuote()
                        + ", lastname=" + p.getLastnameQuote()
                            + ", monthsalary=" + p.Monthsalary.ToString(CultureInfo.InvariantCulture)
                            + ", deptindex= " + p.DeptIindex
                            + "  WHERE Pindex=" + p.PIndex + ";";
                    dbs.changeDBS(sSQL);
                    continue;
                }
            }
        }
    }
}
