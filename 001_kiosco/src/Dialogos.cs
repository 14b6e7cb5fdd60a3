using System;
using System.Drawing;
using System.Windows.Forms;
using Kiosco.Negocios;

namespace kiosco
{
    /// <summary>Common layout of the small dialogs: labelled fields, then OK and Cancel.</summary>
    public class frmDialogo : Form
    {
        protected Button btnAceptar = new Button { Text = "Aceptar", DialogResult = DialogResult.OK };
        protected Button btnCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
        private int y = 12;

        public frmDialogo(string titulo)
        {
            Text = titulo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            AcceptButton = btnAceptar;
            CancelButton = btnCancelar;
        }

        protected T Campo<T>(string etiqueta, T control, int alto = 22) where T : Control
        {
            Controls.Add(new Label { Text = etiqueta, Location = new Point(12, y + 3), AutoSize = true });
            control.Location = new Point(150, y);
            control.Size = new Size(260, alto);
            Controls.Add(control);
            y += alto + 10;
            return control;
        }

        protected void Botones(bool cancelar = true)
        {
            btnAceptar.Location = new Point(cancelar ? 254 : 335, y + 6);
            btnCancelar.Location = new Point(335, y + 6);
            Controls.Add(btnAceptar);
            if (cancelar)
                Controls.Add(btnCancelar);
            ClientSize = new Size(422, y + 40);
        }
    }

    /// <summary>Notes (txtDescripcion) and transport (textBox1) of an order.</summary>
    public class frmObservaciones : frmDialogo
    {
        public TextBox txtDescripcion;
        public TextBox textBox1;

        public frmObservaciones() : base("Observaciones / Transporte")
        {
            txtDescripcion = Campo("Observaciones", new TextBox { Multiline = true }, 60);
            textBox1 = Campo("Transporte", new TextBox());
            Botones();
        }
    }

    /// <summary>A small window saying that work is in progress.</summary>
    public class frmBuscando : Form
    {
        public frmBuscando()
        {
            Text = "Procesando";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(260, 60);
            Controls.Add(new Label { Text = "Procesando, espere por favor...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }

    /// <summary>A message (txtMensaje) and an OK button.</summary>
    public class frmMensaje : frmDialogo
    {
        public TextBox txtMensaje;

        public frmMensaje() : base("Mensaje")
        {
            txtMensaje = Campo("", new TextBox { Multiline = true, ReadOnly = true }, 80);
            Botones(cancelar: false);
        }
    }

    /// <summary>The configuration screen: the company's name, e-mail and client number.</summary>
    public class frmConfiguracion : frmDialogo
    {
        private TextBox txtRazonSocial;
        private TextBox txtEmail;
        private TextBox txtCliente;
        private N_Empresas empresas = new N_Empresas();

        public frmConfiguracion() : base("Configuración")
        {
            txtRazonSocial = Campo("Nombre", new TextBox());
            txtEmail = Campo("Email", new TextBox());
            txtCliente = Campo("Nro de Cliente", new TextBox());
            Botones();
            btnAceptar.Click += (s, e) => empresas.GuardarDatos(txtRazonSocial.Text, txtEmail.Text, txtCliente.Text);
        }

        /// <summary>Reads the saved data each time the screen is shown.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                foreach (var empresa in empresas.GetFirst())
                {
                    txtRazonSocial.Text = empresa.RazonSocial;
                    txtEmail.Text = empresa.Fantasia;
                    txtCliente.Text = empresa.Cuit;
                }
            }
        }
    }

    /// <summary>
    /// Adds to the open order an item that is not in the catalogue: the user enters its
    /// description, quantity and price.
    /// </summary>
    public class frmAgregarArticulo : frmDialogo
    {
        private TextBox txtCodigo;
        private TextBox txtDescripcion;
        private TextBox txtCantidad;
        private TextBox txtPrecio;
        private CatalogoVentasPedidos catalogo = new CatalogoVentasPedidos();

        public frmAgregarArticulo() : base("Agregar Item Desconocido")
        {
            txtCodigo = Campo("Código", new TextBox { ReadOnly = true });
            txtDescripcion = Campo("Descripción", new TextBox());
            txtCantidad = Campo("Cantidad", new TextBox());
            txtPrecio = Campo("Precio", new TextBox());
            Botones();
            btnAceptar.DialogResult = DialogResult.None;
            btnAceptar.Click += btnAceptar_Click;
        }

        /// <summary>
        /// Prefills the fields. An item outside the catalogue has only a code, a description, a
        /// quantity and a price; the brand, category, barcode, supplier, location and notes of the
        /// catalogue's article form have no field here.
        /// </summary>
        public void Parametros(string cantidad, string codigo, string descripcion, string precio, string marca,
            string rubro, string codigoBarra, string proveedor, string ubicacion, string observaciones)
        {
            txtCantidad.Text = cantidad;
            txtCodigo.Text = codigo;
            txtDescripcion.Text = descripcion;
            txtPrecio.Text = precio;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            double cantidad, precio;
            if (txtDescripcion.Text.Trim() == "" || !double.TryParse(txtCantidad.Text, out cantidad) || cantidad <= 0 || !double.TryParse(txtPrecio.Text, out precio))
            {
                MessageBox.Show("Complete la descripción, la cantidad y el precio...", "ATENCIÓN!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            catalogo.AgregarItemVenta(txtCodigo.Text, txtDescripcion.Text.Trim(), cantidad, precio);
            DialogResult = DialogResult.OK;
        }
    }
}
