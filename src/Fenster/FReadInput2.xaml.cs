/*
 * Modal dialog that asks for two text values prefilled by the caller. The caller constructs it,
 * calls ShowDialog, then reads Retcode and, when it is true, Input1 and Input2. OK, by button or
 * Return key, closes the dialog only when both fields are non-empty after trimming; Esc closes it
 * with Retcode left false.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

//
// reading two text values from the user
//
namespace DB_ABT.Fenster
{
    /// <summary>
    /// Interaktionslogik für FReadInput2.xaml
    /// </summary>
    public partial class FReadInput2 : Window
    {
        /// <summary>
        /// Set only by a successful OK, so closing through Esc or the title bar reports false.
        /// </summary>
        private bool retcode = false;

        public bool Retcode
        {
            get { return retcode; }
        }
        public string Input1
        {
            get { return tInput1.Text.Trim(); }
        }
        public string Input2
        {
            get { return tInput2.Text.Trim(); }
        }

        //
        // Constructor
        //
        public FReadInput2(Window owner,string label1,string text1,string label2,string text2)
        {
            InitializeComponent();
            this.Owner = owner;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            LInput1.Content = label1;
            LInput2.Content = label2;
            tInput1.Text = text1;
            tInput2.Text = text2;
        }

        //
        // Initialisiere Fenster
        //
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        //
        // Button "OK" gedrückt
        //
        private void bnOk_Click(object sender, RoutedEventArgs e)
        {
            // Fields are checked in order and the first empty one gets focus so the user can type
            // straight away.
            if (tInput1.Text.Trim().Length == 0)
            {
                // no text
                Basis.ErrorMsg("Geben Sie bitte einen Wert ein", "Hinweis");
                tInput1.Focus();
                return;
            }
            if (tInput2.Text.Trim().Length == 0)
            {
                // no text
                Basis.ErrorMsg("Geben Sie bitte einen Wert ein", "Hinweis");
                tInput2.Focus();
                return;
            }

            retcode = true;
            this.Close();
        }

        //
        // Button "Esc" gedrückt
        //
        private void bnEsc_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //
        // Taste auf der Tastatur gedrückt
        //
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Tests the Return key state rather than e.Key, then runs the same validation as the
            // OK button.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                this.bnOk_Click(sender, e);
            }
        }
    }
}
