/*
 * Works as an employee dialog like FEmployee, but builds its grid columns at run time by
 * reflection over ModelEmployee, adds a department combo box column, keeps a details pane on the
 * selected row and reports the selected position to the navigation bar. The constructor loads the
 * department list into the static ModelEmployee.dept_items, which every employee shares, then
 * calls setDept on each employee, and the combo column offers that same list. Saving runs through
 * getModify and save2Database, and the dataSaveInDatabase flag lets Window_Closing skip its prompt
 * after bnOk_Click has saved. collView exists only after Window_Loaded, and setFilter and
 * bnTest_Click depend on it.
 */
using System.Collections.ObjectModel;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using System.Diagnostics; 
using DB_ABT.ViewModels;
using DB_ABT.Models;
using DB_ABT.Fenster;
using DB_ABT.DBS_Klassen;

namespace DB_ABT.Views
{
    /// <summary>
    /// Interaktionslogik für FEmployee2.xaml
    /// </summary>
    public partial class FEmployee2 : Window, UserControls.INavigatorbar, IError
    {
        private ObservableCollection<ModelEmployee> empl_items;
        private ObservableCollection_Employee class_Employee;
        private System.ComponentModel.ICollectionView collView = null;
        // https://wpf-tutorial.com/de/90/wpf-anwendungen/wie-man-mit-den-window-events-umgeht/

        // manipulation in Window_Closing wird verhindert, wenn es hier false ist
        // problem dabei: wenn mehrmals geöffnet, müssste man den attribut bei jedem neuen Start neuerdings einstellen. 
        private bool dataSaveInDatabase = false;

        public FEmployee2(Window owner, ObservableCollection_Employee mit_class)
        {
			InitializeComponent();

			Owner = owner;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // ModelEmploye.dep_items muss initialisiert werden, und danach kann man die Daten von Employee und 
            // Dept zusamenbringen
            class_Employee = mit_class;
			empl_items = mit_class.Items;

			// Must be assigned before the setDept loop below. Being static, it replaces the
			// department list for every ModelEmployee, not only those of this dialog.
			ModelEmployee.dept_items = Dbs_QueriesExceute.getListFromAbt();

            foreach (ModelEmployee empl in empl_items)
            {
                empl.setDept();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            navibar.setDatabaseParent(this, 1);
			Title = "Mitarbeiter-Dialog";
			LEmployee.Content = "Employee: ";
            // The columns are built by hand below, so automatic generation is switched off to
            // avoid a second set of columns.
            datagrid.AutoGenerateColumns = false;

            System.Diagnostics.Debug.WriteLine("anfang Properties");
            Type tType = typeof(DB_ABT.Models.ModelEmployee);
			// alle public Properties
			PropertyInfo[] pInfo = tType.GetProperties();
            foreach (PropertyInfo prop in pInfo)
            {
                System.Diagnostics.Debug.WriteLine( prop.Name); 
				// ignorieren: DeptIindex
				if (prop.Name.Equals("DeptIindex")) continue; 
                if (prop.Name.Equals("Dept"))
                {
					// DataGridComboBoxColumn
					DataGridComboBoxColumn cbcol = new DataGridComboBoxColumn();
					cbcol.Header = "Department";
					Binding binding = new Binding("Dept");
					// PropertyChanged writes a new department choice into the employee as soon as
					// it is picked, not when the row is committed.
					binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
					cbcol.SelectedItemBinding = binding;
                    
					// The choices are the same list object the constructor loaded before calling
					// setDept on each employee.
					cbcol.ItemsSource = ModelEmployee.dept_items;
                    
					datagrid.Columns.Add(cbcol);
				} else
				{
					DataGridTextColumn zcol = new DataGridTextColumn();
					zcol.Header = prop.Name;
					Binding bd = new Binding(prop.Name);
					// Every other public property becomes a text column, bound two-way and updated
					// on each keystroke, with the property name as header. datagrid_BeginningEdit
					// and datagrid_CellEditEnding compare against that name.
					bd.Mode = BindingMode.TwoWay;
					bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
					zcol.Binding = bd;
					datagrid.Columns.Add(zcol);
				}
			}

			datagrid.ItemsSource = class_Employee.Items;
			// Übersichtslist sortieren nach: "Lastname", "Firstname" (Lastname ist wichtiger);
			// Achtung muss nach datagrid.ItemSource stehen.
			navibar.setCount(empl_items.Count);

			collView = CollectionViewSource.GetDefaultView(datagrid.ItemsSource);
			collView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Lastname", System.ComponentModel.ListSortDirection.Ascending));
			collView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Firstname", System.ComponentModel.ListSortDirection.Ascending));

			// Zeigen wie Columns angehalten werden können (man kann natürlich in Visual Designer umstellen)
			datagrid.Columns[0].Width = 100.0; 
			// Like the widths around it, this needs the reflection loop to have produced at least
			// three columns, and which property gets which width depends on their order.
			datagrid.Columns[1].Width = 200.0;
			datagrid.Columns[2].Width = 50.0;

			datagrid.CanUserAddRows = false;
			// The details pane starts on the first stored item, not on the first sorted row.
			gridDetails.DataContext = class_Employee.Items.FirstOrDefault(); 
		}

        // Interface INavigatorbar

        public void setError(bool error)
        {
            bnOk.IsEnabled = !error;
        }

        public void setFirst(int nr)
        {
            datagrid.SelectedIndex = 0;
			datagrid.ScrollIntoView(datagrid.SelectedItem);
			datagrid.Focus(); 
		}

        public void setPrev(int nr)
        {
            if (datagrid.SelectedIndex > 0)
            {
                // Moves through datagrid.Items, the sorted and filtered view, so "previous" means
                // the row shown above.
                datagrid.SelectedItem = datagrid.Items[datagrid.SelectedIndex - 1];
                datagrid.UpdateLayout();
                datagrid.ScrollIntoView(datagrid.SelectedItem);
                datagrid.Focus(); 
			}
		}

        public void setNext(int nr)
        {
            if (datagrid.SelectedIndex < (datagrid.Items.Count - 1))
            {
                datagrid.SelectedItem = datagrid.Items[datagrid.SelectedIndex + 1];
                datagrid.UpdateLayout();
                datagrid.ScrollIntoView(datagrid.SelectedItem);
                datagrid.Focus(); 
			}
		}

        public void setLast(int nr)
        {
			datagrid.SelectedIndex = datagrid.Items.Count - 1;
			datagrid.ScrollIntoView(datagrid.SelectedItem);
			datagrid.Focus();
		}

        public void setInsert(int nr)
        {
            ModelEmployee mit = new ModelEmployee();
            FReadInputMitarbeiter neuDlg = new FReadInputMitarbeiter(this, mit);
            neuDlg.ShowDialog();
            // neuen Datensatz in MitarbeiterListe einfuegen wenn Retcode = true ist.
            if (neuDlg.Retcode)
            {
		        // Values, and a key from Dbs.getSequenz, are taken only when the input dialog was
		        // confirmed.
		        mit.Firstname = neuDlg.Firstname;
		        mit.Lastname = neuDlg.Lastname;
				mit.Monthsalary = neuDlg.Monthsalary;
				mit.DeptIindex = neuDlg.AIndex;
                mit.PIndex = Dbs.getSequenz("seq");
                empl_items.Add(mit);
                // The count comes from the view, so with a filter set, a new employee whose last
                // name does not match is not counted.
                navibar.setCount(datagrid.Items.Count);
            }
		}

        public void setDelete(int nr)
        {
            ModelEmployee mit = (ModelEmployee)datagrid.SelectedItem;
            if (mit != null)
            {
				if (Basis.readYesNo("Wollen Sie wirklich diesen Mitarbeiter löschen ?\r\nMitarbeiter: " + mit.Lastname + ", " + mit.Firstname + ")", "Mitarbeiter löschen"))
				{
                    // Pending deletions count in getModify through getDeleteItemsCount.
                    class_Employee.Delete(mit);
                    navibar.setCount(datagrid.Items.Count);
				}
			}
		}

        public void setCancel(int nr)
        {
            datagrid.CancelEdit(DataGridEditingUnit.Row);
		}

        public void setFilter(int nr, string filter)
        {
			// Case-sensitive prefix match on the last name: filter "Sch" keeps Schmidt but not
			// schmidt or Busch.
			string filtertxt = filter.Trim();
            if (filtertxt.Length == 0)
            {
                // alle
                collView.Filter = null;  
            } else 
            {
                // nur die die mit filter teiltext beginnen. 
                collView.Filter = mit => ((ModelEmployee)mit).Lastname.StartsWith(filtertxt);
            }
            navibar.setCount(datagrid.Items.Count);
        }

        private Boolean getModify()
        {
			Boolean modify = false;
            // True if any employee is new or modified or any deletion is pending. An empty list
            // with no deletions gives false.
            foreach (ModelEmployee mit in empl_items)
			{
				if (mit.modifyAttrib) modify = true;
                if (mit.newAttrib)    modify = true;
			}
			if (class_Employee.getDeleteItemsCount() > 0) modify = true;
			return modify;
		}

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
			e.Cancel = false;   
			// bnOk_Click does not call clearModify, so after its save the item flags are still
			// set. dataSaveInDatabase is what prevents a second prompt and a second save here.
			if (getModify() && !dataSaveInDatabase) 
            {

                switch (Basis.readYesNoCancel("Sollen die Änderungen gespeichert werden?", "Dialog beenden"))
				{
				case MessageBoxResult.Yes:
					class_Employee.save2Database();
					break;
				case MessageBoxResult.No:
					break;
				case MessageBoxResult.Cancel:
					// Keeps the window open with all edits still in memory.
					e.Cancel = true;
					break;
				}
			}
        }

        private void bnOk_Click(object sender, RoutedEventArgs e)
        {
            if (getModify())
            {
                class_Employee.save2Database();
                dataSaveInDatabase = true;
            }
            Close();
        }

        private void bnEsc_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void datagrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
			DataGridColumn col = e.Column;
			// PIndex and the derived Yearsalary are locked, while the Department combo column is
			// not in this list and stays editable.
			if (col.Header.Equals("PIndex") || 
                col.Header.Equals("DeptIindex") || 
                col.Header.Equals("Yearsalary"))
			{
				e.Cancel = true; 
			}
        }

        private void datagrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
			DataGridColumn col = e.Column;
            e.Cancel = false; 

			if (col.Header.Equals("Lastname"))
			{
				TextBox tBox = e.EditingElement as TextBox;
				string txt = tBox.Text.Trim();
				// Keeps the cell in edit mode until a non-blank name is entered.
				if (txt.Length == 0) e.Cancel = true; 
			}
			if (col.Header.Equals("Firstname"))
			{
				TextBox tBox = e.EditingElement as TextBox;
				string txt = tBox.Text.Trim();
				if (txt.Length == 0) e.Cancel = true; 
			}
			if (col.Header.Equals("Monthsalary"))
			{
                TextBox tBox = e.EditingElement as TextBox;
                System.Globalization.CultureInfo CI = System.Globalization.CultureInfo.InvariantCulture;
                double monthsalary; 
                // Invariant culture with only a decimal point allowed. 1800.25 gives Yearsalary
                // 21603, while 1,800 or -5 fail to parse and leave Yearsalary as it was, and the
                // edit itself still ends.
                if (double.TryParse(tBox.Text.Trim(), System.Globalization.NumberStyles.AllowDecimalPoint, CI, out monthsalary))
                {
					ModelEmployee mit = (ModelEmployee)e.Row.Item;
                    mit.Yearsalary = monthsalary * 12.0d; 
					Debug.WriteLine("datagrid_CellEditEnding: Yearsalary: " + mit.Yearsalary);
					mit.updateYearsalary();
				}
			}

			Debug.WriteLine("datagrid_CellEditEnding");
		}

        private void datagrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns when nothing is selected, so the cast below never receives a null item.
            if (datagrid.SelectedIndex <0) return;
            ModelEmployee mit  = (ModelEmployee) datagrid.SelectedItem;
            // Das Label, die Details und die Position im Navibar werden geändert.
            LEmployee.Content  = mit.Lastname + ", " + mit.Firstname; 
			// The details pane switches to the selected employee. The navigation bar gets the row
			// index in the sorted and filtered view, not in empl_items.
			gridDetails.DataContext = mit;
            navibar.setPosition(datagrid.SelectedIndex);
        }

        private void bnTest_Click(object sender, RoutedEventArgs e)
        {
			// Index 2 is in stored order and needs at least three employees. Refresh then
			// re-applies sorting and filtering after the salary change.
			ModelEmployee mit = empl_items[2];
			mit.Monthsalary = 2000.0d; 
            LEmployee.Content = "Test: " +  mit.Lastname + ", " +   mit.Firstname; 
			collView.Refresh();
		}
    }
}
