using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MetroFramework;
using zenviBex;
using Xunit;

namespace Suite.Tests
{
    public class LauncherTests
    {
        static readonly string Web = Environment.GetEnvironmentVariable("WINPC_WEB");

        /// <summary>C:\EvveliaCatalogo with part 003, catalogue 1.0.0.0 and the old database.</summary>
        static void PlacePc(bool chequearyabrirlupa = true)
        {
            WindowsPc.Folder("/EvveliaCatalogo");
            // Part 003's built files let the launcher hand over to the catalogue.
            if (chequearyabrirlupa)
                foreach (var file in Directory.GetFiles(WindowsPc.Build("003_chequearyabrirlupa")))
                    File.Copy(file, "/EvveliaCatalogo/" + Path.GetFileName(file));
            WindowsPc.PlaceProgram("/EvveliaCatalogo/EvveliaRepuestosv2.exe");
            // The tests only look at the vieja or nueva prefix, so the padding doesn't affect
            // them.
            File.WriteAllText("/EvveliaCatalogo/saasroncal.sqlite", "vieja" + new string(' ', 2000));
            WindowsPc.Folder(Web);
        }

        static void Zip(string path, string name, byte[] content)
        {
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            using (var stream = zip.CreateEntry(name).Open())
                stream.Write(content, 0, content.Length);
        }

        /// <summary>Catalogue 2.0.0.0 and the new database, zipped as the update server and the launcher name them.</summary>
        static void ZipUpdates(string catalogue, string database)
        {
            WindowsPc.PlaceProgram("/tmp/EvveliaRepuestosv2.exe", "2.0.0.0");
            Zip(catalogue, "EvveliaRepuestosv2.exe", File.ReadAllBytes("/tmp/EvveliaRepuestosv2.exe"));
            // After installing, the tests expect this entry to have replaced saasroncal.sqlite and
            // to be gone under its own name.
            Zip(database, "saasroncal2.sqlite", System.Text.Encoding.ASCII.GetBytes("nueva"));
        }

        static void Serve(string version, string fechabd)
        {
            File.WriteAllText(Web + "/LupaEvvelia.xml", "<ourfancyapp><version>" + version + "</version></ourfancyapp>");
            File.WriteAllText(Web + "/XmlTextReaderCatalogoEvvelia.xml", "<ourfancyapp><fechabd>" + fechabd + "</fechabd></ourfancyapp>");
            ZipUpdates(Web + "/EvveliaRepuestosv2.zip", Web + "/jallevanEvvelia2.zip");
            File.WriteAllText(Web + "/EQUIVALENCIAS.xls", "equivalencias");
        }

        static void Raise(object target, string method, EventArgs e)
        {
            // Finds a non-public instance method by name and by the argument's runtime type, so
            // MouseEventArgs selects OnMouseDoubleClick(MouseEventArgs).
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });
        }

        /// <summary>Shows the launcher as Program.Main does and pumps its messages until the condition holds.</summary>
        static Form2 Launch(Func<Form2, bool> until)
        {
            Directory.SetCurrentDirectory("/");
            var form = new Form2();
            form.Show();
            // DoEvents inside the poll keeps the form's messages flowing on this thread, and on
            // timeout the failure message lists the steps reached.
            Assert.True(WindowsPc.WaitFor(() => { Application.DoEvents(); return until(form); }, 60000), string.Join(" / ", Steps(form)));
            return form;
        }

        static string[] Steps(Form2 form)
        {
            return Pantalla.Get<ListBox>(form, "listBox1").Items.Cast<string>().ToArray();
        }

        [Fact]
        public void OnlineUpdateInstallsTheNewDatabaseAndCatalogueThenStartsIt()
        {
            PlacePc();
            Serve("2.0.0.0", "2030-01-01");
            // Adds an entry to the served database zip that resolves to /fuera.txt, which must
            // never appear.
            using (var zip = ZipFile.Open(Web + "/jallevanEvvelia2.zip", ZipArchiveMode.Update))
            using (var writer = new StreamWriter(zip.CreateEntry("../fuera.txt").Open()))
                writer.Write("fuera");
            File.Delete("/fuera.txt");
            // Both processes, started beforehand, must have exited by the end.
            var catalogue = WindowsPc.StartNamed("EvveliaRepuestosv2");
            var launcher = WindowsPc.StartNamed("JalreVo");

            var form = Launch(f => f.IsDisposed);

            Assert.Contains("Descarga datos", Steps(form));
            Assert.Contains("Descargando catálogo...", Steps(form));
            Assert.True(catalogue.HasExited && launcher.HasExited);
            Assert.StartsWith("nueva", File.ReadAllText("/EvveliaCatalogo/saasroncal.sqlite"));
            Assert.Equal("equivalencias", File.ReadAllText("/EvveliaCatalogo/EQUIVALENCIAS.xls"));
            // No zip is left, and the extracted saasroncal2.sqlite has been renamed over
            // saasroncal.sqlite.
            Assert.Empty(Directory.GetFiles("/EvveliaCatalogo", "*.zip"));
            Assert.False(File.Exists("/EvveliaCatalogo/saasroncal2.sqlite"));
            Assert.False(File.Exists("/fuera.txt"));
            Assert.True(WindowsPc.WaitFor(() => WindowsPc.Started() == "EvveliaRepuestosv2 2.0.0.0 started\n", 10000));
        }

        [Fact]
        public void NothingNewerDownloadsNothingAndStartsTheCatalogue()
        {
            PlacePc();
            Serve("1.0.0.0", "2001-01-01");

            var form = Launch(f => f.IsDisposed);

            Assert.Contains("Base de Datos Actualizada", Steps(form));
            Assert.StartsWith("vieja", File.ReadAllText("/EvveliaCatalogo/saasroncal.sqlite"));
            Assert.False(File.Exists("/EvveliaCatalogo/EQUIVALENCIAS.xls"));
            Assert.True(WindowsPc.WaitFor(() => WindowsPc.Started() == "EvveliaRepuestosv2 1.0.0.0 started\n", 10000));
        }

        [Fact]
        public void WithoutAConnectionItOpensTheInstalledCatalogue()
        {
            PlacePc();
            Serve("2.0.0.0", "2030-01-01");
            Form2 form;
            using (WindowsPc.Offline())
                form = Launch(f => f.IsDisposed);

            // The first two steps are skipped; offline, the third is the connection error and the
            // fourth opens the installed catalogue.
            Assert.Equal(new[] { "ERROR_No existe conexión con internet!", "Catálogo Abierto" }, Steps(form).Skip(2));
            Assert.Equal("EvveliaRepuestosv2 1.0.0.0 started\n", WindowsPc.Started());
        }

        [Fact]
        public void OnLoadItInstallsPendingZipsBeforeTheRest()
        {
            PlacePc();
            ZipUpdates("/EvveliaCatalogo/EvveliaRepuestosv2.zip", "/EvveliaCatalogo/saasroncal2.zip");
            using (WindowsPc.Offline())
                Launch(f => f.IsDisposed);

            Assert.StartsWith("nueva", File.ReadAllText("/EvveliaCatalogo/saasroncal.sqlite"));
            Assert.Empty(Directory.GetFiles("/EvveliaCatalogo", "*.zip"));
            Assert.False(File.Exists("/EvveliaCatalogo/saasroncal2.sqlite"));
            Assert.True(WindowsPc.WaitFor(() => WindowsPc.Started() == "EvveliaRepuestosv2 2.0.0.0 started\n", 10000));
        }

        [Fact]
        public void TrayIconHidesAndShowsTheWindowAndAClickChangesItsColourStyle()
        {
            // Without part 003 the launcher cannot go on to the catalogue and stays open.
            PlacePc(chequearyabrirlupa: false);
            Serve("1.0.0.0", "2001-01-01");
            // Waits for the last database step, after which the form stays open.
            var form = Launch(f => Steps(f).Contains("Terminando de configurar la BD"));
            var tray = Pantalla.Get<NotifyIcon>(form, "notifyIcon1");

            // The first click hides the window, and the second shows it again.
            Raise(tray, "OnClick", EventArgs.Empty);
            Assert.False(form.Visible);
            Raise(tray, "OnClick", EventArgs.Empty);
            Assert.True(form.Visible);

            form.Hide();
            // A double-click shows the hidden window and leaves it in Normal state.
            Raise(tray, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.True(form.Visible);
            Assert.Equal(FormWindowState.Normal, form.WindowState);

            var tile = Pantalla.Get<MetroFramework.Controls.MetroTile>(form, "metroTile1");
            MetroColorStyle before = form.Style;
            // Clicks the form repeatedly, for up to 5 s, until its style changes; the tile's
            // colour must then follow the new style.
            Assert.True(WindowsPc.WaitFor(() => { Raise(form, "OnClick", EventArgs.Empty); return form.Style != before; }, 5000));
            Assert.Equal(MetroColors.Accent(form.Style), tile.BackColor);
            // Closed here because in this test the launcher stays open.
            form.Close();
        }
    }
}
