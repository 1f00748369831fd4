/*
 * Employee record for binding: each setter compares with the stored value and, on a change, sets
 * modifyAttrib, raises a change notification and writes a debug trace. The department is held both
 * as the key deptIindex and as a ModelDept copy found by that key in the static dept_items list;
 * setting Dept updates the key, and setting the key looks the object up. Monthsalary also drives
 * Yearsalary, and CompareTo orders by last name, then first name.
 */
using System;
using System.Collections.ObjectModel;

namespace DB_ABT.Models
{
    public partial class ModelEmployee : ModelBase
    {
        long pindex;
        string firstname;
        string lastname;
        double monthsalary;
        double yearsalary;
        long deptIindex;
        ModelDept dept;

        //
        // virtual collections
        //
        public static ObservableCollection<ModelDept> dept_items = new ObservableCollection<ModelDept>();

        //
        // Constructor
        //
        public ModelEmployee()
            : this(-1, "", "", 0, -1)
        { }

        //
        // Constructor
        //
        public ModelEmployee(long pindex, string firstname, string lastname, double monthsalary, long aindex)
        {
            // Goes through the setters, so a fresh object already has modifyAttrib set, since
            // pindex -1 differs from the default 0. A monthsalary of 0 equals the default and
            // skips the setter, leaving Yearsalary at 0.
            this.PIndex = pindex;
            this.Firstname = firstname;
            this.Lastname = lastname;
            this.Monthsalary = monthsalary;
            this.DeptIindex = aindex;

        }

        //
        // set model dept
        //
        public void setDept()
        {

            // Stores a copy of the first department with a matching key; without a match dept is
            // left as it was.
            foreach (ModelDept p in dept_items)
                if (p.PIndex == deptIindex)
                {
                    dept = new ModelDept(p);
                    NotifyPropertyChanged("Dept");
                    break;
                }
        }

        //
        //
        // Compare objects
        public override int CompareTo(object obj)
        {
            // Throws InvalidCastException when obj is not a ModelEmployee.
            ModelEmployee other = (ModelEmployee)obj;
            int r = lastname.CompareTo(other.lastname);
            if (r != 0)
                return r;

            return firstname.CompareTo(other.firstname);
        }

        //
        // format quoted string with values
        //
        public string getFirstnameQuote()
        {
            // Doubles single quotes to form an SQL string literal, so a'b becomes 'a''b'; null
            // gives ''.
            return "'" + (firstname ?? "").Replace("'", "''") + "'";
        }
        //
        // public properties
        //
        public string Firstname
        {
            get { return firstname; }
            set
            {
                if (value != firstname)
                {
                    this.modifyAttrib = true;
                    firstname = value;
                    NotifyPropertyChanged("Firstname");
                    System.Diagnostics.Debug.WriteLine("Change Firstname: " + firstname);
                }
            }
        }
        public string getLastnameQuote()
        {
            return "'" + (lastname ?? "").Replace("'", "''") + "'";
        }
        public string Lastname 
        {
            get {return  lastname;}
            set { if (value != lastname)
                {
                    this.modifyAttrib = true;
                    lastname = value;
                    NotifyPropertyChanged("Lastname");
                    System.Diagnostics.Debug.WriteLine("Change Lastname: " + lastname);
                }
            }
        }

        public double Monthsalary 
        {
            get { return monthsalary; }
            set
            {
                if (value != monthsalary)
                {
                    this.modifyAttrib = true;
                    monthsalary = value;
                    NotifyPropertyChanged("Monthsalary");
                    // Keeps Yearsalary at twelve monthly salaries through its own setter, e.g.
                    // 2500 gives 30000, which raises a second notification.
                    this.Yearsalary = monthsalary * 12;
                    System.Diagnostics.Debug.WriteLine("Change Monthsalary: " + monthsalary);
                }
            }
        }
        public double Yearsalary
        {
            get { return yearsalary; }
            set
            {
                if (value != yearsalary)
                {
                    this.modifyAttrib = true;
                    yearsalary = value;
                    NotifyPropertyChanged("Yearsalary");
                    System.Diagnostics.Debug.WriteLine("Change Yearsalary: " + yearsalary);
                }
            }
        }
        //
        // externally change Yearsalary --> update
        //
        public void updateYearsalary()
        {
            // Only raises the notification; neither the value nor modifyAttrib changes.
            NotifyPropertyChanged("Yearsalary");
            System.Diagnostics.Debug.WriteLine("updateYearsalary: " + yearsalary);
        }

       public long PIndex    
       {
            get { return pindex; }
            set {
                if (value != pindex)
                {
                    this.modifyAttrib = true;
                    pindex = value;
                    NotifyPropertyChanged("PIndex");
                }
            }
       }
        //
        // public access to external model Dept
        // 
        public ModelDept Dept 
        {
             get { return dept; }
             set { 
                 // Unlike the other setters, this marks the record modified and notifies even when
                 // the same department is assigned again.
                 this.modifyAttrib = true;
                 dept = value;
                 // null: keine Abteilung (-1), wie bei new ModelEmployee()
                 deptIindex = dept != null ? dept.PIndex : -1;
                 NotifyPropertyChanged("Dept"); 
                 NotifyPropertyChanged("DeptIindex");
             } 
        }

        public long DeptIindex 
        {
            get { return deptIindex; }
            set
            {
                if (value != deptIindex)
                {
                    this.modifyAttrib = true;
                    deptIindex = value;
                    // setDept then raises the Dept notification if it finds the key.
                    NotifyPropertyChanged("DeptIindex");
                    // Dept folgt dem neuen Schlüssel
                    setDept();
                }
            }
        }
        public override string ToString()
        {
            return lastname + "   " + firstname;
        }
    }
}
