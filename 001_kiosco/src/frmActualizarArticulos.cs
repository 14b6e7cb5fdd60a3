using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Kiosco.Negocios;
using Mayo.Negocios;

namespace kiosco
{
    /// <summary>
    /// The article search: the articles of the main database with their brand, filtered by the
    /// text typed; "Agregar al Pedido" adds the chosen one to the open order.
    /// </summary>
    public class frmActualizarArticulos : Form
    {
        private TextBox txtBuscar = new TextBox { Location = new Point(70, 10), Width = 300 };
        private NumericUpDown numCantidad = new NumericUpDown { Location = new Point(450, 10), Width = 60, Minimum = 1, Maximum = 9999, Value = 1 };
        private Button btnAgregar = new Button { Text = "Agregar al Pedido", Location = new Point(520, 8), Width = 130 };
        private Label lblEstado = new Label { Location = new Point(660, 13), AutoSize = true };
        private DataGridView dgvArticulos = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = Color.White,
        };
        private BindingSource bs = new BindingSource();
        private BaseDeDatos objBD = new BaseDeDatos();
        private CatalogoVentasPedidos catalogo = new CatalogoVentasPedidos();

        public frmActualizarArticulos()
        {
            Text = "Artículos";
            WindowState = FormWindowState.Maximized;
            var panel = new Panel { Dock = DockStyle.Top, Height = 40 };
            panel.Controls.AddRange(new Control[] { new Label { Text = "Buscar", Location = new Point(12, 13), AutoSize = true }, txtBuscar,
                new Label { Text = "Cant.", Location = new Point(405, 13), AutoSize = true }, numCantidad, btnAgregar, lblEstado });
            Controls.Add(dgvArticulos);
            Controls.Add(panel);
            Load += (s, e) =>
            {
                bs.DataSource = objBD.GetDTLite("SELECT a.CODIGOPARTICULAR AS Codigo, a.NOMBRE AS Nombre, m.DESCRIPCION AS Marca, a.PRECIO AS Precio FROM ARTICULOS a LEFT JOIN MARCAS m ON m.CODIGOMARCA = a.MARCAID ORDER BY a.NOMBRE");
                dgvArticulos.DataSource = bs;
            };
            txtBuscar.TextChanged += (s, e) => Filtrar(txtBuscar.Text);
            btnAgregar.Click += (s, e) => AgregarSeleccionado();
        }

        /// <summary>Keeps the articles whose code, name or brand holds the text.</summary>
        public void Filtrar(string texto)
        {
            string valor = "";
            foreach (char c in texto)
                valor += c == '\'' ? "''" : "*%[]".IndexOf(c) >= 0 ? "[" + c + "]" : c.ToString();
            bs.Filter = texto == "" ? null : string.Format("Codigo LIKE '%{0}%' OR Nombre LIKE '%{0}%' OR Marca LIKE '%{0}%'", valor);
        }

        public void AgregarSeleccionado()
        {
            if (dgvArticulos.CurrentRow == null)
                return;
            DataRowView articulo = (DataRowView)dgvArticulos.CurrentRow.DataBoundItem;
            catalogo.AgregarItemVenta(Convert.ToString(articulo["Codigo"]), Convert.ToString(articulo["Nombre"]),
                (double)numCantidad.Value, articulo["Precio"] == DBNull.Value ? 0 : Convert.ToDouble(articulo["Precio"]));
            lblEstado.Text = "Agregado al pedido: " + articulo["Nombre"];
        }
    }
}
