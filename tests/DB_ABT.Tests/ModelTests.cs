using System.Collections.Generic;
using System.Collections.ObjectModel;
using DB_ABT.Models;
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
            Assert.Equal("'Kunden''s'", dept.getKurzBezQuote());
            Assert.Equal("'O''Brien & Co'", dept.getBezQuote());

            ModelEmployee empl = new ModelEmployee(1, "D'Arcy", "O'Neil", 1000, 1);
            Assert.Equal("'D''Arcy'", empl.getFirstnameQuote());
            Assert.Equal("'O''Neil'", empl.getLastameQuote());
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
            Assert.Equal(new[] { "Firstname=Eva", "Lastname=Kurz", "Monthsalary=200", "Yearsalary=2400",
                                 "DeptIindex=2", "Dept=VK" }, seen);

            seen.Clear();
            empl.Dept = new ModelDept(3, "IT", "Informatik");
            Assert.Equal(new[] { "Dept=IT", "DeptIindex=3" }, seen);
        }
    }
}
