/*
 * Holds the departments being edited together with the ones removed, and writes the pending
 * changes back to the Department table. Items is the collection the grid shows. Delete moves an
 * item from Items into the delete list. save2Database first issues DELETEs for removed rows, then
 * INSERT for rows marked new and UPDATE for rows marked modified. clearModify resets the flags and
 * empties the delete list, so it belongs after a save; called before one, it drops the pending
 * changes.
 */
namespace DB_ABT.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using DB_ABT.DBS_Klassen;
    using DB_ABT.Models;

    public class ObservableCollection_Dept
    {
        private System.Collections.ObjectModel.ObservableCollection<ModelDept> items = new System.Collections.ObjectModel.ObservableCollection<ModelDept>();
        /// <summary>
        /// Removed departments stay here until save2Database, because their Pindex is needed for
        /// the DELETE statement.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ModelDept> deleteItems = new System.Collections.ObjectModel.ObservableCollection<ModelDept>();

        public int getDeleteItemsCount()
        {
            return this.deleteItems.Count;
        }

        public ObservableCollection_Dept()
        {

        }

        public void Delete(ModelDept item)
        {
            this.items.Remove(item);
            this.deleteItems.Add(item);
        }

        /// <summary>
        /// Inserts before the first item whose CompareTo against the new one returns 0 or 1,
        /// otherwise appends. For example, with A and C present and B new, A gives -1 and C gives
        /// 1, so B goes to position 1.
        /// </summary>
        protected void InsertItem(int index, ModelDept item)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                switch (this.items[i].CompareTo(item))
                {
                    case 0:             /* schon vorhanden => Wert ähnlich  */
                    case 1:
                        this.items.Insert(i, item);
                        return;
                    case -1:
                        break;
                }

            }
            
            this.items.Add(item);
        }

        public System.Collections.ObjectModel.ObservableCollection<ModelDept> Items
        {
            get
            {
                return this.items;
            }
        }

        public void clearModify()
        {
            foreach(ModelDept model in items)
            {
                model.modifyAttrib = false;
                model.newAttrib = false;
            }
            // Once cleared, deletions can no longer be written, so this must come after
            // save2Database.
            this.deleteItems.Clear();
        }

        public void save2Database()
        {
            DB_ABT.DBS_Klassen.Dbs db = DB_ABT.DBS_Klassen.Dbs.getDbsInstance();
            String work;

            // löschen
            foreach (ModelDept model in this.deleteItems)
            {
                work = "DELETE FROM Department WHERE Pindex=" + model.PIndex + ";";
                db.changeDBS(work);
            }

            // aktualisieren
            foreach (ModelDept model in items)
            {
                // newAttrib wins over modifyAttrib, so a new row that is edited again is still
                // written once as an INSERT.
                if (model.newAttrib)
                {
                    // The values from getKurzBezQuote and getBezQuote are placed directly into the
                    // statement text.
                    work = "INSERT INTO Department(Pindex, shortname, longname) Values (" + model.PIndex + ", " + model.getKurzBezQuote() + ", " + model.getBezQuote() + ");";
                    db.changeDBS(work);
                }
                else
                {
                    if (model.modifyAttrib)
                    {
                        work = "UPDATE Department  SET shortname=" + model.getKurzBezQuote() + ", longname=" + model.getBezQuote() + "  WHERE Pindex=" + model.PIndex + ";";
                        db.changeDBS(work);
                    }
                }
            }

        }

    }
}
