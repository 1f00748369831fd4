using System; 
using System.Collections.Generic;
using System.Diagnostics;
using DB_ABT.Views;
using DB_ABT.DBS_Klassen;

namespace DB_ABT.Models
{
    /*---------------------------------
      Model: Employee (Mitarbeiter)
      Attribute: 
      2021-06-25;PINDEX;int64;NOT NULL
      2021-06-25;FIRSTNAME;VARCHAR(40);NOT NULL
      2021-06-25;LASTNAME;VARCHAR(40);NOT NULL
      2021-06-25;AINDEX;int64;NOT NULL
      2021-06-25;MONTHSALARY;DOUBLE;NOT NULL
      -----------------------------------*/
    public class ModelEmployee : ModelBase
    {
        // Felder und Default-Werte
		private string  firstname;
		private string  lastname;
		private long    pindex;		// Primary Key
		private long    aindex;		// Fremdschlüssel: Primary Key von Abt (Department)
		private double  monthsalary;
		private double  yearsalary;		// nicht in Table (wird aus monthsalary errechnet)
  		
        /// <summary>
        /// The setters run for each default value, so a new model starts marked as modified.
        /// </summary>
        public ModelEmployee()
        {
			this.PIndex     = -1L;
			this.Firstname  = "";
			this.Lastname   = "";
			this.DeptIindex = -1L;
			this.Monthsalary = 0.0d;
        }

		public ModelEmployee(ModelEmployee empl)
		{
			this.PIndex     	= empl.pindex;
			this.Firstname  	= empl.firstname;
			this.Lastname 	    = empl.lastname;
			this.DeptIindex 	= empl.aindex;
			this.Monthsalary   	= empl.monthsalary;
            // Needs dept_items loaded, or the foreach throws on null.
            setDept();
		}

        // werden in DBS_Klassen.Dbs_QueriesExceute.getListFromAbt(); eingefuellt
        static public List<ModelDept> dept_items = null;
        public ModelDept Dept { get; set; }

		public void setDept()
        {
            Debug.WriteLine("ModelEmployee aindex = " + aindex);
            // Matches aindex with the department key; if none matches, Dept keeps its earlier
            // value rather than being set to null.
            foreach ( ModelDept temp in dept_items)
            {
                Debug.WriteLine("PIndex = " + temp.PIndex);
                if ( temp.PIndex == this.aindex )
                {
                    this.Dept = temp;
                    break;
                }
            }
            if ( this.Dept == null )
            {
                Debug.WriteLine("ModelEmployee dept_items ist null");
            }
        }

        public override int CompareTo(object obj)
        {
            ModelEmployee temp = (ModelEmployee) obj;
            return lastname.CompareTo(temp.lastname);
        }

		public void updateYearsalary()
		{
            NotifyPropertyChanged("Yearsalary");
		}

        //Properties
		public string Firstname 
        {
            get{return firstname;}
            set
            {
                // A null value is ignored, so the field stays as it was.
                if (value!=null && !value.Equals(firstname))
                {
                    // Raised with the lowercase field name, so bindings to Firstname are not told
                    // of the change.
                    NotifyPropertyChanged("firstname");
                    modifyAttrib = true;
					firstname = value;
					Debug.WriteLine("Change firstname: " + firstname);
				}
			}
        }

		public string Lastname
		{
            get{return lastname;}
            set
            {
                if (value != null && !value.Equals(lastname))
                {
                    NotifyPropertyChanged("lastname");
					modifyAttrib = true;
					lastname = value;
					Debug.WriteLine("Change lastname: " + lastname);
				}
			}
		}

		public long PIndex
		{
            get{return pindex;}
            set  // Ausnahme: wird immer von Programm gesetzt
            {
                if (value != pindex)
                {
                    NotifyPropertyChanged("PIndex");
					modifyAttrib = true;
					pindex = value;
				}
			}
		}

		public long DeptIindex
        {
            get{return aindex;}
            set 
            {
                if (value != aindex)
                {
                    NotifyPropertyChanged("DeptIindex");
					modifyAttrib = true;
					aindex = value;
                    // Runs again on every key change, so dept_items must be loaded before
                    // DeptIindex is set to a new value.
                    setDept();
				}
			}
        }
        
        public double Monthsalary
        {
            get{return monthsalary;}
			set
			{
				if (value != monthsalary)
				{
					NotifyPropertyChanged("Monthsalary");
					modifyAttrib = true;
					monthsalary = value;

				}
			}
        }

		public double Yearsalary
		{
            get 
            {
				// Always worked out again from monthsalary; the stored yearsalary field is never
				// read.
				return monthsalary * 12.0d;
			}
            set
            {
                yearsalary = value;
            }
		}
	}
}
