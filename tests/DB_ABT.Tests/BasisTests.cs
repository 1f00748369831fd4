using System;
using Microsoft.Win32;
using Xunit;

namespace DB_ABT.Tests
{
    public class BasisTests
    {
        [Fact]
        public void Registry_WriteAndReadRoundTrip()
        {
            string root = @"SOFTWARE\DB_ABT_Tests\" + Guid.NewGuid().ToString("N");
            try
            {
                ulong big = 5000000000UL;   // past 32 bits
                Assert.True(Basis.WriteRegULong(root, "ULong", big));
                Assert.Equal(big, Basis.ReadRegULong(root, "ULong"));
                Assert.Equal((long)big, Basis.ReadRegLong(root, "ULong"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(root, false);
            }
        }
    }
}
