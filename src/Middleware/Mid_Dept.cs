/*
 * Loads all departments through Dbs_QueriesExceute and shows them in a modal FAbteilung window
 * owned by the given window, passing the caption along.
 */
using System.Windows;
using DB_ABT.ViewModels;
using DB_ABT.Views;
using DB_ABT.DBS_Klassen;

namespace DB_ABT.Middleware
{
    public class Mid_Dept
    {
        //
        // ShowAbt
        // Abteilungen anzeigen
        //
        public static void ShowAbt(Window owner,string abt,string caption)
        {
            //
            // alle Abteilungen lesen
            //
            ObservableCollection_Dept class_Dept = Dbs_QueriesExceute.getItemsFromDept();
    
            //
            // Anzeige 
            //
            FAbteilung f = new FAbteilung(owner,caption,class_Dept);
            f.ShowDialog();

        }   
    }
}
