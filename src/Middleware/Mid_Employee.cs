using System.Windows;
using DB_ABT.DBS_Klassen;
using DB_ABT.ViewModels;
using DB_ABT.Views;

namespace DB_ABT.Middleware 
{
    public class Mid_Employee
    {
        // DataTable Employee aus der Datenbank lesen. Wir uns in der Klasse 
        // gabeln: bzw erstellen ein Array MitarbeiterListe
        public static void ShowMitarbeiter(Window owner)
        {
            // Each dialog gets a freshly loaded collection, so edits that were not saved do not
            // carry into the next opening.
            ObservableCollection_Employee class_Employee = Dbs_QueriesExceute.getItemsFromMitarbeiter();
            // Dialog zur Anzeige
            FEmployee dlg = new FEmployee(owner, class_Employee);
			dlg.ShowDialog();
        }

        // DataTable Employee aus der Datenbank lesen. Wir uns in der Klasse 
        // gabeln: bzw erstellen ein Array MitarbeiterListe
        public static void ShowMitarbeiter2(Window owner)
        {
            ObservableCollection_Employee class_Employee = Dbs_QueriesExceute.getItemsFromMitarbeiter();
			// Dialog zur Anzeige
			FEmployee2 dlg = new FEmployee2(owner, class_Employee);
			dlg.ShowDialog();
		}


		public static void ShowMasterDetails(Window owner)
        {
            ObservableCollection_Employee class_Employee = Dbs_QueriesExceute.getItemsFromMitarbeiter();
            ObservableCollection_Dept class_Dept  = Dbs_QueriesExceute.getItemsFromDept();
			// Employees and departments are loaded separately; FMasterDetail receives both
			// collections.
			FMasterDetail dlg = new FMasterDetail(owner, class_Employee, class_Dept);
			dlg.ShowDialog();
        }
    }
}
