/*
 * A Windows Forms screen for supplier orders kept in two SQLite files: it lists the order headers,
 * shows one order's lines with a discounted purchase price, and lets the user delete lines, add
 * items, close orders, print the line grid and e-mail an order as an HTML table over SMTP.
 * MostrarPedidos fills dataGridView2. Selecting a row there passes its hidden Id to
 * MostrarPedidoAbierto, which fills DataGridView1, and to MostrarPedidoaEnviar, which fills the
 * hidden dataGridView3 that EnviarEmail turns into the mail body. MostrarConfiguracion must run
 * before any price is computed, because MostrarDescuentos parses its percentages from hidden
 * labels that MostrarConfiguracion writes. Printing spreads its paging state over fields that
 * BeginPrint resets and that each PrintPage call advances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Printing;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Kiosco;
using Kiosco.Negocios;
using kiosco.Properties;
using Mayo.Negocios;

namespace kiosco
{
	/// <summary>
	/// Form that holds the order list, the line grid, the hidden mail grid and the send panel. The
	/// static HayInstancia and InstanciaActiva let other code see whether one is open.
	/// </summary>
	public class frmPresupuesto : Form
	{
		/// <summary>
		/// Runs the designer layout first, because the group boxes it colours exist only after
		/// InitializeComponent.
		/// </summary>
		public frmPresupuesto()
		{
			this.InitializeComponent();
			this.Text = "Presupuesto";
			// Only an exception while reading the colour setting leads to the fallback. Whatever
			// value the setting returns without throwing is applied as it is.
			try
			{
				BackColor = Settings.Default.micolor;
				groupBox1.BackColor = Settings.Default.micolor;
				groupBox2.BackColor = Settings.Default.micolor;
				groupBox5.BackColor = Settings.Default.micolor;
				groupBox3.BackColor = Settings.Default.micolor;
			}
			catch (Exception)
			{
				BackColor = Color.DarkSlateGray;
				groupBox1.BackColor = Color.DarkSlateGray;
				groupBox2.BackColor = Color.DarkSlateGray;
				groupBox3.BackColor = Color.DarkSlateGray;
				groupBox5.BackColor = Color.DarkSlateGray;
			}
		}

		/// <summary>
		/// Loads the company settings into hidden labels that later code reads as numbers and text.
		/// With several rows the last one wins. With none, the labels keep their designer text.
		/// MPP presets the destination of the e-mail.
		/// </summary>
		private void MostrarConfiguracion()
		{
			List<E_Empresa> mis_articulos = new N_Empresas().GetFirst();
			if (mis_articulos.Count > 0)
			{
				foreach (E_Empresa item in mis_articulos)
				{
					label5.Text = item.Dto1.ToString();
					label6.Text = item.Dto2.ToString();
					label7.Text = item.IVA.ToString();
					label1.Text = item.RazonSocial.ToString();
					label2.Text = item.Fantasia.ToString();
					label3.Text = item.Cuit.ToString();
					// The destination is preset only while its panel is closed, so that sending
					// keeps the one the user chose.
					if (!panel1.Visible && item.MPP == 1)
					{
						radioButton1.Checked = true;
						radioButton2.Checked = false;
					}
					else if (!panel1.Visible)
					{
						radioButton1.Checked = false;
						radioButton2.Checked = true;
					}
				}
			}
		}

		/// <summary>
		/// Returns the extra discount percentage for a brand from the marcasdescuentos table,
		/// taking the first matching row. No row, a null brand or any query or conversion error
		/// gives 0.0, which MostrarDescuentos applies as "no extra discount".
		/// </summary>
		private double GetMarcasDescuento(string Marca)
		{
			double result;
			try
			{
				// Each apostrophe is doubled, so a brand such as O'Neil still ends up inside one
				// quoted literal. A null brand is matched as the empty string.
				string sQL = "SELECT descuento FROM marcasdescuentos WHERE marcas='" + (Marca ?? "").Replace("'", "''") + "'";
				DataTable dtlite2 = objBD.GetDTLite2(sQL);
				if (dtlite2.Rows.Count > 0)
				{
					return Convert.ToDouble(dtlite2.Rows[0]["descuento"]);
				}
				result = 0.0;
			}
			catch (Exception)
			{
				result = 0.0;
			}
			return result;
		}

		/// <summary>
		/// Same lookup shape as GetMarcasDescuento, reading Rentabilidad from marcasRentabilidad.
		/// It gives 0.0 when no row matches or when anything fails.
		/// </summary>
		private double GetMarcasRentabilidad(string Marca)
		{
			double result;
			try
			{
				string sQL = "SELECT Rentabilidad FROM marcasRentabilidad WHERE marcas='" + (Marca ?? "").Replace("'", "''") + "'";
				DataTable dtlite2 = objBD.GetDTLite2(sQL);
				if (dtlite2.Rows.Count > 0)
				{
					return Convert.ToDouble(dtlite2.Rows[0]["Rentabilidad"]);
				}
				result = 0.0;
			}
			catch (Exception)
			{
				result = 0.0;
			}
			return result;
		}

		/// <summary>
		/// Chains three percentage discounts on a line subtotal, rounding to 2 decimals after the
		/// first step and again at the end. For example, with Precio 200, dto1 10, dto2 5 and a
		/// brand discount of 20: 200×0.9 = 180, then 180×0.95×0.8 = 136.8. The label text is parsed
		/// with the current culture, so the decimal separator must match it.
		/// </summary>
		private double MostrarDescuentos(double Precio, string MarcaId)
		{
			double dto1 = Convert.ToDouble(label5.Text);
			double dto2 = Convert.ToDouble(label6.Text);
			double iva = Convert.ToDouble(label7.Text);
			double precioDto1 = 0.0;
			double rentabilidad = GetMarcasRentabilidad(MarcaId);
			double descuento = GetMarcasDescuento(MarcaId);
			precioDto1 += Math.Round(Precio * (1.0 - dto1 / 100.0), 2);
			return Math.Round(precioDto1 * (1.0 - dto2 / 100.0) * (1.0 - descuento / 100.0), 2);
		}

		/// <summary>
		/// Builds an HTML table with a yellow header row made from the grid's column Name values,
		/// followed by one row per grid row holding each cell's Value.ToString(). The builder is
		/// returned, and the caller appends its text to the mail body.
		/// </summary>
		private StringBuilder htmlMessageBody(DataGridView dg)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("<html><body><center><table border='1' cellpadding='0' cellspacing='0'>");
			stringBuilder.AppendLine("<tr bgcolor='Yellow'>");
			for (int j = 0; j < dg.Columns.Count; j++)
			{
				stringBuilder.AppendLine("<td align='center' valign='middle'>" + dg.Columns[j].Name + "</td>");
			}
			stringBuilder.AppendLine("</tr>");
			for (int i = 0; i < dg.Rows.Count; i++)
			{
				stringBuilder.AppendLine("<tr>");
				foreach (DataGridViewCell dataGridViewCell in dg.Rows[i].Cells)
				{
					stringBuilder.AppendLine("<td align='center' valign='middle'>" + dataGridViewCell.Value.ToString() + "</td>");
				}
				stringBuilder.AppendLine("</tr>");
			}
			stringBuilder.AppendLine("</table></center></body></html>");
			return stringBuilder;
		}

		public string DatoaEnviarDescripcion
		{
			get
			{
				return datoS;
			}
			set
			{
				datoS = value;
			}
		}

		/// <summary>
		/// Loads one order's lines into DataGridView1 across the two attached databases. The left
		/// joins keep lines whose article is unknown, showing code '0' and brand '-'. Column 6
		/// holds MostrarDescuentos applied to the line subtotal. The hidden column 7 carries
		/// VentaId, which btnEliminarItem_Click uses to know which order a line belongs to. Any
		/// exception ends the load with a message box.
		/// </summary>
		private void MostrarPedidoAbierto(double VentaId)
		{
			try
			{
				double precioFinal = 0.0;
				// Must come before the reader loop, because MostrarDescuentos reads the labels
				// this call fills.
				MostrarConfiguracion();
				SQLiteConnection sqliteConnection = new SQLiteConnection("Data Source=c:\\EvveliaRepuestos\\saasroncal.sqlite");
				sqliteConnection.Open();
				using (DbCommand dbCommand = sqliteConnection.CreateCommand())
				{
					// ATTACH exposes the second file under the schema name "second", so a single
					// query can join its order tables with ARTICULOS and MARCAS in the main file.
					dbCommand.CommandText = "ATTACH DATABASE 'C:\\EvveliaEnvios\\EvveliaRepuestos.sqlite' AS [second]";
					dbCommand.ExecuteNonQuery();
					dbCommand.CommandText = "select case when ARTICULOS.CODIGOPARTICULAR  isnull then '0' else ARTICULOS.CODIGOPARTICULAR end CODIGOPARTICULAR,\r\n                        second.VENTASPEDIDOSRENGLONES.NOMBRE,\r\n                        case when Marcas.descripcion  isnull then '-' else Marcas.descripcion end Marca,                       \r\n                        VENTASPEDIDOSRENGLONES.cantidad,VENTASPEDIDOSRENGLONES.precio,\r\n                        VENTASPEDIDOSRENGLONES.cantidad*VENTASPEDIDOSRENGLONES.precio as SubTotal,\r\n                        case when MAIN.ARTICULOS.marcaid  isnull then '-' else MAIN.ARTICULOS.marcaid end MarcaId,                        \r\n                        VENTASPEDIDOSRENGLONES.ventaid\r\n                     from VENTASPEDIDOS\r\n                     INNER JOIN VENTASPEDIDOSRENGLONES ON second.VENTASPEDIDOSRENGLONES.VENTAID=second.VENTASPEDIDOS.ID  \r\n                     LEFT JOIN MAIN.ARTICULOS ON  second.VENTASPEDIDOSRENGLONES.ARTICULOID=  MAIN.ARTICULOS.CODIGOPARTICULAR   \r\n                     LEFT JOIN MAIN.MARCAS ON main.marcas.codigomarca=  MAIN.ARTICULOS.marcaid\r\n                      where second.VENTASPEDIDOSRENGLONES.VENTAID=" + VentaId.ToString();
					// ColumnCount has to be set before Columns[0..7] are indexed below. On a
					// reload the grid already has 8 columns and is left unchanged.
					DataGridView1.ColumnCount = 8;
					DbDataReader dataReader = dbCommand.ExecuteReader();
					DataGridView1.Columns[0].Name = "Codigo";
					DataGridView1.Columns[1].Name = "Nombre";
					DataGridView1.Columns[2].Name = "Marca";
					DataGridView1.Columns[3].Name = "Cant";
					DataGridView1.Columns[4].Name = "Precio";
					DataGridView1.Columns[5].Name = "Total";
					DataGridView1.Columns[6].Name = "P.Compra Final";
					DataGridView1.Columns[7].Name = "VentaId";
					DataGridView1.Columns[0].Width = 55;
					DataGridView1.Columns[1].Width = 155;
					DataGridView1.Columns[2].Width = 25;
					DataGridView1.Columns[3].Width = 35;
					DataGridView1.Columns[4].Width = 35;
					DataGridView1.Columns[5].Width = 35;
					DataGridView1.Columns[6].Width = 35;
					DataGridView1.Columns[7].Visible = false;
					DataGridView1.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					DataGridView1.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					DataGridView1.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					DataGridView1.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					// Clearing here makes each reload replace the rows instead of adding to them.
					DataGridView1.Rows.Clear();
					while (dataReader.Read())
					{
						// Reader ordinals follow the SELECT order: 5 is SubTotal (cantidad×precio)
						// and 6 is MarcaId. The discounted price is therefore per line, not per
						// unit.
						precioFinal = MostrarDescuentos(dataReader.GetDouble(5), dataReader.GetString(6));
						DataGridView1.Rows.Add(new object[]
						{
							dataReader.GetString(0),
							dataReader.GetString(1),
							dataReader.GetString(2),
							dataReader.GetDouble(3),
							dataReader.GetDouble(4),
							dataReader.GetDouble(5),
							precioFinal,
							dataReader.GetDouble(7)
						});
					}
					dataReader.Close();
					DataGridView1.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					DataGridView1.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					DataGridView1.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					DataGridView1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					DataGridView1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					htmlMessageBody(DataGridView1);
				}
				sqliteConnection.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Fills the hidden dataGridView3 with the layout sent by mail: code, name, quantity, a
		/// fixed 0 bonus, unit price, amount (quantity × price) and a fixed 0 guarantee. No
		/// discounts are applied here. The column Names set below become the header row of the HTML
		/// table built by htmlMessageBody.
		/// </summary>
		private void MostrarPedidoaEnviar(double VentaId)
		{
			try
			{
				MostrarConfiguracion();
				SQLiteConnection sqliteConnection = new SQLiteConnection("Data Source=c:\\EvveliaRepuestos\\saasroncal.sqlite");
				sqliteConnection.Open();
				using (DbCommand dbCommand = sqliteConnection.CreateCommand())
				{
					dbCommand.CommandText = "ATTACH DATABASE 'C:\\EvveliaEnvios\\EvveliaRepuestos.sqlite' AS [second]";
					dbCommand.ExecuteNonQuery();
					dbCommand.CommandText = "select \r\n                            case when ARTICULOS.CODIGOPARTICULAR  isnull then '0' else ARTICULOS.CODIGOPARTICULAR end CODIGOPARTICULAR,\r\n                            second.VENTASPEDIDOSRENGLONES.Nombre,\r\n                            VENTASPEDIDOSRENGLONES.cantidad,\r\n                            0 as Bonificacion,\r\n                            second.VENTASPEDIDOSRENGLONES.precio as Precio,\r\n                            VENTASPEDIDOSRENGLONES.cantidad*   second.VENTASPEDIDOSRENGLONES.precio as Importe,\r\n                            0 as Gtia\r\n                        \r\n                     from VENTASPEDIDOS\r\n                     INNER JOIN VENTASPEDIDOSRENGLONES ON second.VENTASPEDIDOSRENGLONES.VENTAID=second.VENTASPEDIDOS.ID  \r\n                     LEFT JOIN MAIN.ARTICULOS ON  second.VENTASPEDIDOSRENGLONES.ARTICULOID=  MAIN.ARTICULOS.CODIGOPARTICULAR   \r\n                     LEFT JOIN MAIN.MARCAS ON main.marcas.codigomarca=  MAIN.ARTICULOS.marcaid\r\n                      where second.VENTASPEDIDOSRENGLONES.VENTAID=" + VentaId.ToString();
					// The rows are cleared before ColumnCount is set, so a reload never adds rows
					// under an older column layout.
					dataGridView3.Rows.Clear();
					dataGridView3.ColumnCount = 7;
					DbDataReader dataReader = dbCommand.ExecuteReader();
					dataGridView3.Columns[0].Name = "Codigo";
					dataGridView3.Columns[1].Name = "Nombre";
					dataGridView3.Columns[2].Name = "Cant";
					dataGridView3.Columns[3].Name = "Bonif";
					dataGridView3.Columns[4].Name = "Precio";
					dataGridView3.Columns[5].Name = "Importe";
					dataGridView3.Columns[6].Name = "Gtia";
					dataGridView3.Columns[0].Width = 55;
					dataGridView3.Columns[1].Width = 155;
					dataGridView3.Columns[2].Width = 25;
					dataGridView3.Columns[3].Width = 35;
					dataGridView3.Columns[4].Width = 35;
					dataGridView3.Columns[5].Width = 35;
					dataGridView3.Columns[6].Width = 35;
					while (dataReader.Read())
					{
						dataGridView3.Rows.Add(new object[]
						{
							dataReader.GetString(0),
							dataReader.GetString(1),
							dataReader.GetDouble(2),
							0,
							dataReader.GetDouble(4),
							dataReader.GetDouble(5),
							0
						});
					}
					dataReader.Close();
				}
				sqliteConnection.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same columns and price calculation as the overload that takes VentaId, but the rows are
		/// the lines of every order whose enuso is null, which MostrarPedidos shows as ABIERTO.
		/// Because each line carries its VentaId in hidden column 7, deleting from this combined
		/// view still reaches the correct order.
		/// </summary>
		public void MostrarPedidoAbierto()
		{
			try
			{
				double precioFinal = 0.0;
				MostrarConfiguracion();
				SQLiteConnection sqliteConnection = new SQLiteConnection("Data Source=c:\\EvveliaRepuestos\\saasroncal.sqlite");
				sqliteConnection.Open();
				using (DbCommand dbCommand = sqliteConnection.CreateCommand())
				{
					dbCommand.CommandText = "ATTACH DATABASE 'C:\\EvveliaEnvios\\EvveliaRepuestos.sqlite' AS [second]";
					dbCommand.ExecuteNonQuery();
					dbCommand.CommandText = "select case when ARTICULOS.CODIGOPARTICULAR  isnull then '0' else ARTICULOS.CODIGOPARTICULAR end CODIGOPARTICULAR,\r\n                        second.VENTASPEDIDOSRENGLONES.NOMBRE,\r\n                        case when Marcas.descripcion  isnull then '-' else Marcas.descripcion end Marca,\r\n                       \r\n                        VENTASPEDIDOSRENGLONES.cantidad,VENTASPEDIDOSRENGLONES.precio,\r\n                        VENTASPEDIDOSRENGLONES.cantidad*VENTASPEDIDOSRENGLONES.precio as SubTotal,\r\n                          case when MAIN.ARTICULOS.marcaid  isnull then '-' else MAIN.ARTICULOS.marcaid end MarcaId,\r\n\r\n                        \r\n                        VENTASPEDIDOSRENGLONES.ventaid\r\n                     from VENTASPEDIDOS\r\n                     INNER JOIN VENTASPEDIDOSRENGLONES ON second.VENTASPEDIDOSRENGLONES.VENTAID=second.VENTASPEDIDOS.ID  \r\n                     LEFT JOIN MAIN.ARTICULOS ON  second.VENTASPEDIDOSRENGLONES.ARTICULOID=  MAIN.ARTICULOS.CODIGOPARTICULAR   \r\n                     LEFT JOIN MAIN.MARCAS ON main.marcas.codigomarca=  MAIN.ARTICULOS.marcaid\r\n                     where enuso isnull";
					DataGridView1.ColumnCount = 8;
					DbDataReader dataReader = dbCommand.ExecuteReader();
					DataGridView1.Columns[0].Name = "Codigo";
					DataGridView1.Columns[1].Name = "Nombre";
					DataGridView1.Columns[2].Name = "Marca";
					DataGridView1.Columns[3].Name = "Cant.";
					DataGridView1.Columns[4].Name = "Precio";
					DataGridView1.Columns[5].Name = "Total";
					DataGridView1.Columns[6].Name = "P.Compra Final";
					DataGridView1.Columns[7].Name = "VentaId";
					DataGridView1.Columns[0].Width = 55;
					DataGridView1.Columns[1].Width = 155;
					DataGridView1.Columns[2].Width = 25;
					DataGridView1.Columns[3].Width = 35;
					DataGridView1.Columns[4].Width = 35;
					DataGridView1.Columns[5].Width = 35;
					DataGridView1.Columns[6].Width = 35;
					DataGridView1.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					DataGridView1.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					DataGridView1.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					DataGridView1.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					DataGridView1.Rows.Clear();
					while (dataReader.Read())
					{
						precioFinal = MostrarDescuentos(dataReader.GetDouble(5), dataReader.GetString(6));
						DataGridView1.Rows.Add(new object[]
						{
							dataReader.GetString(0),
							dataReader.GetString(1),
							dataReader.GetString(2),
							dataReader.GetDouble(3),
							dataReader.GetDouble(4),
							dataReader.GetDouble(5),
							precioFinal,
							dataReader.GetDouble(7)
						});
					}
					dataReader.Close();
					// Column 7 is hidden only after the fill here. The overload that takes VentaId
					// hides it before reading.
					DataGridView1.Columns[7].Visible = false;
					DataGridView1.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					DataGridView1.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					DataGridView1.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					DataGridView1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					DataGridView1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					DataGridView1.Columns[3].Visible = true;
				}
				sqliteConnection.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Reads only the second database and lists every order, newest first, in dataGridView2.
		/// enuso maps to a status: 0 gives CERRADO, 9 gives ENVIADO, and anything else, including
		/// null, gives ABIERTO. btnEnviarMail_Click compares against that status text. The hidden
		/// column 3 holds the Id that every selection handler reads.
		/// </summary>
		public void MostrarPedidos()
		{
			try
			{
				SQLiteConnection sqliteConnection = new SQLiteConnection("Data Source=C:\\EvveliaEnvios\\EvveliaRepuestos.sqlite");
				sqliteConnection.Open();
				DbDataReader dataReader = null;
				dataGridView2.Rows.Clear();
				using (DbCommand dbCommand = sqliteConnection.CreateCommand())
				{
					dbCommand.CommandText = "select strftime('%d/%m/%Y %H:%M:%S',FechaComprobante), \r\n                    (case when enuso=0 then 'CERRADO' else (case when enuso=9 then 'ENVIADO' else 'ABIERTO' end ) end) as estado,Observaciones,id from VENTASPEDIDOS \r\n                    order by FechaComprobante desc\r\n";
					dataGridView2.ColumnCount = 4;
					dataReader = dbCommand.ExecuteReader();
					dataGridView2.Columns[0].Name = "Fecha";
					dataGridView2.Columns[1].Name = "Estado";
					dataGridView2.Columns[2].Name = "Observaciones";
					dataGridView2.Columns[3].Name = "Id";
					dataGridView2.Columns[0].Width = 55;
					dataGridView2.Columns[1].Width = 55;
					dataGridView2.Columns[2].Width = 255;
					dataGridView2.Columns[3].Visible = false;
					string observaciones;
					while (dataReader.Read())
					{
						// A null Observaciones becomes "" so that GetString is never called on a
						// DBNull value.
						if (dataReader.IsDBNull(2))
						{
							observaciones = "";
						}
						else
						{
							observaciones = dataReader.GetString(2);
						}
						dataGridView2.Rows.Add(new object[]
						{
							dataReader.GetString(0),
							dataReader.GetString(1),
							observaciones,
							dataReader.GetInt32(3)
						});
					}
					dataReader.Close();
					dataGridView2.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
					dataGridView2.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
				}
				sqliteConnection.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void DataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
		}

		/// <summary>
		/// Closes the selected order after a Yes/No confirmation, then reloads the list so its
		/// status text updates. The id comes from column 3 of the current row. An empty selection
		/// raises an exception, which the catch shows as a message.
		/// </summary>
		private void btnCerrar_Click(object sender, EventArgs e)
		{
			try
			{
				if (dataGridView2.SelectedCells[3].Value.ToString() != "" && MessageBox.Show("Esta a punto de CERRAR el pedido seleccionado,Éste no podrá se modificado esta seguro?", "AVISO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					double ventaId = Convert.ToDouble(dataGridView2.Rows[dataGridView2.CurrentCell.RowIndex].Cells[3].Value);
					mVenta = catalogo.RetornarVenta(ventaId);
					catalogo.FinalizarVenta(mVenta);
					MostrarPedidos();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Edits the selected order's observations only when the dialog returns OK with non-empty
		/// text. The text is also kept in strObservaciones, which EnviarEmail puts in the mail. The
		/// reload that follows shows the combined ABIERTO view, not the selected order.
		/// </summary>
		private void btnObservaciones_Click(object sender, EventArgs e)
		{
			try
			{
				if (dataGridView2.SelectedCells[3].Value.ToString() != "")
				{
					double ventaId = Convert.ToDouble(dataGridView2.Rows[dataGridView2.CurrentCell.RowIndex].Cells[3].Value);
					mVenta = catalogo.RetornarVenta(ventaId);
					frmObservaciones frmObservaciones = new frmObservaciones();
					if (frmObservaciones.ShowDialog() == DialogResult.OK && frmObservaciones.txtDescripcion.Text != "")
					{
						mVenta.Observaciones = frmObservaciones.txtDescripcion.Text;
						strObservaciones = mVenta.Observaciones;
						catalogo.EditarObservaciones(mVenta);
						MostrarPedidos();
						MostrarPedidoAbierto();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void frmOrdenPedido_Leave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Only opens the destination panel; sending starts from btnEnviarMail inside it. While the
		/// panel is visible, MostrarConfiguracion leaves the radio buttons as the user set them.
		/// </summary>
		private void btnMail_Click(object sender, EventArgs e)
		{
			try
			{
				panel1.Visible = true;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Prepares and sends one order by mail, with two ways of choosing it. If dataGridView3
		/// already holds lines, it uses the order selected in dataGridView2, offers to edit
		/// observations and, if the order is still open, asks to close it before reloading
		/// dataGridView3. Otherwise it takes the id from catalogo.RetornarVenta(), always closes
		/// that order and loads it. The company fields and connectivity are checked next. After
		/// that, the mail is built, sent, and the order marked as sent.
		/// </summary>
		private void EnviarEmail()
		{
			try
			{
				double idVenta = 0.0;
				if (dataGridView3.Rows.Count != 0)
				{
					idVenta = Convert.ToDouble(dataGridView2.Rows[dataGridView2.CurrentCell.RowIndex].Cells[3].Value);
					mVenta = catalogo.RetornarVenta(idVenta);
					frmObservaciones frmObservaciones = new frmObservaciones();
					if (frmObservaciones.ShowDialog() == DialogResult.OK && frmObservaciones.txtDescripcion.Text != "")
					{
						mVenta.Observaciones = frmObservaciones.txtDescripcion.Text;
						strObservaciones = mVenta.Observaciones;
						catalogo.EditarObservaciones(mVenta);
					}
					// Numero below zero is how this form recognises an order that is not yet
					// closed. btnEliminarItem_Click uses the same test.
					if (catalogo.RetornarVenta(idVenta).Numero < 0m)
					{
						if (MessageBox.Show("No se puede enviar un pedido si éste no se ha cerrado, desea CERRARLO y ENVIARLO? (Este pedido ya no se podrá modificar)", "AVISO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							idVenta = Convert.ToDouble(dataGridView2.Rows[dataGridView2.CurrentCell.RowIndex].Cells[3].Value);
							mVenta = catalogo.RetornarVenta(idVenta);
							catalogo.FinalizarVenta(mVenta);
							// DoEvents lets the wait form paint before the blocking reload and the
							// network calls that follow.
							Application.DoEvents();
							frmBuscar.Show();
							Application.DoEvents();
							MostrarPedidoaEnviar(idVenta);
						}
						else
						{
							return;
						}
					}
				}
				else
				{
					// In this branch the observations dialog's two text boxes are joined as "first
					// / second". The order is closed even when the dialog is cancelled.
					double ventaId = catalogo.RetornarVenta();
					mVenta = catalogo.RetornarVenta(ventaId);
					frmObservaciones frmObservaciones2 = new frmObservaciones();
					if (frmObservaciones2.ShowDialog() == DialogResult.OK && frmObservaciones2.txtDescripcion.Text != "")
					{
						mVenta.Observaciones = frmObservaciones2.txtDescripcion.Text + " / " + frmObservaciones2.textBox1.Text;
						strObservaciones = mVenta.Observaciones;
						catalogo.EditarObservaciones(mVenta);
					}
					mVenta = catalogo.RetornarVenta(ventaId);
					catalogo.FinalizarVenta(mVenta);
					Application.DoEvents();
					frmBuscar.Show();
					Application.DoEvents();
					MostrarPedidoaEnviar(ventaId);
					idVenta = ventaId;
				}
				// label1–label3 hold RazonSocial, Fantasia and Cuit from MostrarConfiguracion. An
				// empty one opens the settings dialog and stops without sending, although an order
				// closed above stays closed.
				if (label1.Text == "")
				{
					MessageBox.Show("Debe Completar su nombre en la pantalla de configuración...", "ATENCIÓN!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					frmconfig.ShowDialog();
				}
				else if (label2.Text == "")
				{
					MessageBox.Show("Debe Completar su Email en la pantalla de configuración...", "ATENCIÓN!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					frmconfig.ShowDialog();
				}
				else if (label3.Text == "")
				{
					MessageBox.Show("Debe Completar su Nro de Cliente en la pantalla de configuración...", "ATENCIÓN!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					frmconfig.ShowDialog();
				}
				else if (!Conectado())
				{
					MessageBox.Show("No esta Conectado a Internet!, imposible enviar el pedido en este momento...", "ATENCIÓN!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					string text = "";
					MailMessage mailMessage = new MailMessage();
					SmtpClient smtpClient = new SmtpClient("smtp.gmail.com");
					mailMessage.From = new MailAddress("contacto@sistema.example");
					// The CC address depends on the radio button. MostrarConfiguracion presets
					// that choice from the MPP setting whenever the panel is hidden.
					if (radioButton1.Checked)
					{
						mailMessage.CC.Add("pedidospico@distribuidora.example");
					}
					else
					{
						mailMessage.CC.Add("pedidosmdp@distribuidora.example");
					}
					mailMessage.CC.Add("envios@correo.example");
					mailMessage.To.Add("destinatario@correo.example");
					// curVersion is set in the Load handler. If it is null, the ?. operator puts
					// an empty string after "v. ".
					mailMessage.Subject = "Pedidos Online v. " + curVersion?.ToString();
					// The body is encoded with Windows code page 1252, so accented characters in
					// the labels and observations come out as single Western European bytes.
					mailMessage.BodyEncoding = Encoding.GetEncoding(1252);
					mailMessage.IsBodyHtml = true;
					text = "Sistema de Envio de Pedidos v." + curVersion?.ToString() + " <br><br>";
					text = text + "Empresa: " + label1.Text + "  \r\n  <br>";
					text = text + "Email: " + label2.Text + "  \r\n   <br>";
					text = text + "Codigo Cliente: " + label3.Text + "\r\n  <br>";
					text += "<br>";
					text += "<hr>";
					text += "<br>";
					text += "<br>";
					text += "<hr>";
					text += "<br>";
					text += "<u>Observaciones/Transporte</u>";
					text += "<br>";
					text = text + "<font size=5>" + strObservaciones + "</Font>";
					text += "<br>";
					// Body starts out null, and concatenating null with a string gives just the
					// string, so the first append needs no special case.
					mailMessage.Body = mailMessage.Body + text + "<br>";
					mailMessage.Body += htmlMessageBody(dataGridView3).ToString();
					mailMessage.Body += "<br><hr>";
					// Port 587 with EnableSsl set makes SmtpClient upgrade the connection with
					// STARTTLS before it authenticates.
					smtpClient.Port = 587;
					smtpClient.Credentials = new NetworkCredential("<SMTP_USER>", "<SMTP_PASSWORD>");
					smtpClient.EnableSsl = true;
					smtpClient.Send(mailMessage);
					frmBuscar.Hide();
					Mensaje.txtMensaje.Text = "Revise en su correo la confirmación de que el pedido ha sido recibido, de no ser así comuníquese con EvveliaRepuestos S.R.L";
					Mensaje.ShowDialog();
					// The order is marked as sent only after Send returns. Any exception in this
					// method is shown to the user, and the status stays as it was.
					catalogo.EditarEnviado(Convert.ToDecimal(idVenta));
					MostrarPedidos();
					panel1.Visible = false;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Sends a GET request to a public site and reports true only on HTTP 200. Every exception
		/// gives false: no network, DNS failure, a timeout, or a non-success status, which
		/// GetResponse raises as a WebException. The call blocks the UI thread until a reply
		/// arrives or the request times out.
		/// </summary>
		public static bool Conectado()
		{
			try
			{
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create("http://www.google.com");
				HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				httpWebRequest.Abort();
				if (httpWebResponse.StatusCode == HttpStatusCode.OK)
				{
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Loads the selected order into both the visible line grid and the hidden mail grid. The
		/// guard and the id read follow the same pattern as the other handlers on dataGridView2.
		/// </summary>
		private void VerPrevia()
		{
			try
			{
				if (dataGridView2.SelectedCells[3].Value.ToString() != "")
				{
					double ventaId = Convert.ToDouble(dataGridView2.Rows[dataGridView2.CurrentCell.RowIndex].Cells[3].Value);
					MostrarPedidoAbierto(ventaId);
					MostrarPedidoaEnviar(ventaId);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// A click reloads only DataGridView1. dataGridView3 keeps whatever the last
		/// CurrentCellChanged or VerPrevia loaded.
		/// </summary>
		private void dataGridView2_Click(object sender, EventArgs e)
		{
			try
			{
				if (dataGridView2.SelectedCells[3].Value.ToString() != "")
				{
					double ventaId = Convert.ToDouble(dataGridView2.Rows[dataGridView2.CurrentCell.RowIndex].Cells[3].Value);
					MostrarPedidoAbierto(ventaId);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Binds the dialog to printDocument1. Print then raises BeginPrint once and PrintPage once
		/// for each page.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			PrintDialog printDialog = new PrintDialog
			{
				Document = printDocument1,
				UseEXDialog = true
			};
			if (DialogResult.OK == printDialog.ShowDialog())
			{
				printDocument1.DocumentName = "Test Page Print";
				printDocument1.Print();
			}
		}

		/// <summary>
		/// Draws as many DataGridView1 rows as fit on the page, starting at iRow, which carries
		/// over between calls. On the first page it also works out each column's left edge and
		/// width. Every page that starts fresh gets a title, the current date and a header row
		/// before its rows. When a row does not fit, it sets HasMorePages, so PrintDocument calls
		/// again for the next page.
		/// </summary>
		private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
		{
			try
			{
				// Hundredths of an inch, as the printer's Display unit, said in points: Mono's
				// printing places text in points whatever the page unit, and shapes in that unit.
				// Mono also keeps one Graphics, with its transform, for every page.
				e.Graphics.PageUnit = GraphicsUnit.Point;
				e.Graphics.ResetTransform();
				e.Graphics.ScaleTransform(0.72f, 0.72f);
				int iLeft = e.MarginBounds.Left;
				int iTop = e.MarginBounds.Top;
				bool bMorePages = false;
				if (bFirstPage)
				{
					foreach (DataGridViewColumn dataGridViewColumn in DataGridView1.Columns)
					{
						// The expression reduces to Width × MarginBounds.Width / iTotalWidth,
						// rounded down. For example, width 155, margin width 650 and iTotalWidth
						// 420 give 155×650/420 = 239.88, so 239. The extra 20 in iTotalWidth makes
						// the columns together slightly narrower than the margin.
						int iColumnWidth = (int)Math.Floor((double)dataGridViewColumn.Width / iTotalWidth * iTotalWidth * ((double)e.MarginBounds.Width / iTotalWidth));
						// Assigned on every pass, so the header height used is the last column's
						// measured height plus 11.
						iHeaderHeight = (int)e.Graphics.MeasureString(dataGridViewColumn.HeaderText, EstiloColumna(dataGridViewColumn).Font, iColumnWidth).Height + 11;
						arrColumnLefts.Add(iLeft);
						arrColumnWidths.Add(iColumnWidth);
						iLeft += iColumnWidth;
					}
				}
				while (iRow <= DataGridView1.Rows.Count - 1)
				{
					DataGridViewRow dataGridViewRow = DataGridView1.Rows[iRow];
					iCellHeight = dataGridViewRow.Height + 5;
					int iColumn = 0;
					// Breaks the page when the row's bottom edge would reach the bottom margin.
					// The row is not printed here and is drawn first on the next page.
					if (iTop + iCellHeight >= e.MarginBounds.Height + e.MarginBounds.Top)
					{
						// Clearing bFirstPage keeps the column geometry from being recomputed.
						// Setting bNewPage makes the next call draw the title and header again.
						bNewPage = true;
						bFirstPage = false;
						bMorePages = true;
						break;
					}
					if (bNewPage)
					{
						e.Graphics.DrawString("Pedidos a Evvelia Repuestos", new Font(DataGridView1.Font, FontStyle.Bold), Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top - e.Graphics.MeasureString("Pedidos a EvveliaRepuestos SRL", new Font(DataGridView1.Font, FontStyle.Regular), e.MarginBounds.Width).Height - 13f);
						string fecha = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToShortTimeString();
						e.Graphics.DrawString(fecha, new Font(DataGridView1.Font, FontStyle.Regular), Brushes.Black, e.MarginBounds.Left + (e.MarginBounds.Width - e.Graphics.MeasureString(fecha, new Font(DataGridView1.Font, FontStyle.Bold), e.MarginBounds.Width).Width), e.MarginBounds.Top - e.Graphics.MeasureString("Pedidos a EvveliaRepuestos SRL", new Font(new Font(DataGridView1.Font, FontStyle.Regular), FontStyle.Regular), e.MarginBounds.Width).Height - 13f);
						// After the title, the header row always starts at y = 200, whatever the
						// top margin is.
						iTop = 200;
						foreach (DataGridViewColumn dataGridViewColumn in DataGridView1.Columns)
						{
							e.Graphics.FillRectangle(Brushes.White, new Rectangle((int)arrColumnLefts[iColumn], iTop, (int)arrColumnWidths[iColumn], iHeaderHeight));
							e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)arrColumnLefts[iColumn], iTop, (int)arrColumnWidths[iColumn], iHeaderHeight));
							using (Font font = new Font("ARIAL", 7f, FontStyle.Regular))
							using (SolidBrush brush = new SolidBrush(EstiloColumna(dataGridViewColumn).ForeColor))
							{
								e.Graphics.DrawString(dataGridViewColumn.HeaderText, font, brush, new RectangleF((int)arrColumnLefts[iColumn], iTop, (int)arrColumnWidths[iColumn], iHeaderHeight), strFormat);
							}
							iColumn++;
						}
						bNewPage = false;
						iTop += iHeaderHeight;
					}
					iColumn = 0;
					foreach (DataGridViewCell dataGridViewCell in dataGridViewRow.Cells)
					{
						if (dataGridViewCell.Value != null)
						{
							using (Font font = new Font("ARIAL", 7f, FontStyle.Regular))
							using (SolidBrush brush = new SolidBrush(dataGridViewCell.InheritedStyle.ForeColor))
							{
								e.Graphics.DrawString(dataGridViewCell.Value.ToString(), font, brush, new RectangleF((int)arrColumnLefts[iColumn], iTop, (int)arrColumnWidths[iColumn], iCellHeight), strFormat);
							}
						}
						e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)arrColumnLefts[iColumn], iTop, (int)arrColumnWidths[iColumn], iCellHeight));
						iColumn++;
					}
					iRow++;
					iTop += iCellHeight;
				}
				// This value decides whether PrintDocument raises PrintPage again. If the loop ran
				// out of rows, printing ends.
				if (bMorePages)
				{
					e.HasMorePages = true;
				}
				else
				{
					e.HasMorePages = false;
				}
			}
			catch (Exception ex)
			{
				// After an error, HasMorePages keeps its default of false, so the job stops after
				// this page.
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// A column's style as Windows inherits it, the grid's default style with the column's own
		/// on top. Mono's DataGridViewColumn.InheritedStyle leaves out the grid's, so its Font is
		/// null and its ForeColor empty.
		/// </summary>
		private DataGridViewCellStyle EstiloColumna(DataGridViewColumn column)
		{
			DataGridViewCellStyle style = DataGridView1.DefaultCellStyle.Clone();
			style.ApplyStyle(column.DefaultCellStyle);
			return style;
		}

		/// <summary>
		/// Resets all paging state, so every print job, including a second one from the same form,
		/// starts at row 0 with the column geometry recomputed. iTotalWidth starts at 20 and then
		/// adds every column's width.
		/// </summary>
		private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
		{
			try
			{
				strFormat = new StringFormat
				{
					Alignment = StringAlignment.Near,
					LineAlignment = StringAlignment.Center,
					Trimming = StringTrimming.EllipsisCharacter
				};
				arrColumnLefts.Clear();
				arrColumnWidths.Clear();
				iCellHeight = 0;
				iRow = 0;
				bFirstPage = true;
				bNewPage = true;
				iTotalWidth = 20;
				foreach (DataGridViewColumn dataGridViewColumn in DataGridView1.Columns)
				{
					iTotalWidth = dataGridViewColumn.Width + iTotalWidth;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Only hides the panel. The next MostrarConfiguracion call may then preset the destination
		/// radio buttons again.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			panel1.Visible = false;
		}

		private void btnEnviarMail_Click(object sender, EventArgs e)
		{
			// The status text written by MostrarPedidos decides whether to warn about resending.
			// With no order selected, or none in the list, nothing is sent.
			if (dataGridView2.SelectedCells.Count > 1 && dataGridView2.SelectedCells[1].Value.ToString() != "")
			{
				// The status comes from column 1 of the current row, as written by MostrarPedidos.
				// Only the exact text ENVIADO triggers the resend question.
				string estado = Convert.ToString(dataGridView2.Rows[dataGridView2.CurrentCell.RowIndex].Cells[1].Value);
				if (estado == "ENVIADO")
				{
					if (MessageBox.Show("Este correo ya ha sido ENVIADO,desea reenviarlo nuevamente?", "AVISO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// The wait form stays up around EnviarEmail, which also shows and hides it
						// itself. The list reload afterwards brings in the ENVIADO status.
						frmBuscar.Show();
						Application.DoEvents();
						EnviarEmail();
						frmBuscar.Hide();
						MostrarPedidos();
						panel1.Visible = false;
					}
					else
					{
						panel1.Visible = false;
					}
				}
				else if (MessageBox.Show("Esta a punto de enviar por email el pedido seleccionado, esta seguro?", "AVISO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					frmBuscar.Show();
					Application.DoEvents();
					EnviarEmail();
					frmBuscar.Hide();
					MostrarPedidos();
					panel1.Visible = false;
				}
				else
				{
					panel1.Visible = false;
				}
			}
		}

		/// <summary>
		/// Hides this form and clears HayInstancia, opens the article form as an MDI child of the
		/// active form, then closes itself. Closing runs frmOrdenPedido_FormClosing, which also
		/// clears InstanciaActiva.
		/// </summary>
		private void btnAgregar_Click(object sender, EventArgs e)
		{
			base.Visible = false;
			HayInstancia = false;
			new frmActualizarArticulos
			{
				MdiParent = ActiveForm
			}.Show();
			Close();
		}

		/// <summary>
		/// Removes the current line from its order after confirmation. The item code, VentaId
		/// (hidden column 7), quantity and name are read from the current row. Deletion goes ahead
		/// only while the order's Numero is below zero. A closed order only gets a notice.
		/// Afterwards only that order's lines are reloaded.
		/// </summary>
		private void btnEliminarItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (DataGridView1.SelectedCells[7].Value.ToString() != "")
				{
					string itemId = Convert.ToString(DataGridView1.Rows[DataGridView1.CurrentCell.RowIndex].Cells[0].Value);
					double ventaId = Convert.ToDouble(DataGridView1.Rows[DataGridView1.CurrentCell.RowIndex].Cells[7].Value);
					double cantidad = Convert.ToDouble(DataGridView1.Rows[DataGridView1.CurrentCell.RowIndex].Cells[3].Value);
					string descripcion = Convert.ToString(DataGridView1.Rows[DataGridView1.CurrentCell.RowIndex].Cells[1].Value);
					if (MessageBox.Show("Esta a punto de eliminar un ítem del pedido, esta seguro?", "AVISO", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						if (catalogo.RetornarVenta(ventaId).Numero < 0m)
						{
							catalogo.EliminarItemVenta(ventaId, itemId, cantidad, descripcion);
							MostrarPedidoAbierto(ventaId);
						}
						else
						{
							MessageBox.Show("No se puede eliminar un articulo de un pedido cerrado...", "ATENCION!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void dataGridView2_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
		}

		/// <summary>
		/// Keeps both grids in step with the selected order. Errors here are ignored, so a change
		/// with no usable row, such as while MostrarPedidos clears and refills the list, shows no
		/// message.
		/// </summary>
		private void dataGridView2_CurrentCellChanged(object sender, EventArgs e)
		{
			try
			{
				if (dataGridView2.SelectedCells[3].Value.ToString() != "")
				{
					double ventaId = Convert.ToDouble(dataGridView2.Rows[dataGridView2.CurrentCell.RowIndex].Cells[3].Value);
					MostrarPedidoAbierto(ventaId);
					MostrarPedidoaEnviar(ventaId);
				}
			}
			catch (Exception)
			{
			}
		}

		private void btnVarios_Click(object sender, EventArgs e)
		{
			try
			{
				string codigo = "0";
				string descripcion = "";
				string cantidad = "1";
				string precio = "1";
				// codigo is always "0" here, so the add dialog always opens. VerPrevia then runs
				// whether or not the dialog was accepted.
				if (codigo != "")
				{
					frmAgregarArticulo frmAgregarArticulo = new frmAgregarArticulo();
					// Starts the add dialog with quantity "1", code "0", an empty description and
					// price "1". The remaining arguments are empty strings.
					frmAgregarArticulo.Parametros(cantidad, codigo, descripcion, precio, "", "", "", "", "", "");
					if (frmAgregarArticulo.ShowDialog() == DialogResult.OK)
					{
						MostrarPedidos();
						MostrarPedidoAbierto();
					}
				}
				VerPrevia();
			}
			catch (Exception)
			{
			}
		}

		private void frmOrdenPedido_Activated(object sender, EventArgs e)
		{
		}

		private void panel2_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// Clears the static markers so that other code stops treating this form as the open
		/// instance.
		/// </summary>
		private void frmOrdenPedido_FormClosing(object sender, FormClosingEventArgs e)
		{
			HayInstancia = false;
			InstanciaActiva = null;
			Close();
		}

		/// <summary>
		/// Centres the send panel horizontally and places it one sixth of the way down. With the
		/// design size of 839×483 and a panel of 267×125, that gives x = (839−267)/2 = 286 and y =
		/// (483−125)/6 = 59. It then records the assembly version for the mail subject, marks this
		/// form as the open instance, and loads the order list and the lines of the open orders.
		/// </summary>
		private void frmPresupuesto_Load(object sender, EventArgs e)
		{
			int x = (Width - panel1.Width) / 2;
			int y = (Height - panel1.Height) / 6;
			curVersion = Assembly.GetExecutingAssembly().GetName().Version;
			panel1.Location = new Point(x, y);
			panel1.Visible = false;
			HayInstancia = true;
			InstanciaActiva = this;
			DataGridView1.AlternatingRowsDefaultCellStyle.BackColor = Color.LightGray;
			DataGridView1.DefaultCellStyle.BackColor = Color.White;
			dataGridView2.AlternatingRowsDefaultCellStyle.BackColor = Color.LightGray;
			dataGridView2.DefaultCellStyle.BackColor = Color.White;
			MostrarPedidos();
			MostrarPedidoAbierto();
		}

		/// <summary>
		/// Disposes the designer's component container when there is one, then lets Form release
		/// the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. label1–3 and label5–7 are hidden value holders filled by
		/// MostrarConfiguracion, and label5–7 sit above the top of their group box. panel1 is the
		/// destination chooser, with radioButton1 checked by default. dataGridView3 is never
		/// visible; it only feeds the mail body. The handlers for the print document, the buttons,
		/// dataGridView2 and the form are all wired here.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPresupuesto));
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
			printDocument1 = new PrintDocument();
			panel2 = new Panel();
			label3 = new Label();
			button1 = new Button();
			btnCerrar = new Button();
			btnMail = new Button();
			btnAgregar = new Button();
			btnObservaciones = new Button();
			btnEliminarItem = new Button();
			btnVarios = new Button();
			panel3 = new Panel();
			groupBox1 = new GroupBox();
			panel1 = new Panel();
			groupBox5 = new GroupBox();
			button3 = new Button();
			radioButton2 = new RadioButton();
			btnEnviarMail = new Button();
			radioButton1 = new RadioButton();
			DataGridView1 = new DataGridView();
			label2 = new Label();
			label1 = new Label();
			panel5 = new Panel();
			groupBox2 = new GroupBox();
			groupBox3 = new GroupBox();
			dataGridView2 = new DataGridView();
			dataGridView3 = new DataGridView();
			label7 = new Label();
			label6 = new Label();
			label5 = new Label();
			panel2.SuspendLayout();
			panel3.SuspendLayout();
			groupBox1.SuspendLayout();
			panel1.SuspendLayout();
			groupBox5.SuspendLayout();
			((ISupportInitialize)DataGridView1).BeginInit();
			panel5.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox3.SuspendLayout();
			((ISupportInitialize)dataGridView2).BeginInit();
			((ISupportInitialize)dataGridView3).BeginInit();
			SuspendLayout();
			printDocument1.BeginPrint += printDocument1_BeginPrint;
			printDocument1.PrintPage += printDocument1_PrintPage;
			panel2.BackColor = Color.Transparent;
			panel2.Controls.Add(label3);
			panel2.Controls.Add(button1);
			panel2.Controls.Add(btnCerrar);
			panel2.Controls.Add(btnMail);
			panel2.Controls.Add(btnAgregar);
			panel2.Controls.Add(btnObservaciones);
			panel2.Controls.Add(btnEliminarItem);
			panel2.Controls.Add(btnVarios);
			panel2.Dock = DockStyle.Top;
			panel2.Location = new Point(2, 6);
			panel2.Name = "panel2";
			panel2.Size = new Size(835, 100);
			panel2.TabIndex = 7;
			panel2.Paint += panel2_Paint;
			label3.AutoSize = true;
			label3.Location = new Point(645, 57);
			label3.Name = "label3";
			label3.Size = new Size(35, 13);
			label3.TabIndex = 21;
			label3.Text = "label3";
			label3.Visible = false;
			button1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			button1.BackColor = Color.White;
			button1.BackgroundImageLayout = ImageLayout.Stretch;
			button1.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			button1.Image = (Image)resources.GetObject("button1.Image");
			button1.ImageAlign = ContentAlignment.MiddleLeft;
			button1.Location = new Point(236, 51);
			button1.Name = "button1";
			button1.Size = new Size(115, 38);
			button1.TabIndex = 20;
			button1.Text = "Imprimir";
			button1.TextAlign = ContentAlignment.MiddleRight;
			button1.UseVisualStyleBackColor = false;
			button1.Click += button1_Click;
			btnCerrar.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			btnCerrar.BackColor = Color.White;
			btnCerrar.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			btnCerrar.Image = (Image)resources.GetObject("btnCerrar.Image");
			btnCerrar.ImageAlign = ContentAlignment.MiddleLeft;
			btnCerrar.Location = new Point(531, 46);
			btnCerrar.Name = "btnCerrar";
			btnCerrar.Size = new Size(115, 43);
			btnCerrar.TabIndex = 17;
			btnCerrar.Text = "Cerrar Pedido";
			btnCerrar.TextAlign = ContentAlignment.MiddleRight;
			btnCerrar.UseVisualStyleBackColor = false;
			btnCerrar.Visible = false;
			btnCerrar.Click += btnCerrar_Click;
			btnMail.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			btnMail.BackColor = Color.White;
			btnMail.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			btnMail.Image = (Image)resources.GetObject("btnMail.Image");
			btnMail.ImageAlign = ContentAlignment.MiddleLeft;
			btnMail.Location = new Point(121, 8);
			btnMail.Name = "btnMail";
			btnMail.Size = new Size(115, 38);
			btnMail.TabIndex = 19;
			btnMail.Text = "Enviar x eMail";
			btnMail.TextAlign = ContentAlignment.MiddleRight;
			btnMail.UseVisualStyleBackColor = false;
			btnMail.Click += btnMail_Click;
			btnAgregar.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			btnAgregar.BackColor = Color.White;
			btnAgregar.BackgroundImageLayout = ImageLayout.Stretch;
			btnAgregar.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			btnAgregar.Image = Resources.buscar2;
			btnAgregar.ImageAlign = ContentAlignment.MiddleLeft;
			btnAgregar.Location = new Point(6, 51);
			btnAgregar.Name = "btnAgregar";
			btnAgregar.Size = new Size(115, 38);
			btnAgregar.TabIndex = 14;
			btnAgregar.Text = "Agregar Item";
			btnAgregar.TextAlign = ContentAlignment.MiddleRight;
			btnAgregar.UseVisualStyleBackColor = false;
			btnAgregar.Click += btnAgregar_Click;
			btnObservaciones.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			btnObservaciones.BackColor = Color.White;
			btnObservaciones.BackgroundImageLayout = ImageLayout.Stretch;
			btnObservaciones.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			btnObservaciones.Image = (Image)resources.GetObject("btnObservaciones.Image");
			btnObservaciones.ImageAlign = ContentAlignment.MiddleLeft;
			btnObservaciones.Location = new Point(416, 46);
			btnObservaciones.Name = "btnObservaciones";
			btnObservaciones.Size = new Size(115, 43);
			btnObservaciones.TabIndex = 18;
			btnObservaciones.Text = "Transporte/  \r\nObservaciones";
			btnObservaciones.TextAlign = ContentAlignment.MiddleRight;
			btnObservaciones.UseVisualStyleBackColor = false;
			btnObservaciones.Visible = false;
			btnObservaciones.Click += btnObservaciones_Click;
			btnEliminarItem.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			btnEliminarItem.BackColor = Color.White;
			btnEliminarItem.BackgroundImageLayout = ImageLayout.Stretch;
			btnEliminarItem.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			btnEliminarItem.Image = (Image)resources.GetObject("btnEliminarItem.Image");
			btnEliminarItem.ImageAlign = ContentAlignment.MiddleLeft;
			btnEliminarItem.Location = new Point(6, 8);
			btnEliminarItem.Name = "btnEliminarItem";
			btnEliminarItem.Size = new Size(115, 38);
			btnEliminarItem.TabIndex = 15;
			btnEliminarItem.Text = "Eliminar Item";
			btnEliminarItem.TextAlign = ContentAlignment.MiddleRight;
			btnEliminarItem.UseVisualStyleBackColor = false;
			btnEliminarItem.Click += btnEliminarItem_Click;
			btnVarios.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			btnVarios.BackColor = Color.White;
			btnVarios.BackgroundImageLayout = ImageLayout.Stretch;
			btnVarios.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			btnVarios.Image = Resources.buscar2;
			btnVarios.ImageAlign = ContentAlignment.MiddleLeft;
			btnVarios.Location = new Point(121, 51);
			btnVarios.Name = "btnVarios";
			btnVarios.Size = new Size(115, 38);
			btnVarios.TabIndex = 16;
			btnVarios.Text = "Agregar Item Desconocido";
			btnVarios.TextAlign = ContentAlignment.MiddleRight;
			btnVarios.UseVisualStyleBackColor = false;
			btnVarios.Click += btnVarios_Click;
			panel3.BackColor = Color.Transparent;
			panel3.Controls.Add(groupBox1);
			panel3.Dock = DockStyle.Fill;
			panel3.Location = new Point(2, 106);
			panel3.Name = "panel3";
			panel3.Size = new Size(835, 375);
			panel3.TabIndex = 36;
			groupBox1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			groupBox1.BackColor = Color.Transparent;
			groupBox1.Controls.Add(panel1);
			groupBox1.Controls.Add(DataGridView1);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(label1);
			groupBox1.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			groupBox1.Location = new Point(0, 0);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(835, 269);
			groupBox1.TabIndex = 35;
			groupBox1.TabStop = false;
			groupBox1.Text = "Detalle del Pedido";
			panel1.BackColor = Color.Silver;
			panel1.BorderStyle = BorderStyle.FixedSingle;
			panel1.Controls.Add(groupBox5);
			panel1.Location = new Point(427, 70);
			panel1.Name = "panel1";
			panel1.Size = new Size(267, 125);
			panel1.TabIndex = 4;
			groupBox5.BackColor = Color.Silver;
			groupBox5.Controls.Add(button3);
			groupBox5.Controls.Add(radioButton2);
			groupBox5.Controls.Add(btnEnviarMail);
			groupBox5.Controls.Add(radioButton1);
			groupBox5.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			groupBox5.Location = new Point(14, 4);
			groupBox5.Name = "groupBox5";
			groupBox5.Size = new Size(244, 116);
			groupBox5.TabIndex = 5;
			groupBox5.TabStop = false;
			groupBox5.Text = "Seleccione Destino del Pedido";
			button3.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			button3.BackColor = Color.White;
			button3.BackgroundImageLayout = ImageLayout.Stretch;
			button3.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			button3.Image = (Image)resources.GetObject("button3.Image");
			button3.ImageAlign = ContentAlignment.MiddleLeft;
			button3.Location = new Point(125, 70);
			button3.Name = "button3";
			button3.Size = new Size(110, 40);
			button3.TabIndex = 5;
			button3.Text = "Cancelar";
			button3.TextAlign = ContentAlignment.MiddleRight;
			button3.UseVisualStyleBackColor = false;
			button3.Click += button3_Click;
			radioButton2.AutoSize = true;
			radioButton2.Location = new Point(7, 48);
			radioButton2.Name = "radioButton2";
			radioButton2.Size = new Size(170, 18);
			radioButton2.TabIndex = 1;
			radioButton2.Text = "Enviar Pedido a M.D.P";
			radioButton2.UseVisualStyleBackColor = true;
			btnEnviarMail.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			btnEnviarMail.BackColor = Color.White;
			btnEnviarMail.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			btnEnviarMail.Image = (Image)resources.GetObject("btnEnviarMail.Image");
			btnEnviarMail.ImageAlign = ContentAlignment.MiddleLeft;
			btnEnviarMail.Location = new Point(7, 70);
			btnEnviarMail.Name = "btnEnviarMail";
			btnEnviarMail.Size = new Size(115, 40);
			btnEnviarMail.TabIndex = 4;
			btnEnviarMail.Text = "Enviar x eMail";
			btnEnviarMail.TextAlign = ContentAlignment.MiddleRight;
			btnEnviarMail.UseVisualStyleBackColor = false;
			btnEnviarMail.Click += btnEnviarMail_Click;
			radioButton1.AutoSize = true;
			radioButton1.Checked = true;
			radioButton1.Location = new Point(7, 25);
			radioButton1.Name = "radioButton1";
			radioButton1.Size = new Size(192, 18);
			radioButton1.TabIndex = 0;
			radioButton1.TabStop = true;
			radioButton1.Text = "Enviar Pedido a Gral Pico";
			radioButton1.UseVisualStyleBackColor = true;
			DataGridView1.AllowUserToAddRows = false;
			DataGridView1.AllowUserToDeleteRows = false;
			dataGridViewCellStyle.SelectionBackColor = Color.Yellow;
			dataGridViewCellStyle.SelectionForeColor = Color.Black;
			DataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
			DataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			DataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			DataGridView1.BackgroundColor = Color.White;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Window;
			dataGridViewCellStyle2.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = Color.Yellow;
			dataGridViewCellStyle2.SelectionForeColor = Color.Black;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
			DataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
			DataGridView1.Dock = DockStyle.Fill;
			DataGridView1.Location = new Point(3, 18);
			DataGridView1.Name = "DataGridView1";
			DataGridView1.ReadOnly = true;
			DataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			DataGridView1.Size = new Size(829, 248);
			DataGridView1.TabIndex = 2;
			label2.AutoSize = true;
			label2.Location = new Point(255, 102);
			label2.Name = "label2";
			label2.Size = new Size(48, 14);
			label2.TabIndex = 4;
			label2.Text = "label2";
			label2.Visible = false;
			label1.AutoSize = true;
			label1.Location = new Point(213, 118);
			label1.Name = "label1";
			label1.Size = new Size(48, 14);
			label1.TabIndex = 3;
			label1.Text = "label1";
			label1.Visible = false;
			panel5.BackColor = Color.Transparent;
			panel5.Controls.Add(groupBox2);
			panel5.Dock = DockStyle.Bottom;
			panel5.Location = new Point(2, 381);
			panel5.Name = "panel5";
			panel5.Size = new Size(835, 100);
			panel5.TabIndex = 37;
			groupBox2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			groupBox2.BackColor = Color.Transparent;
			groupBox2.Controls.Add(groupBox3);
			groupBox2.Controls.Add(label7);
			groupBox2.Controls.Add(label6);
			groupBox2.Controls.Add(label5);
			groupBox2.Dock = DockStyle.Bottom;
			groupBox2.Location = new Point(0, 0);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(835, 100);
			groupBox2.TabIndex = 36;
			groupBox2.TabStop = false;
			groupBox3.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			groupBox3.BackColor = Color.Transparent;
			groupBox3.Controls.Add(dataGridView2);
			groupBox3.Controls.Add(dataGridView3);
			groupBox3.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			groupBox3.Location = new Point(3, 13);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new Size(829, 81);
			groupBox3.TabIndex = 11;
			groupBox3.TabStop = false;
			groupBox3.Text = "Pedidos";
			dataGridView2.AllowUserToAddRows = false;
			dataGridView2.AllowUserToDeleteRows = false;
			dataGridViewCellStyle3.SelectionBackColor = Color.Yellow;
			dataGridViewCellStyle3.SelectionForeColor = Color.Black;
			dataGridView2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
			dataGridView2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			dataGridView2.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			dataGridView2.BackgroundColor = Color.White;
			dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = SystemColors.Window;
			dataGridViewCellStyle4.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			dataGridViewCellStyle4.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle4.SelectionBackColor = Color.Yellow;
			dataGridViewCellStyle4.SelectionForeColor = Color.Black;
			dataGridViewCellStyle4.WrapMode = DataGridViewTriState.False;
			dataGridView2.DefaultCellStyle = dataGridViewCellStyle4;
			dataGridView2.Dock = DockStyle.Fill;
			dataGridView2.Location = new Point(3, 18);
			dataGridView2.Name = "dataGridView2";
			dataGridView2.ReadOnly = true;
			dataGridView2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGridView2.Size = new Size(823, 60);
			dataGridView2.TabIndex = 3;
			dataGridView2.CurrentCellChanged += dataGridView2_CurrentCellChanged;
			dataGridView2.Click += dataGridView2_Click;
			dataGridView3.AllowUserToAddRows = false;
			dataGridView3.AllowUserToDeleteRows = false;
			dataGridViewCellStyle5.SelectionBackColor = Color.Yellow;
			dataGridViewCellStyle5.SelectionForeColor = Color.Black;
			dataGridView3.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
			dataGridView3.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			dataGridView3.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			dataGridView3.BackgroundColor = Color.White;
			dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle6.BackColor = SystemColors.Window;
			dataGridViewCellStyle6.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			dataGridViewCellStyle6.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle6.SelectionBackColor = Color.Yellow;
			dataGridViewCellStyle6.SelectionForeColor = Color.Black;
			dataGridViewCellStyle6.WrapMode = DataGridViewTriState.False;
			dataGridView3.DefaultCellStyle = dataGridViewCellStyle6;
			dataGridView3.Location = new Point(6, 21);
			dataGridView3.Name = "dataGridView3";
			dataGridView3.ReadOnly = true;
			dataGridView3.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGridView3.Size = new Size(617, 97);
			dataGridView3.TabIndex = 5;
			dataGridView3.Visible = false;
			label7.Anchor = AnchorStyles.Right;
			label7.AutoSize = true;
			label7.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label7.Location = new Point(807, -32);
			label7.Name = "label7";
			label7.Size = new Size(25, 14);
			label7.TabIndex = 10;
			label7.Text = "iva";
			label6.Anchor = AnchorStyles.Right;
			label6.AutoSize = true;
			label6.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label6.Location = new Point(762, -32);
			label6.Name = "label6";
			label6.Size = new Size(28, 14);
			label6.TabIndex = 9;
			label6.Text = "dt2";
			label5.Anchor = AnchorStyles.Right;
			label5.AutoSize = true;
			label5.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label5.Location = new Point(728, -32);
			label5.Name = "label5";
			label5.Size = new Size(28, 14);
			label5.TabIndex = 8;
			label5.Text = "dt1";
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.DarkSlateGray;
			ClientSize = new Size(839, 483);
			Controls.Add(panel5);
			Controls.Add(panel3);
			Controls.Add(panel2);
			DoubleBuffered = true;
			Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.None;
			Name = "frmPresupuesto";
			Padding = new Padding(2, 6, 2, 2);
			Text = "Pedidos a EvveliaRepuestos SRL";
			WindowState = FormWindowState.Maximized;
			Activated += frmOrdenPedido_Activated;
			FormClosing += frmOrdenPedido_FormClosing;
			Load += frmPresupuesto_Load;
			Leave += frmOrdenPedido_Leave;
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			panel3.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			panel1.ResumeLayout(false);
			groupBox5.ResumeLayout(false);
			groupBox5.PerformLayout();
			((ISupportInitialize)DataGridView1).EndInit();
			panel5.ResumeLayout(false);
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			groupBox3.ResumeLayout(false);
			((ISupportInitialize)dataGridView2).EndInit();
			((ISupportInitialize)dataGridView3).EndInit();
			ResumeLayout(false);
		}

		/// <summary>
		/// Created in BeginPrint and shared by every header and cell DrawString call: left-aligned,
		/// vertically centred and trimmed with an ellipsis.
		/// </summary>
		private StringFormat strFormat;

		/// <summary>
		/// Left edge of each column on the printed page, by column position, filled once on the
		/// first page and reused on later pages.
		/// </summary>
		private ArrayList arrColumnLefts = new ArrayList();

		/// <summary>
		/// Printed width of each column, by position, parallel to arrColumnLefts.
		/// </summary>
		private ArrayList arrColumnWidths = new ArrayList();

		/// <summary>
		/// Height of the row being printed, the grid row's height plus 5.
		/// </summary>
		private int iCellHeight = 0;

		/// <summary>
		/// 20 plus the sum of the grid's column widths, set in BeginPrint and used to scale the
		/// columns to the page.
		/// </summary>
		private int iTotalWidth = 0;

		/// <summary>
		/// Index of the next row to print. It persists between PrintPage calls so that each page
		/// continues where the previous one stopped.
		/// </summary>
		private int iRow = 0;

		/// <summary>
		/// True only until the first page break, while the column geometry still has to be
		/// computed.
		/// </summary>
		private bool bFirstPage = false;

		/// <summary>
		/// True when the next row printed starts a page that still needs its title and header row.
		/// </summary>
		private bool bNewPage = false;

		/// <summary>
		/// Height of the printed header row, measured on the first page.
		/// </summary>
		private int iHeaderHeight = 0;

		/// <summary>
		/// Settings dialog, created once and shown modally when a required company field is empty.
		/// </summary>
		private frmConfiguracion frmconfig = new frmConfiguracion();

		/// <summary>
		/// Wait form, created once and shown or hidden around sending.
		/// </summary>
		private frmBuscando frmBuscar = new frmBuscando();

		/// <summary>
		/// Message form, created once and used to show the notice after a successful send.
		/// </summary>
		private frmMensaje Mensaje = new frmMensaje();

		/// <summary>
		/// Order operations used by this form: fetching, closing, editing observations, marking as
		/// sent and deleting lines.
		/// </summary>
		private CatalogoVentasPedidos catalogo = new CatalogoVentasPedidos();

		/// <summary>
		/// Query helper used for the brand discount and profitability lookups.
		/// </summary>
		private BaseDeDatos objBD = new BaseDeDatos();

		private string datoS;

		private BindingSource bs = new BindingSource();

		/// <summary>
		/// The most recent observations entered on this form. It is empty until one is saved and
		/// goes into every later mail body.
		/// </summary>
		private string strObservaciones = "";

		/// <summary>
		/// The order most recently fetched by a handler, reused for its next catalogo call.
		/// </summary>
		private Venta mVenta = null;

		private IContainer components = null;

		/// <summary>
		/// Set to true in Load and back to false on closing or when the add-item screen is opened.
		/// </summary>
		public static bool HayInstancia;

		/// <summary>
		/// This form while it is open, or null after it closes.
		/// </summary>
		public static frmPresupuesto InstanciaActiva;

		/// <summary>
		/// Executing assembly's version, read in Load and shown in the mail subject and heading.
		/// </summary>
		private Version curVersion;

		private PrintDocument printDocument1;

		private Panel panel2;

		private Button button1;

		private Button btnCerrar;

		private Button btnMail;

		private Button btnAgregar;

		private Button btnObservaciones;

		private Button btnEliminarItem;

		private Button btnVarios;

		private Panel panel3;

		private GroupBox groupBox1;

		private Panel panel1;

		private GroupBox groupBox5;

		private Button button3;

		private RadioButton radioButton2;

		private Button btnEnviarMail;

		private RadioButton radioButton1;

		private DataGridView DataGridView1;

		private Label label2;

		private Label label1;

		private Panel panel5;

		private GroupBox groupBox2;

		private GroupBox groupBox3;

		private DataGridView dataGridView2;

		private DataGridView dataGridView3;

		private Label label7;

		private Label label6;

		private Label label5;

		private Label label3;
	}
}
