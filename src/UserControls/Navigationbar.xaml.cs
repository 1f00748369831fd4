/*
 * Navigation bar control for a data grid. Each button and the filter box forward to the
 * INavigatorbar window set through setDatabaseParent, passing this bar's number nr. A window
 * hosting several bars can therefore tell which bar fired. setDatabaseParent has to be called
 * before the user clicks anything, because every handler calls parent. The count and position
 * shown are set by the window.
 */
using System.Windows;
using System.Windows.Controls;

//
// Navigationsleiste: Blättern, Neu, Löschen, Abbrechen und Filter eines Datagrids
//
namespace DB_ABT.UserControls
{
    /// <summary>
    /// Interaktionslogik für Navigationbar.xaml
    /// </summary>
    public partial class Navigationbar : UserControl
    {
        private INavigatorbar parent;
        /// <summary>
        /// Identifies this bar to the parent; it is passed unchanged in every call.
        /// </summary>
        private int nr;

        public Navigationbar()
        {
            InitializeComponent();
        }

        //
        // Fenster, das die Buttons ausführt, und Nummer dieser Leiste im Fenster
        //
        public void setDatabaseParent(INavigatorbar parent, int nr)
        {
            this.parent = parent;
            this.nr = nr;
        }

        //
        // Anzahl der Datensätze anzeigen
        //
        public void setCount(long count)
        {
            LCount.Content = "Anzahl: " + count;
        }

        //
        // aktuelle Zeile anzeigen (Index ab 0, Anzeige ab 1)
        //
        public void setPosition(int position)
        {
            // Converts a zero-based index for display: position 0 shows "1" and position 4 shows
            // "5".
            tRow.Text = (position + 1).ToString();
        }

        /// <summary>
        /// Same as setPosition.
        /// </summary>
        public void setRow(int row)
        {
            setPosition(row);
        }

        private void bnFirst_Click(object sender, RoutedEventArgs e)
        {
            parent.setFirst(nr);
        }

        private void bnPrev_Click(object sender, RoutedEventArgs e)
        {
            parent.setPrev(nr);
        }

        private void bnNext_Click(object sender, RoutedEventArgs e)
        {
            parent.setNext(nr);
        }

        private void bnLast_Click(object sender, RoutedEventArgs e)
        {
            parent.setLast(nr);
        }

        private void bnInsert_Click(object sender, RoutedEventArgs e)
        {
            parent.setInsert(nr);
        }

        private void bnDelete_Click(object sender, RoutedEventArgs e)
        {
            parent.setDelete(nr);
        }

        private void bnCancel_Click(object sender, RoutedEventArgs e)
        {
            parent.setCancel(nr);
        }

        private void tFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Called on every text change with the whole current text, not only the typed
            // character.
            parent.setFilter(nr, tFilter.Text);
        }
    }
}
