using System;
using System.Windows.Forms;

namespace kiosco
{
    /// <summary>The catalogue's main window: the orders screen opens inside it, at start and from its menu.</summary>
    public class frmPrincipal : Form
    {
        public frmPrincipal()
        {
            Text = "Catálogo Evvelia Repuestos";
            IsMdiContainer = true;
            ClientSize = new System.Drawing.Size(1024, 700);
            WindowState = FormWindowState.Maximized;
            MainMenuStrip = new MenuStrip();
            MainMenuStrip.Items.Add(new ToolStripMenuItem("Pedidos", null, (s, e) => AbrirPedidos()));
            Controls.Add(MainMenuStrip);
            Load += (s, e) => AbrirPedidos();
        }

        /// <summary>Opens the orders screen, or brings forward the one already open.</summary>
        public void AbrirPedidos()
        {
            if (frmPresupuesto.HayInstancia)
            {
                frmPresupuesto.InstanciaActiva.Activate();
                return;
            }
            new frmPresupuesto { MdiParent = this }.Show();
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmPrincipal());
        }
    }
}
