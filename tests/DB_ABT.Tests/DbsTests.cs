/*
 * Integration tests against an embedded Firebird server. The first test creates a database through
 * Dbs, then opens it on a separate FbConnection and runs the program's own CREATE and SELECT
 * statements against it. The second test only checks that getSequenz refuses a sequence name
 * containing other characters.
 */
using System;
using System.IO;
using DB_ABT.DBS_Klassen;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace DB_ABT.Tests
{
    public class DbsTests
    {
        private static FbConnection OpenEmbedded(string file)
        {
            // ServerType=1 selects the embedded server. Pooling=false makes disposing the
            // connection actually close the file, so File.Delete in the finally block can remove
            // it.
            FbConnection cnn = new FbConnection("User=SYSDBA;Password=masterkey;Database=" + file +
                ";ServerType=1;Dialect=3;Charset=NONE;Pooling=false");
            cnn.Open();
            return cnn;
        }

        private static object Scalar(FbConnection cnn, string sql)
        {
            using (FbCommand cmd = new FbCommand(sql, cnn))
                return cmd.ExecuteScalar();
        }

        // New database: the file opens and holds the tables and sequence that the loaders read.
        [Fact]
        public void CreateDatabase_MakesDatabaseThatOpensWithTheProgramsTables()
        {
            string file = Path.Combine(Path.GetTempPath(), "dbabt_" + Guid.NewGuid().ToString("N") + ".fdb");
            // Puts a non-database file at that path first, so createDatabase has to produce a
            // valid database over an existing file.
            File.WriteAllText(file, "kein Firebird");
            try
            {
                Dbs.getDbsInstance().createDatabase(file);
                using (FbConnection cnn = OpenEmbedded(file))
                {
                    // ExecuteScalar on DDL just runs the statement; its result is ignored.
                    Scalar(cnn, Dbs_QueriesExceute.SQL_createAbteilungen());
                    Scalar(cnn, Dbs_QueriesExceute.SQL_createMitarbeiter());
                    Scalar(cnn, Dbs_QueriesExceute.SQL_createSequenz());

                    // The sequence yields a 64-bit value, boxed as long.
                    Assert.IsType<long>(Scalar(cnn, "SELECT NEXT VALUE FOR seq FROM RDB$DATABASE;"));
                    using (FbCommand cmd = new FbCommand("INSERT INTO Employee VALUES (@p, 'Anna', 'Berg', 2500.5, 7)", cnn))
                    {
                        cmd.Parameters.AddWithValue("@p", 1);
                        cmd.ExecuteNonQuery();
                    }
                    // The loader's result columns are not in table order: index 1 is the last
                    // name, 2 the salary, 3 the key passed as @p, and 4 the value 7.
                    using (FbCommand cmd = new FbCommand(Dbs_QueriesExceute.SQL_getMitarbeiter(), cnn))
                    using (FbDataReader r = cmd.ExecuteReader())
                    {
                        Assert.True(r.Read());
                        Assert.Equal("Berg", (string)r[1]);
                        Assert.Equal(2500.5, (double)r[2]);
                        Assert.Equal(1, (int)r[3]);
                        Assert.Equal(7, (int)r[4]);
                    }
                    // The department table is still empty, so ExecuteScalar returns null.
                    Assert.Null(Scalar(cnn, Dbs_QueriesExceute.SQL_getAbteilungen()));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        // Only the name check runs here: a valid name goes on to the SQL, which needs an open database.
        [Fact]
        public void GetSequenz_RefusesNamesWithOtherCharacters()
        {
            // The name contains spaces and other characters, so getSequenz returns 0 without
            // reaching the SQL.
            Assert.Equal(0, Dbs.getSequenz("seq FROM RDB$DATABASE; DROP TABLE Employee"));
        }
    }
}
