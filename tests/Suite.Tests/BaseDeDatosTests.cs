/*
 * Checks that BaseDeDatos creates the two SQLite files in the folders prepared first and runs
 * statements and queries on each. It also checks that a failing statement returns false and is
 * written to its error file. That file is deleted first, so the final Contains check can only
 * match this test's failure.
 */
using System.IO;
using Mayo.Negocios;
using Xunit;

namespace Suite.Tests
{
    public class BaseDeDatosTests
    {
        [Fact]
        public void RunsStatementsAndQueriesOnBothDatabasesAndRecordsFailures()
        {
            WindowsPc.Folder("/EvveliaRepuestos");
            WindowsPc.Folder("/EvveliaPedidosv2");
            Directory.SetCurrentDirectory("/");
            File.Delete(BaseDeDatos.ArchivoErrores);
            var bd = new BaseDeDatos();

            Assert.True(bd.SQLExecuteLite("create table marcas (codigomarca text, descripcion text); insert into marcas values ('7', 'BOSCH')"));
            Assert.Equal("BOSCH", bd.GetDTLite("select descripcion from marcas where codigomarca = '7'").Rows[0][0]);
            // GetDTLite2 goes to the second file, where sqlite_master still counts 0 tables, so
            // the marcas table was created only in the first.
            Assert.Equal(0L, bd.GetDTLite2("select count(*) from sqlite_master").Rows[0][0]);
            Assert.True(File.Exists("/EvveliaRepuestos/saasroncal.sqlite"));
            Assert.True(File.Exists("/EvveliaPedidosv2/EvveliaRepuestos.sqlite"));

            Assert.False(bd.SQLExecuteLite("insert into nada values (1)"));
            Assert.Contains("nada", File.ReadAllText(BaseDeDatos.ArchivoErrores));
        }
    }
}
