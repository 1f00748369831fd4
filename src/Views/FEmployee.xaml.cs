/*
 * Shows the employee collection in a DataGrid sorted by last name, then first name, and answers
 * the navigation bar's commands for moving, inserting, deleting, cancelling edits and filtering.
 * empl_items and class_Employee.Items are the same collection the grid is bound to, so inserts
 * appear at once. collView, the sorted and filtered view, exists only after Window_Loaded, and
 * setFilter and bnTest_Click need it. getModify finds pending work from each item's modifyAttrib
 * and newAttrib flags plus the count of deleted items, and save2Database writes it back from
 * bnOk_Click or after the prompt in Window_Closing.
 */
using System.Collections.ObjectModel;
using System;
using System.Linq;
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
    /// Interaktionslogik für FEmployee.xaml
    /// </summary>
    public partial class FEmployee : Window, UserControls.INavigatorbar, IError
    {
        private ObservableCollection<ModelEmployee> empl_items;
        private ObservableCollection_Employee class_Employee;
        private System.ComponentModel.ICollectionView collView = null;
        public FEmployee(Window owner, ObservableCollection_Employee mit_class)
        {
			InitializeComponent();

			Owner = owner;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;

			class_Employee = mit_class;
			empl_items = mit_class.Items;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            navibar.setDatabaseParent(this, 1);
            datagrid.ItemsSource = class_Employee.Items;
            // Übersichtslist sortieren nach: "Lastname", "Firstname" (Lastname ist wichtiger);
            collView = CollectionViewSource.GetDefaultView(datagrid.ItemsSource);
            collView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Lastname", System.ComponentModel.ListSortDirection.Ascending));
            collView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Firstname", System.ComponentModel.ListSortDirection.Ascending));
            navibar.setCount(empl_items.Count);
            Title = "Employee-Dialog";
            LMitarbeiter.Content = "Employee: ";
			// Assumes the grid defines at least three columns, because widths are set by position
			// and not by header.
			datagrid.Columns[0].Width = 100.0; 
			datagrid.Columns[1].Width = 200.0;
			datagrid.Columns[2].Width = 50.0;
            datagrid.CanUserAddRows = false;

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
				// datagrid.Items is the sorted and filtered view, so this moves to the row shown
				// above the current one, not to the previous item of the stored collection.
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
			// With no visible rows this sets -1, which leaves nothing selected.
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
		        // Values are copied, and a key is fetched from Dbs.getSequenz, only when the input
		        // dialog was confirmed.
		        mit.Firstname = neuDlg.Firstname;
		        mit.Lastname = neuDlg.Lastname;
				mit.Monthsalary = neuDlg.Monthsalary;
				mit.DeptIindex = neuDlg.AIndex;
                mit.PIndex = Dbs.getSequenz("seq");
                empl_items.Add(mit);
                // The count comes from the grid's view, so with an active filter it leaves out a
                // new employee whose last name does not match.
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
                    // getModify also checks class_Employee.getDeleteItemsCount, so pending
                    // deletions bring up the save prompt as well.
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
			// The match is case-sensitive and starts at the beginning of the last name: filter "
			// Mü " becomes "Mü" and keeps Müller but not müller or Amüller.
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
       
        private bool getModify()
        {
			bool modify = false;
			// The loop does not stop at the first hit. The result is true if any item is modified
			// or new, or if any deletion is pending, and false for an empty list with no
			// deletions.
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
			if (getModify()) 
            {
				// Yes saves and then closes, No closes without saving, and Cancel sets e.Cancel so
				// the window stays open.
				switch (Basis.readYesNoCancel("Sollen die Änderungen gespeichert werden?", "Dialog beenden"))
				{
				case MessageBoxResult.Yes:
					class_Employee.save2Database();
					break;
				case MessageBoxResult.No:
					break;
				case MessageBoxResult.Cancel:
					e.Cancel = true;
					break;
				}
			}
        }

        private void bnOk_Click(object sender, RoutedEventArgs e)
        {
            if (getModify())
            {
                // Closing after the save still raises Window_Closing; with the flags cleared it
                // does not ask again.
                class_Employee.save2Database();
                class_Employee.clearModify();
            }
            Close();
        }

        private void bnEsc_Click(object sender, RoutedEventArgs e)
        {
            // Close raises Window_Closing, so unsaved changes still get the save prompt.
            Close();
        }

        private void datagrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
			DataGridColumn col = e.Column;
			// Locks the key, the department index and the derived yearly salary. Headers are
			// compared as strings, so renaming a header in XAML changes which columns are locked.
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
				// Setting Cancel keeps the cell in edit mode, so a blank or whitespace-only name
				// cannot be committed.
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
                // Only digits and a decimal point are accepted, in the invariant culture. 2500.5
                // gives Yearsalary 30006, while 2,500 or -100 fail to parse and leave Yearsalary
                // unchanged without cancelling the edit.
                if (double.TryParse(tBox.Text.Trim(), System.Globalization.NumberStyles.AllowDecimalPoint, CI, out monthsalary))
                {
					ModelEmployee mit = (ModelEmployee)e.Row.Item;
                    mit.Yearsalary = monthsalary * 12.0d; 
					Debug.WriteLine("datagrid_CellEditEnding: Jahresgehalt: " + mit.Yearsalary);
					mit.updateYearsalary();
				}
            }

			Debug.WriteLine("datagrid_CellEditEnding");
        }

        private void datagrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A negative index means no row is selected, and returning here keeps the cast below
            // from receiving a null item.
            if (datagrid.SelectedIndex <0) return;
			ModelEmployee mit = (ModelEmployee)datagrid.SelectedItem;
            // Das Label wird geändert.
			LMitarbeiter.Content = mit.Lastname + ", " + mit.Firstname; 
        }

        private void bnTest_Click(object sender, RoutedEventArgs e)
        {
            // Index 2 addresses the stored collection rather than the sorted grid and needs at
            // least three employees. Refresh then re-applies sorting and filtering after the
            // salary change.
            ModelEmployee mit = empl_items[2];
            mit.Monthsalary = 2000.0d; 
			LMitarbeiter.Content = "Test: " +  mit.Lastname + ", " +   mit.Firstname; 
			collView.Refresh();
		}
	}
}
