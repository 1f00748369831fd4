/*
 * Tests for ModelDept, ModelEmployee and their observable collections. Record subscribes to
 * PropertyChanged and, on each event, reads the property's current value through reflection. The
 * recorded "Name=value" list therefore shows both the order of the notifications and that each one
 * fires after the new value is stored. Several tests assign the static ModelEmployee.dept_items,
 * which ModelEmployee uses to turn a department key into a ModelDept.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DB_ABT.Models;
using DB_ABT.ViewModels;
using Xunit;

namespace DB_ABT.Tests
{
    // One class: ModelEmployee.dept_items is static, so these tests must not run in parallel.
    public class ModelTests
    {
        // Records each PropertyChanged with the value that the property shows at that moment.
        private static List<string> Record(ModelBase model)
        {
            List<string> seen = new List<string>();
            model.PropertyChanged += (s, e) =>
                seen.Add(e.PropertyName + "=" + s.GetType().GetProperty(e.PropertyName).GetValue(s));
            return seen;
        }

        [Fact]
        public void QuoteHelpers_DoubleSingleQuotes()
        {
            ModelDept dept = new ModelDept(1, "Kunden's", "O'Brien & Co");
            // Each single quote is doubled and the whole value is wrapped in quotes, ready for a
            // SQL literal.
            Assert.Equal("'Kunden''s'", dept.getKurzBezQuote());
            Assert.Equal("'O''Brien & Co'", dept.getBezQuote());

            ModelEmployee empl = new ModelEmployee(1, "D'Arcy", "O'Neil", 1000, 1);
            Assert.Equal("'D''Arcy'", empl.getFirstnameQuote());
            Assert.Equal("'O''Neil'", empl.getLastnameQuote());
        }

        [Fact]
        public void Setters_NotifyAfterAssignment_UnderTheirOwnNames()
        {
            ModelDept dept = new ModelDept(1, "EK", "Einkauf");
            List<string> deptSeen = Record(dept);
            dept.ShortName = "VK";
            dept.LongName = "Verkauf";
            dept.PIndex = 2;
            Assert.Equal(new[] { "ShortName=VK", "LongName=Verkauf", "PIndex=2" }, deptSeen);

            ModelEmployee.dept_items = new ObservableCollection<ModelDept> { dept };
            ModelEmployee empl = new ModelEmployee(7, "Anna", "Berg", 100, 1);
            Assert.Equal(7, empl.PIndex);
            List<string> seen = Record(empl);
            empl.Firstname = "Eva";
            empl.Lastname = "Kurz";
            empl.Monthsalary = 200;
            empl.DeptIindex = 2;
            // Monthsalary also notifies Yearsalary, 12 × 200 = 2400. DeptIindex also notifies
            // Dept, which is looked up in dept_items; key 2 now belongs to the department renamed
            // "VK".
            Assert.Equal(new[] { "Firstname=Eva", "Lastname=Kurz", "Monthsalary=200", "Yearsalary=2400",
                                 "DeptIindex=2", "Dept=VK" }, seen);

            seen.Clear();
            empl.Dept = new ModelDept(3, "IT", "Informatik");
            // Assigning a department raises the same two notifications in the opposite order, with
            // the key taken from the new object.
            Assert.Equal(new[] { "Dept=IT", "DeptIindex=3" }, seen);
        }

        // What save2Database and the closing question go by: new rows are INSERTed, loaded rows
        // only once changed, and a pending deletion counts as a change.
        [Fact]
        public void Departments_FlagsDeletionsAndIdentity()
        {
            ObservableCollection_Dept abt = new ObservableCollection_Dept();
            ModelDept loaded = new ModelDept(1, "EK", "Einkauf");
            abt.Items.Add(loaded);
            // After clearModify the loaded row is neither new nor modified, like a row just read
            // from the database.
            abt.clearModify();
            Assert.False(loaded.newAttrib || loaded.modifyAttrib);

            ModelDept inserted = new ModelDept(2, "VK", "Verkauf");   // as FAbteilung.setInsert
            abt.Items.Add(inserted);
            Assert.True(inserted.newAttrib);

            // Delete removes the row from Items and records it in a separate list, counted by
            // getDeleteItemsCount, until clearModify empties that list.
            abt.Delete(loaded);
            Assert.DoesNotContain(loaded, abt.Items);
            Assert.Equal(1, abt.getDeleteItemsCount());
            abt.clearModify();
            Assert.Equal(0, abt.getDeleteItemsCount());
            Assert.False(inserted.newAttrib);

            // the duplicate check and the combo's selection go by ShortName alone
            Assert.Equal(new ModelDept(9, "VK", "anders"), inserted);
            Assert.NotEqual(new ModelDept(2, "IT", "Verkauf"), inserted);
            Assert.Equal(0, inserted.CompareTo(new ModelDept(9, "VK", "")));
            // "EK" sorts before "VK".
            Assert.True(loaded.CompareTo(inserted) < 0);
        }

        [Fact]
        public void Employees_SalaryOrderDepartmentAndDeletions()
        {
            ModelDept it = new ModelDept(3, "IT", "Informatik");
            ModelEmployee.dept_items = new ObservableCollection<ModelDept> { new ModelDept(1, "EK", "Einkauf"), it };

            ModelEmployee berg = new ModelEmployee(1, "Eva", "Berg", 2500, 1);
            // 2500 × 12 = 30000.
            Assert.Equal(30000, berg.Yearsalary);
            Assert.Equal("EK", berg.Dept.ShortName);   // setDept found key 1

            berg.Dept = it;
            Assert.Equal(3, berg.DeptIindex);
            berg.Dept = null;   // cleared combo: no department, as in new ModelEmployee()
            // -1 marks an employee without a department.
            Assert.Equal(-1, berg.DeptIindex);

            // Employees are compared by last name and then by first name: Berg sorts before Kurz,
            // and with the same last name Eva sorts after Anna.
            Assert.True(berg.CompareTo(new ModelEmployee(2, "Anna", "Kurz", 0, 1)) < 0);
            Assert.True(berg.CompareTo(new ModelEmployee(2, "Anna", "Berg", 0, 1)) > 0);

            ObservableCollection_Employee empl = new ObservableCollection_Employee();
            empl.Items.Add(berg);
            empl.Delete(berg);
            Assert.Empty(empl.Items);
            Assert.Equal(1, empl.getDeleteItemsCount());
            empl.clearModify();
            Assert.Equal(0, empl.getDeleteItemsCount());
        }
    }
}
