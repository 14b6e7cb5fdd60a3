/*
 * Extends CatalogoTests with sending an order by e-mail and printing it. Mail sent lands as .eml
 * files in the folder named by WINPC_MAIL. Mensajes reads these in name order, and Decodificar
 * turns each back into readable text. Enviar clears that folder, selects an order, picks a
 * destination and clicks send, answering each window that appears with the callbacks it is given,
 * in order. Printing is checked through the new PDF in /root/PDF, converted to text with
 * pdftotext.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using kiosco;
using Xunit;
using static Suite.Tests.Pantalla;

namespace Suite.Tests
{
    /// <summary>Sending an order by e-mail (the stand-in's mail server) and printing it (its PDF printer).</summary>
    public partial class CatalogoTests
    {
        static readonly string Correo = Environment.GetEnvironmentVariable("WINPC_MAIL");

        static string[] Mensajes()
        {
            // Created on demand, so reading before any mail arrives gives an empty array.
            Directory.CreateDirectory(Correo);
            return Directory.GetFiles(Correo, "*.eml").OrderBy(f => f).Select(File.ReadAllText).ToArray();
        }

        /// <summary>The message with its quoted-printable body decoded (code page 1252).</summary>
        static string Decodificar(string mensaje)
        {
            // Soft line breaks go first, then each =XX becomes one byte read through code page
            // 1252; for example, =F3 becomes ó as in depósito.
            string texto = mensaje.Replace("=\r\n", "");
            return Regex.Replace(texto, "=([0-9A-F]{2})", m => Encoding.GetEncoding(1252).GetString(new[] { Convert.ToByte(m.Groups[1].Value, 16) }));
        }

        /// <summary>Selects the order, opens the destination panel and clicks "Enviar x eMail", answering the windows.</summary>
        string[] Enviar(int pedido, bool mdp, params Action<Form>[] respuestas)
        {
            foreach (var mensaje in Directory.GetFiles(Correo))
                File.Delete(mensaje);
            var pedidos = Abrir();
            // Selects another row first, so that reaching the requested row is always a change of
            // row; for order row 0 the detour is row 1.
            Pedidos(pedidos).CurrentCell = Pedidos(pedidos).Rows[pedido == 0 ? 1 : 0].Cells[0];
            Pedidos(pedidos).CurrentCell = Pedidos(pedidos).Rows[pedido].Cells[0];
            Get<Button>(pedidos, "btnMail").PerformClick();
            // The destination sets the first Cc address: pedidosmdp for radioButton2 and
            // pedidospico for radioButton1, as the tests below show.
            Get<RadioButton>(pedidos, mdp ? "radioButton2" : "radioButton1").Checked = true;
            // The tests index the returned window texts in the order the windows appeared.
            return Answer(Get<Button>(pedidos, "btnEnviarMail").PerformClick, respuestas).ToArray();
        }

        /// <summary>
        /// Callback for the notes dialog: it fills in the text and accepts.
        /// </summary>
        static Action<Form> Notas(string texto)
        {
            return dialogo =>
            {
                Get<TextBox>(dialogo, "txtDescripcion").Text = texto;
                Press("Aceptar")(dialogo);
            };
        }

        [Fact]
        public void SendingAnOpenOrderClosesItAndMailsItOnlyAfterYes()
        {
            // No to the last question sends nothing and leaves order 3 open.
            Enviar(0, true, Press("Yes"), Notas("Entregar en depósito"), Press("No"));
            Assert.Empty(Mensajes());
            Assert.Equal("ABIERTO", Column(Pedidos(frmPresupuesto.InstanciaActiva), 1)[0]);

            // The second attempt answers the windows differently, and exactly one mail goes out
            // with the order now ENVIADO.
            Enviar(0, true, Press("Yes"), Press("Cancelar"), Press("Yes"), Press("Aceptar"));

            string correo = Decodificar(Mensajes().Single());
            Assert.Contains("Subject: Pedidos Online v. 1.0.0.0", correo);
            Assert.Contains("From: contacto@sistema.example", correo);
            Assert.Contains("To: destinatario@correo.example", correo);
            Assert.Contains("Cc: pedidosmdp@distribuidora.example, envios@correo.example", correo);
            // The header lines come from EMPRESAS as Datos sets it, with FANTASIA as the e-mail
            // and CUIT as the client code; the notes text only matches after code page 1252
            // decoding.
            foreach (var texto in new[] { "Empresa: Repuestos Sur", "Email: compras@sur.example", "Codigo Cliente: 4711", "Entregar en depósito",
                "<td align='center' valign='middle'>Codigo</td>", "<td align='center' valign='middle'>BUJIA PLATINO</td>", "<td align='center' valign='middle'>FILTRO RARO</td>" })
                Assert.Contains(texto, correo);
            Assert.Equal("ENVIADO", Column(Pedidos(frmPresupuesto.InstanciaActiva), 1)[0]);
        }

        [Fact]
        public void AnOrderAlreadySentIsSentAgainAfterYes()
        {
            // Row 1 is order 2, which is already ENVIADO, so the first window asks whether to send
            // it again.
            var ventanas = Enviar(1, false, Press("Yes"), Press("Cancelar"), Press("Aceptar"));

            Assert.Equal("Este correo ya ha sido ENVIADO,desea reenviarlo nuevamente?", ventanas[0]);
            string correo = Decodificar(Mensajes().Single());
            Assert.Contains("Cc: pedidospico@distribuidora.example, envios@correo.example", correo);
            Assert.Contains("RULEMAN CAJA", correo);
        }

        [Fact]
        public void WithoutTheCompanysDataItAsksForItAndSendsNothing()
        {
            // Each round empties one company field and expects the matching prompt as the third
            // window, then the Configuración screen, and no mail.
            foreach (var campo in new[] { "RAZONSOCIAL", "FANTASIA", "CUIT" })
            {
                // SQLite keeps the rightmost assignment to a repeated column, so the field named
                // by campo ends up '' and the other two keep their letters.
                Sql("ATTACH 'EvveliaPedidosv2/EvveliaRepuestos.sqlite' AS e; UPDATE e.EMPRESAS SET RAZONSOCIAL = 'R', FANTASIA = 'F', CUIT = 'C', " + campo + " = ''");
                var ventanas = Enviar(2, false, Press("Yes"), Press("Cancelar"), Press("OK"), Press("Cancelar"));

                Assert.StartsWith(campo == "RAZONSOCIAL" ? "Debe Completar su nombre" : campo == "FANTASIA" ? "Debe Completar su Email" : "Debe Completar su Nro de Cliente", ventanas[2]);
                Assert.Equal("Configuración", ventanas[3]);
                Assert.Empty(Mensajes());
            }
        }

        [Fact]
        public void WithoutAConnectionItSendsNothing()
        {
            string[] ventanas;
            // The using scope restores the connection before the assertions and the next test.
            using (WindowsPc.Offline())
                ventanas = Enviar(2, false, Press("Yes"), Press("Cancelar"), Press("OK"));

            Assert.StartsWith("No esta Conectado a Internet!", ventanas[2]);
            Assert.Empty(Mensajes());
        }

        [Fact]
        public void AFailedSendIsShownAndLeavesTheOrderUnsentAndWithoutAnOrderNothingIsSent()
        {
            string[] ventanas;
            // Only the mail host is cut off, so the connection check passes but the send fails;
            // the message is not the no-connection one, and order 1 stays CERRADO.
            using (WindowsPc.Offline("smtp.gmail.com"))
                ventanas = Enviar(2, false, Press("Yes"), Press("Cancelar"), Press("OK"));

            Assert.DoesNotContain("Conectado", ventanas[2]);
            Assert.Equal("CERRADO", Column(Pedidos(frmPresupuesto.InstanciaActiva), 1)[2]);

            // With no orders left, the reloaded list is empty, and sending with nothing selected
            // produces no mail.
            Sql("ATTACH 'EvveliaEnvios/EvveliaRepuestos.sqlite' AS p; DELETE FROM p.VENTASPEDIDOS");
            frmPresupuesto.InstanciaActiva.MostrarPedidos();
            Get<Button>(frmPresupuesto.InstanciaActiva, "btnMail").PerformClick();
            Answer(Get<Button>(frmPresupuesto.InstanciaActiva, "btnEnviarMail").PerformClick);
            Assert.Empty(Mensajes());
        }

        [Fact]
        public void ImprimirPrintsTheTitleDateHeaderAndLinesOnAsManyPagesAsNeeded()
        {
            // A recursive CTE adds LINEA 1 to LINEA 60 to open order 3, enough lines to need more
            // than one page.
            Sql("ATTACH 'EvveliaEnvios/EvveliaRepuestos.sqlite' AS p; WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 60) " +
                "INSERT INTO p.VENTASPEDIDOSRENGLONES (VENTAID, ARTICULOID, NOMBRE, CANTIDAD, PRECIO) SELECT 3, '0', 'LINEA ' || i, 1, i FROM n");
            // The files already there are remembered so that the new PDF can be found by
            // difference.
            string[] antes = Directory.Exists("/root/PDF") ? Directory.GetFiles("/root/PDF") : new string[0];
            var pedidos = Abrir();

            // The print dialog is accepted by setting its DialogResult.
            var ventanas = Answer(Get<Button>(pedidos, "button1").PerformClick, dialogo => dialogo.DialogResult = DialogResult.OK);

            Assert.Equal("Print", ventanas[0]);
            string pdf = null;
            // Polls for up to 30 s; the assignment inside the lambda keeps the path of the first
            // new file.
            Assert.True(WindowsPc.WaitFor(() => Directory.Exists("/root/PDF") && (pdf = Directory.GetFiles("/root/PDF").Except(antes).FirstOrDefault()) != null, 30000));
            string texto = Salida("pdftotext", "-layout \"" + pdf + "\" -");
            // LINEA 1 has a trailing space so that it cannot match LINEA 10 to LINEA 19.
            foreach (var parte in new[] { "Pedidos a Evvelia Repuestos", DateTime.Now.ToLongDateString(), "Codigo", "Nombre", "BUJIA PLATINO", "LINEA 1 ", "LINEA 60" })
                Assert.Contains(parte, texto);
            // pdftotext separates pages with form feeds, so the Codigo header on at least two
            // pages shows it is printed again on each page.
            Assert.True(texto.Split('\f').Count(pagina => pagina.Contains("Codigo")) >= 2);
        }

        static string Salida(string programa, string argumentos)
        {
            // Reading all output before WaitForExit keeps the child from blocking on a full pipe.
            var proceso = Process.Start(new ProcessStartInfo(programa, argumentos) { UseShellExecute = false, RedirectStandardOutput = true });
            string salida = proceso.StandardOutput.ReadToEnd();
            proceso.WaitForExit();
            return salida;
        }
    }
}
