using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using zenviBex;

namespace Mayo.Negocios
{
    /// <summary>
    /// Queries and statements over D_GeneralBD's SQLite connections.
    /// </summary>
    public class BaseDeDatos
    {
        /// <summary>Errors given to setErrorInterfaz, a line each, beside the program.</summary>
        public static string ArchivoErrores = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errores.log");

        /// <summary>The rows of a query over CreateConnectionLite().</summary>
        public DataTable GetDTLite(string sql)
        {
            return GetDT(D_GeneralBD.CreateConnectionLite(), sql);
        }

        /// <summary>The rows of a query over CreateConnectionLite2().</summary>
        public DataTable GetDTLite2(string sql)
        {
            return GetDT(D_GeneralBD.CreateConnectionLite2(), sql);
        }

        private static DataTable GetDT(SQLiteConnection conn, string sql)
        {
            using (conn)
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, conn))
            {
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
        }

        /// <summary>Runs a statement over CreateConnectionLite(); false, with the error recorded, when it fails.</summary>
        public bool SQLExecuteLite(string sql)
        {
            try
            {
                using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (SQLiteException ex)
            {
                setErrorInterfaz(ex);
                return false;
            }
        }

        /// <summary>Appends the time and message of the error to ArchivoErrores.</summary>
        public void setErrorInterfaz(Exception ex)
        {
            File.AppendAllText(ArchivoErrores, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex.Message + Environment.NewLine);
        }
    }
}
