/*
 * Builds a second SQLite connection string from a fixed database file path and hands out new
 * connections for it.
 */
using System;
using MetroFramework;
using System.Data.SQLite;

namespace zenviBex
{
public partial class D_GeneralBD
{
    #region METODO DE CONEXION
    static String Path2 = "c:\\EvveliaPedidosv2\\EvveliaRepuestos.sqlite";
    static String dbConnStr2 = "Data Source=" + Path2 + ";Version=3;New=True;Compress=True;";

    /// <summary>
    /// Obtiene una conexion SQLite
    /// </summary>
    public static SQLiteConnection CreateConnectionLite2()      //--CONECTA A SQLITE NEW-------
    {
        // The connection is returned unopened and not cached, so the caller opens and disposes it.
        SQLiteConnection conn = new SQLiteConnection(dbConnStr2);
        return conn;
    }

    #endregion
}
}
