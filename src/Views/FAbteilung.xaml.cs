/*
 * A dialog for editing departments in a DataGrid bound directly to the Items of an
 * ObservableCollection_Dept, driven by a navigation bar that calls the set methods. New rows come
 * from an input dialog and take their key from the sequence. A delete is refused while an employee
 * still uses the department. Edited rows go through a validation rule that enables or disables OK
 * through IError. Nothing reaches the database until OK, or Yes when closing, runs save2Database;
 * OK also clears the change flags.
 */
namespace DB_ABT.Views
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using DB_ABT.DBS_Klassen;
    using DB_ABT.Fenster;
    using DB_ABT.Models;
    using DB_ABT.UserControls;
    using DB_ABT.ViewModels;

    /// <summary>
    /// Interaktionslogik für FDepartment.xaml
    /// </summary>
    public partial class FAbteilung : Window, INavigatorbar, IError, INotifyPropertyChanged
    {
        /// <summary>
        /// This is the same instance as abt_class.Items, so the grid, the validation rule and the
        /// insert all change the collection that gets saved.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ModelDept> abtitems;
        private ObservableCollection_Dept abt_class;


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        private void NotifyPropertyChanged(String p)
        {
            if (PropertyChanged != null)
            {
                // The event is raised with the grid as sender, not the window.
                this.PropertyChanged(datagrid, new PropertyChangedEventArgs(p));
            }
        }

        /// <summary>
        /// Row-level rule: the short name must not be empty and must not match another row's short
        /// name, ignoring case.
        /// </summary>
        public class AbteilungValidationRule : ValidationRule
        {
            private System.Windows.Controls.DataGrid grid;
            private System.Collections.ObjectModel.ObservableCollection<ModelDept> abtitems;
            private IError error;


            public AbteilungValidationRule(IError error, System.Windows.Controls.DataGrid grid, System.Collections.ObjectModel.ObservableCollection<ModelDept> abtitems)
            {
                this.error = error;
                this.grid = grid;
                this.abtitems = abtitems;
            }


            public override System.Windows.Controls.ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                BindingGroup group = (value as BindingGroup);
                // For a grid row, the binding group's first item is that row's ModelDept.
                ModelDept cell = group.Items[0] as ModelDept;
                // The row's own position is skipped in the duplicate search, so an unchanged name
                // does not match itself.
                int rowindex = this.abtitems.IndexOf(cell);
                // " hr " becomes "HR", which matches an existing "Hr" in another row.
                String sn = cell.ShortName.Trim().ToUpper();
                if (sn.Length == 0)
                {
                    MessageBox.Show("Bitte geben Sie einen Kurzbezeichung ein. Eine leere Kurzbezeichung ist verboten.", "Eintrag Bearbeitung", MessageBoxButton.OK, MessageBoxImage.Hand);
                    error.setError(true);
                    return new ValidationResult(false, "Bitte geben Sie eine Kurzbezeichung ein. Eine leerer Kurzbezeichung ist verboten.");
                }

                for (int i = 0; i < abtitems.Count; i++)
                {
                    if (i != rowindex && abtitems[i].ShortName.ToUpper().Equals(sn))
                    {
                        MessageBox.Show("Die Kurzbezeichung ist schon vorhanden.", "Eintrag Bearbeitung", MessageBoxButton.OK, MessageBoxImage.Hand);
                        error.setError(true);
                        return new ValidationResult(false, "Die Kurzbezeichung ist schon vorhanden.");
                    }
                }


                // A valid row turns OK back on after an earlier failure.
                error.setError(false);
                return ValidationResult.ValidResult;
            }
        }

        public FAbteilung(Window owner, string abteilung, ObservableCollection_Dept abt_class)
        {
            this.InitializeComponent();
            this.Owner                   = owner;
            this.WindowStartupLocation   = System.Windows.WindowStartupLocation.CenterOwner;
            this.LAbteilung.Content      = "Abt: " + abteilung;

            this.abt_class               = abt_class;
            this.abtitems                = abt_class.Items;


            this.datagrid.ItemsSource    = abt_class.Items;

            // With UpdatedValue, the rule runs after the new values are written into the
            // ModelDept, so it reads the edited text.
            datagrid.RowValidationRules.Add(
                new AbteilungValidationRule(this, this.datagrid, this.abtitems)
                {
                    ValidationStep = ValidationStep.UpdatedValue
                }
            );
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.navibar.setDatabaseParent(this, 1);

            this.navibar.setCount(abtitems.Count);
            Title = "Anzahl: " + abtitems.Count.ToString();
            this.datagrid.Columns[0].Width = 100;
            this.datagrid.Columns[2].Width = 50;
            this.datagrid.Columns[1].Width = 300;
        }


        public void setError(bool error)
        {
            this.bnOk.IsEnabled = (error == false);
        }

        public void setFirst(int nr)
        {
            this.datagrid.SelectedIndex = 0;
            this.datagrid.ScrollIntoView(this.datagrid.SelectedItem);
            this.datagrid.Focus();
        }

        public void setPrev(int nr)
        {
            // At index 0 nothing moves, so the selection never goes below the first row.
            if (this.datagrid.SelectedIndex > 0)
            {
                this.datagrid.SelectedIndex = this.datagrid.SelectedIndex - 1;
                this.datagrid.ScrollIntoView(this.datagrid.SelectedItem);
                this.datagrid.Focus();
            }
        }

        public void setNext(int nr)
        {
            // On the last row the selection stays where it is.
            if (this.datagrid.SelectedIndex < this.datagrid.Items.Count - 1)
            {
                this.datagrid.SelectedIndex = this.datagrid.SelectedIndex + 1;
                this.datagrid.ScrollIntoView(this.datagrid.SelectedItem);
                this.datagrid.Focus();
            }
        }

        public void setLast(int nr)
        {
            // On an empty grid this sets -1, which clears the selection.
            this.datagrid.SelectedIndex = this.datagrid.Items.Count - 1;
            this.datagrid.ScrollIntoView(this.datagrid.SelectedItem);
            this.datagrid.Focus();
        }

        public void setInsert(int nr)
        {
            String shortname = "";
            String longname = "";

            // The dialog opens again with the previous input until the input is valid or the user
            // cancels.
            bool schleife = true;
            while (schleife)
            {
                schleife = true;
                FReadInput2 rd = new FReadInput2(this, "Kurz-Bezeichnung", shortname, "Bezeichnung", longname);
                rd.ShowDialog();
                // Cancelling the dialog leaves without adding anything.
                if (rd.Retcode == false) return;

                shortname = rd.Input1;
                longname = rd.Input2;
                String sn = shortname.Trim().ToUpper();
                if (sn.Length == 0)
                {
                    MessageBox.Show("Bitte geben Sie eine Kurzbezeichnung ein. Eine leere Kurzbezeichnung ist verboten.", "Eintrag Bearbeitung", MessageBoxButton.OK, MessageBoxImage.Hand);
                    continue;
                }
                bool vorhanden = false;
                for (int i = 0; i < abtitems.Count; i++)
                {
                    // Every row is checked here, because the new item is not yet in the list.
                    if (abtitems[i].ShortName.ToUpper().Equals(sn))
                    {
                        MessageBox.Show("Der Bezeichnung ist schon vorhanden.", "Neuer Eintrag", MessageBoxButton.OK, MessageBoxImage.Hand);
                        vorhanden = true;
                        break;
                    }
                }
                if (vorhanden) continue;

                schleife = false;
                // The key is drawn only after validation passes, so rejected input uses no
                // sequence value.
                long puid = Dbs.getSequenz("seq");

                ModelDept model = new ModelDept(puid, shortname, longname);

                // Added at the end of the collection; save2Database inserts it only if its
                // newAttrib is set.
                abtitems.Add(model);
                // The count comes from the grid, so it reflects an active filter.
                navibar.setCount(this.datagrid.Items.Count);
            }

            return;

        }

        public void setDelete(int nr)
        {
            ModelDept model = (ModelDept) this.datagrid.SelectedItem;
            if (model != null)
            {
                // This is also true when the usage query fails, so a department is not deleted
                // without a working check.
                bool key = Dbs_QueriesExceute.isForeignKeyInMitarbeiter(model.PIndex);
                if (key)
                {
                    Basis.Message("Diese Abteilung darf nicht gelöscht werden, da sie noch verwendet wird", "Hinweis");
                }
                else
                {
                    if (Basis.readYesNo("Wollen Sie wirklich diese Abteilung löschen ?\r\nAbteilung: " + model.ShortName + " (" + model.LongName + ")", "Abteilung löschen"))
                    {
                        // The row leaves the grid, but it stays in the database until the changes
                        // are saved.
                        abt_class.Delete(model);
                        navibar.setCount(this.datagrid.Items.Count);
                    }
                }
            }
        }

        public void setCancel(int nr)
        {
            this.datagrid.CancelEdit(DataGridEditingUnit.Row);
        }

        /// <summary>
        /// The filter lambda reads this field, so it always uses the latest trimmed text.
        /// </summary>
        private string filter = "";


        public void setFilter(int nr, String filter)
        {
            ICollectionView dataView;
            this.filter = filter.Trim();

            if (this.filter.Length == 0)
            {
                dataView = CollectionViewSource.GetDefaultView(this.datagrid.ItemsSource);
                dataView.Filter = null;
            }
            else
            {
                dataView = CollectionViewSource.GetDefaultView(datagrid.ItemsSource);
                // The prefix match is case-sensitive: "Ver" matches "Vertrieb", but "ver" does
                // not.
                dataView.Filter = o => ((ModelDept) o).ShortName.StartsWith(this.filter);
            }

            navibar.setCount(this.datagrid.Items.Count);
        }


        /// <summary>
        /// True if any row is new or edited, or if a deletion is pending.
        /// </summary>
        private bool getModify()
        {
            bool modify = false;
            foreach(ModelDept abt in abtitems)
            {
                if (abt.modifyAttrib) modify = true;
                if (abt.newAttrib) modify = true;
            }

            if (this.abt_class.getDeleteItemsCount() > 0) modify = true;

            return modify;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
            if (this.getModify())
            {
                MessageBoxResult mr = Basis.readYesNoCancel("Sollen die Änderungen gespeichert werden?", "Dialog beenden");
                switch (mr)
                {
                    case MessageBoxResult.Yes:
                        // The flags stay set, but the window closes right away, so the save is not
                        // repeated.
                        this.abt_class.save2Database();
                        break;
                    case MessageBoxResult.No:
                        break;
                    case MessageBoxResult.Cancel:
                        // Cancel keeps the window open with the edits still pending.
                        e.Cancel = true;
                        break;
                }

            }
        }

        private void bnOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.getModify())
            {
                this.abt_class.save2Database();
                // With the flags cleared, getModify is false when Close raises Window_Closing, so
                // there is no second prompt or save.
                this.abt_class.clearModify();
            }
            this.Close();
        }

        /// <summary>
        /// Pending changes are still offered for saving by Window_Closing.
        /// </summary>
        private void bnEsc_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void datagrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            DataGridColumn col = e.Column;
            // The key column cannot be edited, because Pindex comes from the sequence and
            // identifies the row in UPDATE and DELETE.
            if (col.Header.Equals("PIndex"))
            {
                e.Cancel = true;
            }
        }

        private void datagrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataGridColumn col = e.Column;

            e.Cancel = false;
            // Cancelling keeps the cell in edit mode, so a blank short or long name cannot be
            // committed.
            if (col.Header.Equals("KurzBez"))
            {
                TextBox cell = e.EditingElement as TextBox;
                String wert = cell.Text.Trim();
                if (wert.Length == 0) e.Cancel = true;
            }
            if (col.Header.Equals("Bez"))
            {
                TextBox cell = e.EditingElement as TextBox;
                String wert = cell.Text.Trim();
                if (wert.Length == 0) e.Cancel = true;
            }
        }

        private void datagrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {

        }
    }
}
