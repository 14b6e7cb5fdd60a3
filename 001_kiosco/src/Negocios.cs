using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Mayo.Negocios;
using zenviBex;

namespace Kiosco.Negocios
{
    /// <summary>The company row, beside the brands' discounts (BaseDeDatos.GetDTLite2).</summary>
    public class N_Empresas
    {
        private BaseDeDatos objBD = new BaseDeDatos();

        public List<E_Empresa> GetFirst()
        {
            List<E_Empresa> empresas = new List<E_Empresa>();
            foreach (DataRow row in objBD.GetDTLite2("SELECT DTO1, DTO2, IVA, RAZONSOCIAL, FANTASIA, CUIT, MPP FROM EMPRESAS ORDER BY ROWID").Rows)
            {
                empresas.Add(new E_Empresa
                {
                    Dto1 = Convert.ToDouble(row["DTO1"]),
                    Dto2 = Convert.ToDouble(row["DTO2"]),
                    IVA = Convert.ToDouble(row["IVA"]),
                    RazonSocial = Convert.ToString(row["RAZONSOCIAL"]),
                    Fantasia = Convert.ToString(row["FANTASIA"]),
                    Cuit = Convert.ToString(row["CUIT"]),
                    MPP = Convert.ToInt32(row["MPP"]),
                });
            }
            return empresas;
        }

        /// <summary>Saves the company's name, e-mail and client number.</summary>
        public void GuardarDatos(string razonSocial, string fantasia, string cuit)
        {
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite2())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand("UPDATE EMPRESAS SET RAZONSOCIAL = @razon, FANTASIA = @fantasia, CUIT = @cuit", conn))
                {
                    cmd.Parameters.AddWithValue("@razon", razonSocial);
                    cmd.Parameters.AddWithValue("@fantasia", fantasia);
                    cmd.Parameters.AddWithValue("@cuit", cuit);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    /// <summary>
    /// The orders and their lines, in the orders database. Open orders have enuso NULL and a
    /// Numero below zero; closed ones enuso 0 and their number; sent ones enuso 9.
    /// </summary>
    public class CatalogoVentasPedidos
    {
        private const string Conexion = "Data Source=C:\\EvveliaEnvios\\EvveliaRepuestos.sqlite";

        private static object Escalar(string sql, params object[] valores)
        {
            using (SQLiteConnection conn = new SQLiteConnection(Conexion))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    for (int i = 0; i < valores.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        public Venta RetornarVenta(double id)
        {
            using (SQLiteConnection conn = new SQLiteConnection(Conexion))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT ID, OBSERVACIONES, NUMERO FROM VENTASPEDIDOS WHERE ID = @id", conn))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read())
                            throw new InvalidOperationException("No existe el pedido " + id);
                        return new Venta
                        {
                            Id = reader.GetDouble(0),
                            Observaciones = reader.IsDBNull(1) ? "" : reader.GetString(1),
                            Numero = reader.IsDBNull(2) ? 0m : Convert.ToDecimal(reader.GetDouble(2)),
                        };
                    }
                }
            }
        }

        /// <summary>The id of the open order; a new one, dated now, when none is open.</summary>
        public double RetornarVenta()
        {
            object id = Escalar("SELECT MAX(ID) FROM VENTASPEDIDOS WHERE ENUSO IS NULL");
            if (id != null && id != DBNull.Value)
                return Convert.ToDouble(id);
            return Convert.ToDouble(Escalar("INSERT INTO VENTASPEDIDOS (FECHACOMPROBANTE, ENUSO, OBSERVACIONES, NUMERO) VALUES (@p0, NULL, '', -1); SELECT last_insert_rowid()",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>Closes the order with the next number from 1.</summary>
        public void FinalizarVenta(Venta venta)
        {
            Escalar("UPDATE VENTASPEDIDOS SET ENUSO = 0, NUMERO = (SELECT IFNULL(MAX(NUMERO), 0) + 1 FROM VENTASPEDIDOS WHERE NUMERO > 0) WHERE ID = @p0", venta.Id);
        }

        public void EditarObservaciones(Venta venta)
        {
            Escalar("UPDATE VENTASPEDIDOS SET OBSERVACIONES = @p0 WHERE ID = @p1", venta.Observaciones, venta.Id);
        }

        public void EditarEnviado(decimal id)
        {
            Escalar("UPDATE VENTASPEDIDOS SET ENUSO = 9 WHERE ID = @p0", id);
        }

        /// <summary>Deletes one line of that article, quantity and name from the order.</summary>
        public void EliminarItemVenta(double ventaId, string itemId, double cantidad, string descripcion)
        {
            Escalar("DELETE FROM VENTASPEDIDOSRENGLONES WHERE ID = (SELECT ID FROM VENTASPEDIDOSRENGLONES WHERE VENTAID = @p0 AND ARTICULOID = @p1 AND CANTIDAD = @p2 AND NOMBRE = @p3 LIMIT 1)",
                ventaId, itemId, cantidad, descripcion);
        }

        /// <summary>Adds a line (article code, name, quantity, price) to the open order.</summary>
        public void AgregarItemVenta(string articuloId, string nombre, double cantidad, double precio)
        {
            Escalar("INSERT INTO VENTASPEDIDOSRENGLONES (VENTAID, ARTICULOID, NOMBRE, CANTIDAD, PRECIO) VALUES (@p0, @p1, @p2, @p3, @p4)",
                RetornarVenta(), articuloId, nombre, cantidad, precio);
        }
    }
}
