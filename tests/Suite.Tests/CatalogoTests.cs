/*
 * Drives the kiosco catalogue's forms end to end against three SQLite files, rebuilt for every
 * test. The constructor creates the folders, then runs the part's schema script followed by Datos
 * on one in-memory connection, whose ATTACH statements write into the files on disk. Abrir opens
 * the orders screen through the main window kept in principal. The tests read grids, dialogs and
 * direct database counts back to check what the screens did. Dispose closes every open form so
 * windows from one test don't reach the next.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Kiosco.Negocios;
using kiosco;
using Xunit;
using static Suite.Tests.Pantalla;

namespace Suite.Tests
{
    public partial class CatalogoTests : IDisposable
    {
        /// <summary>
        /// Alias c holds brands and articles, e the company row and brand discounts, and p the
        /// orders and their lines. The UPDATE only changes rows the schema script already put in
        /// EMPRESAS. Order 3's second line uses article '0', which matches no ARTICULOS row, so it
        /// gets no brand discount.
        /// </summary>
        const string Datos = @"
            ATTACH 'EvveliaRepuestos/saasroncal.sqlite' AS c; ATTACH 'EvveliaEnvios/EvveliaRepuestos.sqlite' AS p;
            ATTACH 'EvveliaPedidosv2/EvveliaRepuestos.sqlite' AS e;
            INSERT INTO c.MARCAS VALUES ('7', 'BOSCH'), ('9', 'SKF');
            INSERT INTO c.ARTICULOS (CODIGOPARTICULAR, NOMBRE, MARCAID, PRECIO) VALUES
                ('B100', 'BUJIA PLATINO', '7', 1000), ('S200', 'RULEMAN RUEDA', '9', 2500), ('S201', 'RULEMAN CAJA', '9', 1800);
            UPDATE e.EMPRESAS SET DTO1 = 10, DTO2 = 5, RAZONSOCIAL = 'Repuestos Sur', FANTASIA = 'compras@sur.example', CUIT = '4711';
            INSERT INTO e.MARCASDESCUENTOS VALUES ('7', 20);
            INSERT INTO p.VENTASPEDIDOS VALUES (1, '2026-12-01 10:00:00', 0, 'urgente', 1), (2, '2026-12-05 11:00:00', 9, 'enviado', 2),
                (3, '2026-12-10 09:30:00', NULL, '', -1);
            INSERT INTO p.VENTASPEDIDOSRENGLONES (VENTAID, ARTICULOID, NOMBRE, CANTIDAD, PRECIO) VALUES
                (1, 'S200', 'RULEMAN RUEDA', 1, 2500), (2, 'S201', 'RULEMAN CAJA', 3, 1800), (3, 'B100', 'BUJIA PLATINO', 2, 1000), (3, '0', 'FILTRO RARO', 1, 300);";

        /// <summary>
        /// Created by the first Abrir in a test; later calls reuse it through its Pedidos menu
        /// item.
        /// </summary>
        frmPrincipal principal;

        /// <summary>The three databases, made from the part's schema.sql, with orders 1 (closed), 2 (sent) and 3 (open).</summary>
        public CatalogoTests()
        {
            foreach (var folder in new[] { "/EvveliaRepuestos", "/EvveliaEnvios", "/EvveliaPedidosv2" })
                WindowsPc.Folder(folder);
            // The ATTACH paths are relative, so the current directory must be the root before any
            // script runs.
            Directory.SetCurrentDirectory("/");
            // Schema and data run as one script on one connection, so the aliases attached in
            // Datos stay valid for every statement after them.
            Sql(File.ReadAllText(Path.Combine(WindowsPc.Build("001_kiosco"), "schema.sql")) + Datos);
            // Abrir waits for this flag to turn true, so a value left over from an earlier test
            // would end its wait too early.
            frmPresupuesto.HayInstancia = false;
        }

        public void Dispose()
        {
            // ToList copies the collection first, because closing a form removes it from OpenForms
            // while it is being enumerated.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            // Processes the pending close messages before the next test's constructor runs.
            Application.DoEvents();
        }

        /// <summary>
        /// The in-memory database is thrown away on dispose, so a script only reaches the files
        /// through its own ATTACH prefix, as each caller adds.
        /// </summary>
        static object Sql(string sql)
        {
            using (var conn = new SQLiteConnection("Data Source=:memory:"))
            {
                conn.Open();
                using (var command = new SQLiteCommand(sql, conn))
                    return command.ExecuteScalar();
            }
        }

        static long Lineas(int venta)
        {
            // Counts the lines straight from the file rather than the grid; SQLite's COUNT(*)
            // comes back as a long, hence the cast.
            return (long)Sql("ATTACH 'EvveliaEnvios/EvveliaRepuestos.sqlite' AS p; SELECT COUNT(*) FROM p.VENTASPEDIDOSRENGLONES WHERE VENTAID = " + venta);
        }

        /// <summary>Starts the catalogue's main window, which opens the orders screen.</summary>
        frmPresupuesto Abrir()
        {
            // Pump keeps processing messages until the orders screen reports an instance, and only
            // then is InstanciaActiva read.
            Answer(() =>
            {
                if (principal == null)
                {
                    principal = new frmPrincipal();
                    principal.Show();
                }
                else
                    principal.MainMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == "Pedidos").PerformClick();
                Pump(() => frmPresupuesto.HayInstancia);
            });
            return frmPresupuesto.InstanciaActiva;
        }

        /// <summary>
        /// DataGridView1 holds the selected order's lines, and dataGridView2 lists the orders.
        /// </summary>
        static DataGridView Detalle(frmPresupuesto f) { return Get<DataGridView>(f, "DataGridView1"); }
        static DataGridView Pedidos(frmPresupuesto f) { return Get<DataGridView>(f, "dataGridView2"); }

        [Fact]
        public void OpenShowsTheOrdersNewestFirstAndTheOpenOrdersLinesWithTheirPurchasePrice()
        {
            var pedidos = Abrir();

            // The list is newest first, so row 0 is order 3, the open order, whose lines the
            // detail grid shows.
            Assert.Equal(new[] { "10/12/2026 09:30:00", "05/12/2026 11:00:00", "01/12/2026 10:00:00" }, Column(Pedidos(pedidos), 0));
            Assert.Equal(new[] { "ABIERTO", "ENVIADO", "CERRADO" }, Column(Pedidos(pedidos), 1));
            Assert.Equal(new[] { "", "enviado", "urgente" }, Column(Pedidos(pedidos), 2));
            // The purchase prices checked next work out as 2000 × 0.90 × 0.95 × 0.80 = 1368 and
            // 300 × 0.90 × 0.95 = 256.5.
            Assert.Equal(new[] { "BUJIA PLATINO", "FILTRO RARO" }, Column(Detalle(pedidos), 1));
            // 2 x 1000, less Dto1 10% and Dto2 5%, less BOSCH's 20%; FILTRO RARO has no brand.
            Assert.Equal(new[] { "1368", "256.5" }, Column(Detalle(pedidos), 6));
            Assert.Equal(Color.DarkSlateGray, pedidos.BackColor);
            Assert.Same(principal, pedidos.MdiParent);
        }

        [Fact]
        public void SelectingAnOrderShowsItsLinesAndLeavesNoDatabaseOpen()
        {
            var pedidos = Abrir();
            // Row 2 of the newest-first list is order 1, and moving the current cell reloads the
            // detail grid with its single line.
            Pedidos(pedidos).CurrentCell = Pedidos(pedidos).Rows[2].Cells[0];

            Assert.Equal(new[] { "RULEMAN RUEDA" }, Column(Detalle(pedidos), 1));
            // Loading the list and the order leaves no database file open.
            Assert.DoesNotContain(".sqlite", Salida("ls", "-l /proc/" + System.Diagnostics.Process.GetCurrentProcess().Id + "/fd"));
        }

        [Fact]
        public void EliminarItemDeletesTheLineOfAnOpenOrderOnlyAfterYesAndNeverOfAClosedOne()
        {
            var pedidos = Abrir();
            var eliminar = Get<Button>(pedidos, "btnEliminarItem");
            // Row 1 of the detail grid is FILTRO RARO, order 3's second line.
            Detalle(pedidos).CurrentCell = Detalle(pedidos).Rows[1].Cells[0];

            // Answering No must keep both lines; Lineas checks the file, not the grid.
            Answer(eliminar.PerformClick, Press("No"));
            Assert.Equal(2, Lineas(3));
            Answer(eliminar.PerformClick, Press("Yes"));
            Assert.Equal(1, Lineas(3));
            Assert.Equal(new[] { "BUJIA PLATINO" }, Column(Detalle(pedidos), 1));

            // Switches to order 1, which is closed: the delete is confirmed, then refused with the
            // second window's message, and the order keeps its line.
            Pedidos(pedidos).CurrentCell = Pedidos(pedidos).Rows[2].Cells[0];
            var mensajes = Answer(eliminar.PerformClick, Press("Yes"), Press("OK"));
            Assert.Equal("No se puede eliminar un articulo de un pedido cerrado...", mensajes[1]);
            Assert.Equal(1, Lineas(1));
        }

        [Fact]
        public void AgregarItemDesconocidoAddsTheItemToTheOpenOrder()
        {
            var pedidos = Abrir();

            // btnVarios opens a dialog for an item outside the catalogue; the callback fills in
            // its fields and accepts it.
            Answer(Get<Button>(pedidos, "btnVarios").PerformClick, dialogo =>
            {
                Get<TextBox>(dialogo, "txtDescripcion").Text = "AMORTIGUADOR X";
                Get<TextBox>(dialogo, "txtCantidad").Text = "2";
                Get<TextBox>(dialogo, "txtPrecio").Text = "500";
                Press("Aceptar")(dialogo);
            });

            // The new item becomes order 3's third line, and the order stays open.
            Assert.Equal(3, Lineas(3));
            Assert.Contains("AMORTIGUADOR X", Column(Detalle(pedidos), 1));
            Assert.Equal("ABIERTO", Column(Pedidos(pedidos), 1)[0]);
        }

        [Fact]
        public void AgregarItemOpensTheArticleSearchAndItsArticleIsInTheOpenOrderOnReopening()
        {
            var pedidos = Abrir();
            Click(Get<Button>(pedidos, "btnAgregar"));
            Pump(() => Application.OpenForms.OfType<frmActualizarArticulos>().Any());
            var articulos = Application.OpenForms.OfType<frmActualizarArticulos>().Single();

            // Adding from the catalogue closes and disposes the orders screen, clears its flag and
            // opens the article search under the same MDI parent.
            Assert.False(frmPresupuesto.HayInstancia);
            Assert.True(pedidos.IsDisposed);
            Assert.Same(principal, articulos.MdiParent);
            var grilla = articulos.Controls.OfType<DataGridView>().Single();
            // The lowercase filter matches the uppercase name RULEMAN CAJA, so the match ignores
            // case; column 2 shows the brand description taken from MARCAS.
            articulos.Filtrar("caja");
            Assert.Equal(new[] { "S201" }, Column(grilla, 0));
            Assert.Equal("SKF", Column(grilla, 2)[0]);
            articulos.AgregarSeleccionado();

            // Abrir now goes through the menu, since principal already exists.
            Assert.Contains("RULEMAN CAJA", Column(Detalle(Abrir()), 1));
        }

        [Fact]
        public void TheConfigurationScreenSavesWhatTheOrdersScreenReadsBack()
        {
            // The dialog first shows RAZONSOCIAL as Datos set it; the values saved here must come
            // back on the orders screen's three labels.
            Answer(() => new frmConfiguracion().ShowDialog(), config =>
            {
                Assert.Equal("Repuestos Sur", Get<TextBox>(config, "txtRazonSocial").Text);
                Get<TextBox>(config, "txtRazonSocial").Text = "Repuestos Norte";
                Get<TextBox>(config, "txtEmail").Text = "norte@correo.example";
                Get<TextBox>(config, "txtCliente").Text = "815";
                Press("Aceptar")(config);
            });

            var pedidos = Abrir();
            Assert.Equal(new[] { "Repuestos Norte", "norte@correo.example", "815" },
                new[] { "label1", "label2", "label3" }.Select(label => Get<Label>(pedidos, label).Text));
        }

        [Fact]
        public void OrdersOpenWithANegativeNumberAndCloseWithTheNextNumberFromOne()
        {
            // With the order table empty, numbering starts from scratch.
            Sql("ATTACH 'EvveliaEnvios/EvveliaRepuestos.sqlite' AS p; DELETE FROM p.VENTASPEDIDOS");
            var catalogo = new CatalogoVentasPedidos();

            // Without an argument it returns the open order's id, and calling it again returns the
            // same id while that order stays open.
            double abierta = catalogo.RetornarVenta();
            Assert.Equal(abierta, catalogo.RetornarVenta());
            var venta = catalogo.RetornarVenta(abierta);
            // An open order has a negative number; finishing it gives the next number from 1, so
            // the first finished order is 1 and the next is 2.
            Assert.True(venta.Numero < 0m);
            catalogo.FinalizarVenta(venta);
            Assert.Equal(1m, catalogo.RetornarVenta(abierta).Numero);

            // Once the first order is finished, the next call opens a different one.
            double siguiente = catalogo.RetornarVenta();
            Assert.NotEqual(abierta, siguiente);
            catalogo.FinalizarVenta(catalogo.RetornarVenta(siguiente));
            Assert.Equal(2m, catalogo.RetornarVenta(siguiente).Numero);
        }
    }
}
