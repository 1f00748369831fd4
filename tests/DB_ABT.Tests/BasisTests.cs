/*
 * Unit tests for the static Basis helpers, grouped as file names, display formatting and registry
 * reading and writing. The display test switches the thread culture to InvariantCulture and
 * restores it in a finally block, so the separators in the expected strings are ',' for thousands
 * and '.' for decimals. The registry test writes under a fresh GUID-named key and deletes that key
 * afterwards.
 */
using System;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace DB_ABT.Tests
{
    public class BasisTests
    {
        [Fact]
        public void FileNames()
        {
            // The ':', '*' and '?' are removed, leaving "abc.fdb".
            Assert.Equal("abc.fdb", Basis.DeleteBadFilenameChars("a:b*c?.fdb"));
            Assert.True(Basis.CheckDateinamen("abt 2021.fdb"));
            Assert.False(Basis.CheckDateinamen("abt?.fdb"));
            Assert.False(Basis.CheckDateinamen(""));

            string path, filename;
            Basis.splitFilename(@"C:\daten\abt.fdb", out path, out filename);
            // The path keeps its trailing backslash. A bare file name gives an empty path.
            Assert.Equal(@"C:\daten\", path);
            Assert.Equal("abt.fdb", filename);
            Basis.splitFilename("abt.fdb", out path, out filename);
            Assert.Equal("", path);
            Assert.Equal("abt.fdb", filename);
            Assert.Equal(@"C:\daten\", Basis.getPath(@"C:\daten\abt.fdb"));
            Assert.Equal("", Basis.getPath("abt.fdb"));
            Assert.Equal("abt.fdb", Basis.getFilename(@"C:\daten\abt.fdb"));
            Assert.Equal("abt.fdb", Basis.getFilename("abt.fdb"));

            // A deep path is shortened to its root, "...", and the last folder. A short path such
            // as "C:\a" comes back unchanged.
            Assert.Equal(@"C:\...c", Basis.HeaderFolder(@"C:\a\b\c\"));
            Assert.Equal(@"C:\a", Basis.HeaderFolder(@"C:\a"));
            Assert.Equal("b", Basis.getLastFolder(@"C:\a\b\"));
            // A drive root has no last folder, so the root itself is returned.
            Assert.Equal(@"C:\", Basis.getLastFolder(@"C:\"));
        }

        [Fact]
        public void Display()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // Non-ASCII letters and angle brackets become decimal character references, for
                // example ü becomes &#252;.
                Assert.Equal("M&#252;ller &#60;&#223;&#62;", Basis.UML("Müller <ß>"));
                Assert.Equal("", Basis.UML(null));

                Assert.Equal("999", Basis.Long_Str_Komma(999));
                Assert.Equal("1,234,567,890", Basis.Long_Str_Komma(1234567890));

                Assert.Equal("999 Bytes", Basis.Best_KB(999));
                // 1536 bytes divided by 1024 gives 1.5, shown with one decimal. The 2 GB case
                // shows no decimals.
                Assert.Equal("1.5 KB", Basis.Best_KB(1536));
                Assert.Equal("1.5 MB", Basis.Best_KB(1536000));
                Assert.Equal("2 GB", Basis.Best_KB(2L * 1024 * 1024 * 1024));

                Assert.Equal("Kein Abzug", Basis.getUHP(0));
                Assert.Equal("Rb S", Basis.getUHP(21));
                Assert.Equal("Bör", Basis.getUHP(8));

                // Leading and trailing spaces, a minus sign and a thousands separator are
                // accepted, but a letter is not.
                Assert.True(Basis.IsNumeric(" -1,000 "));
                Assert.False(Basis.IsNumeric("12a"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Registry_WriteAndReadRoundTrip()
        {
            // A unique subkey per run keeps this test from touching existing values or other runs.
            string root = @"SOFTWARE\DB_ABT_Tests\" + Guid.NewGuid().ToString("N");
            string project = MyRegistry.C_REG_ADR_PRJ;
            try
            {
                // 5000000000 is above uint.MaxValue (4294967295), so storing it in 32 bits would
                // lose it. It is also read back as long.
                ulong big = 5000000000UL;   // past 32 bits
                Assert.True(Basis.WriteRegULong(root, "ULong", big));
                Assert.Equal(big, Basis.ReadRegULong(root, "ULong"));
                Assert.Equal((long)big, Basis.ReadRegLong(root, "ULong"));

                Assert.True(Basis.WriteRegString(root, "String", "Abteilung"));
                Assert.Equal("Abteilung", Basis.ReadRegString(root, "String"));
                Assert.True(Basis.WriteRegInt(root, "Int", -42));
                Assert.Equal(-42, Basis.ReadRegInt(root, "Int"));
                Assert.True(Basis.WriteRegDouble(root, "Double", 2.5));
                Assert.Equal(2.5, Basis.ReadRegDouble(root, "Double"));
                Assert.True(Basis.WriteRegBool(root, "Bool", true));
                Assert.True(Basis.ReadRegBool(root, "Bool"));
                // A value that does not exist reads as false.
                Assert.False(Basis.ReadRegBool(root, "missing"));

                // Points the project key at the test key so that getPRJProgrammPfad reads the
                // "Programmpath" value written just below.
                MyRegistry.C_REG_ADR_PRJ = root;
                Assert.True(Basis.WriteRegString(root, "Programmpath", @"C:\DB_ABT\"));
                Assert.Equal(@"C:\DB_ABT\", MyRegistry.getPRJProgrammPfad());
            }
            finally
            {
                MyRegistry.C_REG_ADR_PRJ = project;
                // The project key is restored first, then the whole test tree is removed; false
                // means no exception if the key is already gone.
                Registry.CurrentUser.DeleteSubKeyTree(root, false);
            }
        }
    }
}
