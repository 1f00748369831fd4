using System;
using System.ComponentModel;

namespace DB_ABT.Models
{

    // Model: Basisklasse aller Models --------------------------------------------

    public abstract class ModelBase : INotifyPropertyChanged, IComparable
    {
        // Felder, keine Properties: die Grids erzeugen ihre Spalten aus den public Properties
        public bool newAttrib    = true;   // neu, noch nicht in der Datenbank (INSERT)
        public bool modifyAttrib = false;  // geändert (UPDATE)

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public abstract int CompareTo(object obj);
    }
}
