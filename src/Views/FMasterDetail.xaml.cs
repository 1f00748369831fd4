using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

using DB_ABT.UserControls;
using DB_ABT.Models;
using DB_ABT.ViewModels;
using DB_ABT.DBS_Klassen;

namespace DB_ABT.Views
{
	/// <summary>
	/// Interaction logic for FMasterDetail.xaml
	/// </summary>
	public partial class FMasterDetail : Window, INavigatorbar
	{
		/// <summary>
		/// Replaced in the constructor by the wrappers' Items, so the grids show what
		/// class_Employee and class_Dept hold and later save.
		/// </summary>
		private ObservableCollection<ModelEmployee> empl_items = new ObservableCollection<ModelEmployee>();
		private ObservableCollection<ModelDept> dept_items = new ObservableCollection<ModelDept>();
		private ObservableCollection_Employee class_Employee;
		private ObservableCollection_Dept class_Dept;
		private ICollectionView collViewDept = null;
		private ICollectionView collViewEmployee = null;

		private bool tRowAction = false;
		private string filterEmployeeString = "";
		private long department_employee_aindex = 0;
		
//#####################################################################

		/// <summary>
		/// Initialisierung des Call-Fensters mit den entsprechenden Parametern
		/// </summary>
		/// <param name="owner"></param>
		public FMasterDetail(Window owner, ObservableCollection_Employee class_Employee
			, ObservableCollection_Dept class_Dept) {

			InitializeComponent();

			// The owner must be set before the window is shown, because CenterOwner positions the
			// window relative to it.
			Owner = owner;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			empl_items = class_Employee.Items;
			dept_items = class_Dept.Items;

			this.class_Employee = class_Employee;
			this.class_Dept = class_Dept;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e) {

			Title = "Department-Employee-Dialog";
			LEmployee.Content = "Employee: ";

			// The grids and their views must exist before the navigation bars are attached,
			// because the bars call back into setFirst, setFilter and the other members.
			setDatabase_Work_Dept();
			setDatabase_Work_Employee();

			// The numbers 1 and 2 are the codes used in every INavigatorbar callback: 1 selects
			// the department grid and 2 the employee grid.
			navibar1.setDatabaseParent(this, 1);
			navibar2.setDatabaseParent(this, 2);

		}

		/// <summary>
		/// Preparation of the datagrid1 Dept for the grid to be displayed
		/// </summary>
		private void setDatabase_Work_Dept() {

			datagridDept.AutoGenerateColumns = false;

			Type infotype = typeof(ModelDept);
			PropertyInfo[] propInfos = infotype.GetProperties();
			foreach (PropertyInfo p in propInfos) {
				Debug.WriteLine(p.Name);
				DataGridTextColumn col = new DataGridTextColumn();
				col.Header = p.Name;

				// The header equals the property name, and datagrid_BeginningEdit and
				// datagrid_CellEditEnding match columns by that header text.
				Binding bind = new Binding(p.Name);
				bind.Mode = BindingMode.TwoWay;
				bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
				col.Binding = bind;
				datagridDept.Columns.Add(col);
			}

			datagridDept.ItemsSource = dept_items;
			setCountDept(dept_items.Count);

			// This is the default view shared with the grid; setFilter later replaces its Filter
			// without removing this sort.
			collViewDept = CollectionViewSource.GetDefaultView(datagridDept.ItemsSource);
			collViewDept.SortDescriptions.Add(new SortDescription("ShortName", ListSortDirection.Ascending));

			// The widths are applied by position in GetProperties order, which the runtime does
			// not guarantee. There must be at least three public properties.
			datagridDept.Columns[0].Width = 100;
			datagridDept.Columns[1].Width = 200;
			datagridDept.Columns[2].Width = 50;

			datagridDept.CanUserAddRows = false;

			datagridDept.DataContext = dept_items.FirstOrDefault();

		}

		/// <summary>
		/// Vorbereitung des Datagrid2 Employee zur Grid-Anzeige
		/// </summary>
		private void setDatabase_Work_Employee() {

			datagridEmployee.AutoGenerateColumns = false;

			Type infotype = typeof(ModelEmployee);
			PropertyInfo[] propInfos = infotype.GetProperties();
			foreach (PropertyInfo p in propInfos) {
				// Dept ist aus Dept-Object genommen, das ist ein STring
				if (p.Name.Equals("Dept")) continue;
				Debug.WriteLine(p.Name);
				DataGridTextColumn col = new DataGridTextColumn();
				col.Header = p.Name;

				Binding bind = new Binding(p.Name);
				bind.Mode = BindingMode.TwoWay;
				bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
				col.Binding = bind;
				datagridEmployee.Columns.Add(col);
			}

			datagridEmployee.ItemsSource = empl_items;
			setCountEmployee(empl_items.Count);

			// EmployeeFilter reads two fields, and changing them has no effect until Refresh is
			// called on this view.
			collViewEmployee = CollectionViewSource.GetDefaultView(datagridEmployee.ItemsSource);
			collViewEmployee.SortDescriptions.Add(new SortDescription("Lastname", ListSortDirection.Ascending));
			collViewEmployee.SortDescriptions.Add(new SortDescription("Firstname", ListSortDirection.Ascending));
			collViewEmployee.Filter = EmployeeFilter;

			datagridEmployee.Columns[0].Width = 100;
			datagridEmployee.Columns[1].Width = 200;
			datagridEmployee.Columns[2].Width = 50;

			datagridEmployee.CanUserAddRows = false;

			datagridEmployee.DataContext = empl_items.FirstOrDefault();

		}

		/// <summary>
		/// Prüfung, ob Datenbank modifiziert wurde
		/// </summary>
		/// <returns></returns>
		private bool getModify() {
			// Reports true when any row is new or modified, or when a delete is still pending in
			// either wrapper.
			bool modify = false;
			// Department
			foreach (ModelDept m in dept_items) {
				if (m.modifyAttrib) modify = true;
				if (m.newAttrib) modify = true;
			}
			if (class_Dept.getDeleteItemsCount() > 0) modify = true;
			// Employee
			foreach (ModelEmployee m in empl_items) {
				if (m.modifyAttrib) modify = true;
				if (m.newAttrib) modify = true;
			}
			if (class_Employee.getDeleteItemsCount() > 0) modify = true;

			return modify;
		}

		/// <summary>
		/// Yes/No/Cancel Abfrage
		/// </summary>
		/// <param name="message"></param>
		/// <param name="title"></param>
		/// <returns></returns>
		public MessageBoxResult readYesNoCancel( string message, string title)
		{
			return MessageBox.Show(message, title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
		}


		/// <summary>
		/// Behandlung des Schließens des Masken-Fensters
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Yes saves before closing, No closes and discards, and Cancel keeps the dialog open.
			e.Cancel = false;

			if (getModify()) {
				MessageBoxResult result = readYesNoCancel("Change the modification?", "Close Dialog");
				switch (result) {
				case MessageBoxResult.Yes:
					save2Database();
					break;
				case MessageBoxResult.No:
					break;
				case MessageBoxResult.Cancel:
					e.Cancel = true;
					break;
				}
			}

		}

		/// <summary>
		/// On Ok-Button clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void bnOk_Click(object sender, RoutedEventArgs e)
		{
			// Close raises Window_Closing, which asks the user only while getModify still reports
			// changes.
			if (getModify()) {
				save2Database();
				class_Employee.clearModify();
				class_Dept.clearModify();
			}
			Close();
		}

		/// <summary>
		/// On Esc-Button clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void bnEsc_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// On Datagrid Beginning Edit
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void datagrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e) {

			DataGridColumn dgc = e.Column;
			// The key and the derived yearly salary are never edited by hand.
			if (dgc.Header.Equals("PIndex") || dgc.Header.Equals("Yearsalary")) {
				e.Cancel = true;
			}

		}

		/// <summary>
		/// On Datagrid CellEdit_Ending
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void datagrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e) {
			DataGridColumn dgc = e.Column;
			// Setting Cancel to true keeps the cell in edit mode, so a blank name cannot be
			// committed through this editor.
			e.Cancel = false;

			// Lastname
			if (dgc.Header.Equals("Lastname")) {
				TextBox elem = e.EditingElement as TextBox;
				string s = elem.Text.Trim();
				if (s.Length == 0) e.Cancel = true;
			}

			// Firstname
			if (dgc.Header.Equals("Firstname")) {
				TextBox elem = e.EditingElement as TextBox;
				string s = elem.Text.Trim();
				if (s.Length == 0) e.Cancel = true;
			}

			// Monthsalary
			if (dgc.Header.Equals("Monthsalary")) {
				// The binding uses the PropertyChanged trigger, so the item already holds the
				// typed monthly salary when the yearly value is recomputed here.
				ModelEmployee item = (ModelEmployee)e.Row.Item;
				item.updateYearsalary();
			}


			Debug.WriteLine("datagrid_CellEditEnding");

		}


		/// <summary>
		/// Nicht benutzt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tRow_TextChanged(object sender, TextChangedEventArgs e) {

		}

		/// <summary>
		/// Setzen des Textes des Zähler-Info-Feldes
		/// </summary>
		/// <param name="count"></param>
		private void setCountDept(long count) {
			navibar1.setCount(count);
		}
		/// <summary>
		/// Setzen des Textes des Zähler-Info-Feldes
		/// </summary>
		/// <param name="count"></param>
		private void setCountEmployee(long count) {
			navibar2.setCount(count);
		}


		/// <summary>
		/// Sichern der gesamten Daten.
		/// Das ist Pflicht, wenn irgendetwas modifiziert wurde (Transaktion !)
		/// </summary>
		private void save2Database() {
			// Departments are written before employees, which refer to them through DeptIindex.
			class_Dept.save2Database();
			class_Employee.save2Database();
		}

		//#####################################################################

		/// <summary>
		///  Interface zu den Navigationbuttons: Setzen des First-Records
		/// </summary>
		/// <param name="nr">Control-Number des Navigation-Buttons, abhängig von Anzahl der Datagrid-Tables im Fenster</param>
		public void setFirst(int nr) {
			switch (nr) {
				case 1:
					datagridDept.SelectedIndex = 0;
					datagridDept.ScrollIntoView(datagridDept.SelectedItem);
					datagridDept.Focus();

					break;
				case 2:
					datagridEmployee.SelectedIndex = 0;
					datagridEmployee.ScrollIntoView(datagridEmployee.SelectedItem);
					datagridEmployee.Focus();

					break;
			}
		}

		/// <summary>
		///  Interface zu den Navigationbuttons: Setzen des Prev-Records
		/// </summary>
		/// <param name="nr">Control-Number des Navigation-Buttons, abhängig von Anzahl der Datagrid-Tables im Fenster</param>
		public void setPrev(int nr) {
			switch (nr) {
				case 1:
					if (datagridDept.SelectedIndex > 0) {
						datagridDept.SelectedIndex = datagridDept.SelectedIndex - 1;
						datagridDept.ScrollIntoView(datagridDept.SelectedItem);
						datagridDept.Focus();
					}
					break;
				case 2:
					if (datagridEmployee.SelectedIndex > 0) {
						datagridEmployee.SelectedIndex = datagridEmployee.SelectedIndex - 1;
						datagridEmployee.ScrollIntoView(datagridEmployee.SelectedItem);
						datagridEmployee.Focus();
					}
					break;
			}
		}

		/// <summary>
		///  Interface zu den Navigationbuttons: Setzen des Next-Records
		/// </summary>
		/// <param name="nr">Control-Number des Navigation-Buttons, abhängig von Anzahl der Datagrid-Tables im Fenster</param>
		public void setNext(int nr) {
			switch (nr) {
				case 1:
					if (datagridDept.SelectedIndex < datagridDept.Items.Count - 1) {
						datagridDept.SelectedIndex = datagridDept.SelectedIndex + 1;
						datagridDept.ScrollIntoView(datagridDept.SelectedItem);
						datagridDept.Focus();
					}
					break;
				case 2:
					if (datagridEmployee.SelectedIndex < datagridEmployee.Items.Count - 1) {
						datagridEmployee.SelectedIndex = datagridEmployee.SelectedIndex + 1;
						datagridEmployee.ScrollIntoView(datagridEmployee.SelectedItem);
						datagridEmployee.Focus();
					}
					break;
			}
		}

		/// <summary>
		///  Interface zu den Navigationbuttons: Setzen des Last-Records
		/// </summary>
		/// <param name="nr">Control-Number des Navigation-Buttons, abhängig von Anzahl der Datagrid-Tables im Fenster</param>
		public void setLast(int nr) {
			switch (nr) {
				case 1:
					datagridDept.SelectedIndex = datagridDept.Items.Count - 1;
					datagridDept.ScrollIntoView(datagridDept.SelectedItem);
					datagridDept.Focus();
					break;
				case 2:
					datagridEmployee.SelectedIndex = datagridEmployee.Items.Count - 1;
					datagridEmployee.ScrollIntoView(datagridEmployee.SelectedItem);
					datagridEmployee.Focus();
					break;
			}
		}

		/// <summary>
		///  Interface zu den Navigationbuttons: Setzen einer neuen Row
		/// </summary>
		/// <param name="nr">Control-Number des Navigation-Buttons, abhängig von Anzahl der Datagrid-Tables im Fenster</param>
		public void setInsert(int nr) {
			switch (nr) {
				case 1:
					break;
				case 2:
					// Departments are never inserted from this dialog, so case 1 does nothing.
					ModelEmployee emp = new ModelEmployee();
					Fenster.FReadInputMitarbeiter finp = new Fenster.FReadInputMitarbeiter(this, emp);
					finp.ShowDialog();
					if (finp.Retcode) {
						emp.Firstname = finp.Firstname;
						emp.Lastname = finp.Lastname;
						emp.Monthsalary = finp.Monthsalary;
						emp.DeptIindex = finp.AIndex;
						// The key comes from the database sequence as soon as the row is created,
						// so the new row has its PIndex before it is saved.
						emp.PIndex = Dbs.getSequenz("seq");
						// An addition to the source passes through the view's filter, so a new
						// employee of another department stays hidden.
						empl_items.Add(emp);
						navibar2.setCount(datagridEmployee.Items.Count);
					}

					break;
			}
		}

		/// <summary>
		///  Interface zu den Navigationbuttons: Setzen eines Loesch-Records
		/// </summary>
		/// <param name="nr">Control-Number des Navigation-Buttons, abhängig von Anzahl der Datagrid-Tables im Fenster</param>
		public void setDelete(int nr) {
			switch (nr) {
				case 1:
					ModelDept dept = (ModelDept)datagridDept.SelectedItem;
					if (dept != null) {
						// A department is deleted only if no employee in the database references
						// its PIndex.
						bool key = Dbs_QueriesExceute.isForeignKeyInMitarbeiter(dept.PIndex);
						if (key) {
							Basis.Message("Diese Abteilung darf nicht gelöscht werden, da sie noch verwendet wird", "Hinweis");
						} else {
							if (Basis.readYesNo("Wollen Sie wirklich diese Abteilung löschen ?\r\nAbteilung: " + dept.ShortName + " (" + dept.LongName + ")", "Abteilung löschen")) {
								// The delete goes through the wrapper so that it counts in
								// getDeleteItemsCount and is picked up on save.
								class_Dept.Delete(dept);
								navibar1.setCount(datagridDept.Items.Count);
							}
						}
					}
					break;
				case 2:
					ModelEmployee item = (ModelEmployee)datagridEmployee.SelectedItem;
					if (item != null) {
						if (Basis.readYesNo("Wollen Sie wirklich diesen Mitarbeiter löschen ?\r\nMitarbeiter: " + item.Lastname + ", " + item.Firstname + ")", "Mitarbeiter löschen")) {
							class_Employee.Delete(item);
							navibar2.setCount(datagridEmployee.Items.Count);
						}
					}
					break;
			}
		}

		/// <summary>
		///  Interface zu den Navigationbuttons: Setzen eines Cancel-Records
		/// </summary>
		/// <param name="nr">Control-Number des Navigation-Buttons, abhängig von Anzahl der Datagrid-Tables im Fenster</param>
		public void setCancel(int nr) {
			switch (nr) {
				case 1:
					datagridDept.CancelEdit(DataGridEditingUnit.Row);
					break;
				case 2:
					datagridEmployee.CancelEdit(DataGridEditingUnit.Row);
					break;
			}
		}

		/// <summary>
		/// Behandlung des SelectionChanged-Events im Department-Datagrid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void datagridDept_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			// SelectedIndex is -1 when the selection is cleared, for example by a filter that
			// hides the selected row.
			if (datagridDept.SelectedIndex < 0) return;

			ModelDept dept = (ModelDept)datagridDept.SelectedItem;
			LDepartment.Content = dept.ShortName + ", " + dept.LongName;

			// tRowAction is true only while navibar1.setRow runs.
			tRowAction = true;
			navibar1.setRow(datagridDept.SelectedIndex);
			tRowAction = false;

			// Changing the department also clears any last-name filter on the employee grid.
			department_employee_aindex = dept.PIndex;
			setFilter(2, "");
		}

		/// <summary>
		/// Behandlung des SelectionChanged-Events im Employee-Datagrid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void datagridEmployee_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			if (datagridEmployee.SelectedIndex < 0) return;

			navibar2.setRow(datagridEmployee.SelectedIndex);
		}

		/// <summary>
		/// Setzen des Default-View-Filters in den unterschiedlichen Datagrid-Ansichten
		/// </summary>
		/// <param name="nr">Control-Number wie bei allen Navigationbuttons</param>
		/// <param name="filter">Filterstring</param>
		public void setFilter(int nr, string filter) {
			// The empty check uses the trimmed text. StartsWith is case- and culture-sensitive.
			string sfilter = filter.Trim();
			switch (nr) {
				case 1:
					if (sfilter.Length == 0)
						collViewDept.Filter = null;
					else
						collViewDept.Filter = dept => (dept as ModelDept).ShortName.StartsWith(sfilter);
					// The grid's Items reflect the filtered view, so the count shows only the
					// visible rows.
					navibar1.setCount(datagridDept.Items.Count);
					break;
				case 2:
					filterEmployeeString = sfilter;
					collViewEmployee.Refresh();
					navibar2.setCount(datagridEmployee.Items.Count);
					break;
			}

		}

		/// <summary>
		/// Filter-Pruefung des Employee-Filters im Employee-Datagrid
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private bool EmployeeFilter(object item) {
			ModelEmployee mitarbeiter = item as ModelEmployee;
			// A department key of 0 means the list is not restricted by department. Example: a
			// filter of "Sch" with department 3 keeps only department-3 employees whose last name
			// starts with "Sch".
			if (filterEmployeeString.Length == 0 && department_employee_aindex == 0)
				return true;
			if (filterEmployeeString.Length > 0 && department_employee_aindex > 0) {
				return mitarbeiter.Lastname.StartsWith(filterEmployeeString) && (mitarbeiter.DeptIindex == department_employee_aindex);
			} else if (filterEmployeeString.Length > 0) {
				return mitarbeiter.Lastname.StartsWith(filterEmployeeString);
			} else if (department_employee_aindex > 0) {
				return mitarbeiter.DeptIindex == department_employee_aindex;
			}
			// This is also reached when the filter is empty and the department key is negative, so
			// no restriction is applied.
			return true;
		}

		/// <summary>
		/// Behandlung des Textchanged-Events (nicht verwendet)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tFilter2_TextChanged(object sender, TextChangedEventArgs e) {

		}

		long sequence = 0;
		/// <summary>
		/// Abholung der SEQUENCE-Generator Zahl aus der Datenbank
		/// </summary>
		/// <param name="seqname"></param>
		/// <returns>Generator-Value, delta=1</returns>
		private long getSequenz(string seqname) {
			return ++sequence;
		}



	}

}
