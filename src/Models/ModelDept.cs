/*
 * Holds one department's primary index, short name and long name, and each setter raises a change
 * notification and sets modifyAttrib only when the value really changes. Sort order, equality,
 * hash code and display text all come from the short name alone, and two helpers return either
 * name wrapped in single quotes.
 */
using System; 

namespace DB_ABT.Models
{

    // Model: Department (ABT) ---------------------------------------------------
    
    public class ModelDept : ModelBase
    {
        // Felder
        private string shortName;
        private string longName;
        private long   pindex;

        // Konstruktor 
        public ModelDept() : this(-1L, "", "") 
        {        
        }

        public ModelDept(long pindex, string kurzBez, string bez)
        {
            this.PIndex     = pindex;
            this.ShortName  = kurzBez;
            this.LongName   = bez; 
        }
        /// <summary>
        /// Copies through the property setters, so on a fresh object each value that differs from
        /// the field default sets modifyAttrib and raises PropertyChanged.
        /// </summary>
        public ModelDept(ModelDept dept)
        {
			this.PIndex     = dept.pindex;
			this.ShortName  = dept.shortName;
			this.LongName   = dept.longName;
        }

        public override int CompareTo(object obj)
        {
            ModelDept temp = (ModelDept) obj;
            // Orders by short name only, so PIndex and long name have no effect on sorting.
            return shortName.CompareTo(temp.shortName);
        }
 
		/// <summary>
		/// Doubles single quotes so the value can be embedded in an SQL string literal.
		/// </summary>
		public string getKurzBezQuote()
        {
			// Example: short name O'Neil gives 'O''Neil', and a null name gives ''.
			return  "'" + (shortName ?? "").Replace("'", "''") + "'";
        }

		public string getBezQuote()
		{
			return "'" + (longName ?? "").Replace("'", "''") + "'";
		}


        // Properties
        public String ShortName 
        {
            get{return shortName;}
            set
            {
                // Assigning the value the field already holds leaves modifyAttrib untouched, so
                // only real changes mark the department as modified.
                if (value != shortName)
                {
					modifyAttrib = true;
					shortName = value;
                    NotifyPropertyChanged("ShortName");
					System.Diagnostics.Debug.WriteLine("Change ShortName: " + shortName);
				}
			}
        }

        public String LongName
        {
            get { return longName; }
            set
            {
                if (value != longName)
                {
					modifyAttrib = true;
					longName = value;
                    NotifyPropertyChanged("LongName");
					System.Diagnostics.Debug.WriteLine("Change LongName: " + longName);
				}
            }
        }

        public long PIndex
        {
            get {return pindex;}
            set  // Ausnahme: wird immer von Programm gesetzt
            {
                if (value != pindex)
                {
					modifyAttrib = true;
                    pindex = value;
                    NotifyPropertyChanged("PIndex");
				}
			}
        }

        public override bool Equals(Object obj)
        {
			if (obj is ModelDept)
			{
				ModelDept temp = (ModelDept)obj;
				// Two departments with the same short name are equal even if PIndex or long name
				// differ, and GetHashCode uses the same field so hashed collections agree with
				// Equals.
				return shortName.Equals(temp.shortName);
			} else
			{
				return false;
			}
        }

        public override int GetHashCode()
        {
            return shortName.GetHashCode();
        }

        public override string ToString()
        {
            return shortName;
        }
	}
}
