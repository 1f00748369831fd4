/*
 * Collects a new employee's first name, last name, monthly salary and department in a modal
 * dialog, prefilled from the ModelEmployee passed to the constructor. The department combo box
 * lists what Dbs_QueriesExceute.getListFromAbt returns. bnOk_Click checks the inputs in order and
 * stops at the first failure, showing a message and focusing that field. Only when every check
 * passes does it set retcode and close. After the window closes, the caller checks Retcode and
 * only then reads the properties.
 */
using System.Globalization;
using System.Windows;
using DB_ABT.DBS_Klassen;
using DB_ABT.Models;

//
// reading a new employee from the user
//
namespace DB_ABT.Fenster
{
    /// <summary>
    /// Interaktionslogik für FReadInputMitarbeiter.xaml
    /// </summary>
    public partial class FReadInputMitarbeiter : Window
    {
        /// <summary>
        /// Stays false when the dialog is left by Esc or by the title bar, so the caller discards
        /// the input.
        /// </summary>
        private bool retcode = false;
        /// <summary>
        /// Set by TryParse in bnOk_Click, and reset to 0 when the parse fails, so it is meaningful
        /// only when Retcode is true.
        /// </summary>
        private double monthsalary = 0.0d;

        public bool Retcode
        {
            get { return retcode; }
        }
        public string Firstname
        {
            get { return tFirstname.Text.Trim(); }
        }
        public string Lastname
        {
            get { return tLastname.Text.Trim(); }
        }
        public double Monthsalary
        {
            get { return monthsalary; }
        }
        // Primary Key der gewählten Abteilung
        public long AIndex
        {
            // Valid only after Retcode is true, because OK refuses to close while SelectedItem is
            // null.
            get { return ((ModelDept)cbDept.SelectedItem).PIndex; }
        }

        //
        // Constructor
        //
        public FReadInputMitarbeiter(Window owner, ModelEmployee mit)
        {
            InitializeComponent();
            this.Owner = owner;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            tFirstname.Text = mit.Firstname;
            tLastname.Text = mit.Lastname;
            // Written with InvariantCulture so that the decimal point matches the parse in
            // bnOk_Click.
            tMonthsalary.Text = mit.Monthsalary.ToString(CultureInfo.InvariantCulture);
            cbDept.ItemsSource = Dbs_QueriesExceute.getListFromAbt();
        }

        //
        // Button "OK" gedrückt
        //
        private void bnOk_Click(object sender, RoutedEventArgs e)
        {
            // Names consisting only of spaces count as empty, matching the trimmed Firstname and
            // Lastname getters.
            if (tFirstname.Text.Trim().Length == 0)
            {
                Basis.ErrorMsg("Geben Sie bitte einen Vornamen ein", "Hinweis");
                tFirstname.Focus();
                return;
            }
            if (tLastname.Text.Trim().Length == 0)
            {
                Basis.ErrorMsg("Geben Sie bitte einen Nachnamen ein", "Hinweis");
                tLastname.Focus();
                return;
            }
            // wie in den Grids: InvariantCulture, nur Dezimalpunkt
            if (!double.TryParse(tMonthsalary.Text.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out monthsalary))
            {
                Basis.ErrorMsg("Geben Sie bitte ein gültiges Monatsgehalt ein", "Hinweis");
                tMonthsalary.Focus();
                return;
            }
            if (cbDept.SelectedItem == null)
            {
                Basis.ErrorMsg("Wählen Sie bitte eine Abteilung", "Hinweis");
                cbDept.Focus();
                return;
            }

            // Reached only after all four checks have passed.
            retcode = true;
            this.Close();
        }

        //
        // Button "Esc" gedrückt
        //
        private void bnEsc_Click(object sender, RoutedEventArgs e)
        {
            // Closes without setting retcode, so the caller sees false.
            this.Close();
        }
    }
}
