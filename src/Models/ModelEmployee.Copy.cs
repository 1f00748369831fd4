/*
 * Builds a copy of an employee from another one by reading its fields and writing them through the
 * properties.
 */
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
    public partial class ModelEmployee : ModelBase
    {
		public ModelEmployee(ModelEmployee empl)
		{
			this.PIndex     	= empl.pindex;
			this.Firstname  	= empl.firstname;
			this.Lastname 	    = empl.lastname;
			this.DeptIindex 	= empl.deptIindex;
			this.Monthsalary   	= empl.monthsalary;
            // Runs last, after every field including DeptIindex has been copied, so it sees the
            // copied values.
            setDept();
		}
	}
}
