/*
 * Runs three built console programs as separate processes against prepared folders, then checks
 * the files and processes they leave behind. chequearyabrirlupa starts the catalogue unless a
 * process named JalleVanNet is running. CloseUp ends the running catalogue, installs a zipped
 * database if one is waiting, and restarts the catalogue. Help ends the catalogue, copies a temp
 * folder's files over the installed ones and deletes an archive. Each test class builds its
 * executable's path once, in a static field.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Suite.Tests
{
    public class ChequearyabrirlupaTests
    {
        static readonly string Exe = Path.Combine(WindowsPc.Build("003_chequearyabrirlupa"), "chequearyabrirlupa.exe");

        [Fact]
        public void StartsTheCatalogueUnlessJalleVanNetRuns()
        {
            WindowsPc.PlaceProgram("/EvveliaCatalogo/EvveliaRepuestosv2.exe");
            WindowsPc.Run(Exe);
            Assert.True(WindowsPc.WaitFor(() => WindowsPc.Started() == "EvveliaRepuestosv2 1.0.0.0 started\n", 5000));

            // The log is cleared so that an empty log afterwards shows that nothing started while
            // JalleVanNet was running.
            File.Delete("/tmp/started.log");
            using (var running = WindowsPc.StartNamed("JalleVanNet"))
            {
                WindowsPc.Run(Exe);
                // A fixed wait, since a correct run gives no start event to wait for.
                System.Threading.Thread.Sleep(1000);
                running.Kill();
            }
            Assert.Equal("", WindowsPc.Started());
        }
    }

    public class CloseUpTests
    {
        static readonly string Exe = Path.Combine(WindowsPc.Build("004_CloseUp"), "CloseUp.exe");

        static void PlaceCatalogue()
        {
            WindowsPc.Folder("/EvveliaRepuestos");
            WindowsPc.PlaceProgram("/EvveliaRepuestos/Catalogo EvveliaRepuestos.exe");
        }

        [Fact]
        public void InstallsThePendingDatabaseThenRestartsTheCatalogue()
        {
            PlaceCatalogue();
            WindowsPc.Folder("/MileNo");
            File.WriteAllText("/MileNo/jallevanMB.sqlite", "old");
            // Besides the new database, the zip holds a subfolder file that must be extracted, a
            // config.ini that must not stay in the folder, and an entry that resolves to
            // /outside.txt, which must not be written.
            using (var zip = ZipFile.Open("/MileNo/jallevanMB2.zip", ZipArchiveMode.Create))
            {
                foreach (var name in new[] { "jallevanMB2.sqlite", "config.ini", "../outside.txt", "fotos/a.txt" })
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                        writer.Write("new " + name);
            }
            // Removed first so that the final check can only see a file this run wrote.
            File.Delete("/outside.txt");
            var running = WindowsPc.StartNamed("Catalogo EvveliaRepuestos");

            string output = WindowsPc.Run(Exe);

            // CloseUp must have ended the running catalogue before it starts the catalogue again.
            Assert.True(running.HasExited);
            Assert.Contains("Catalogo EvveliaRepuestos 1.0.0.0 started", output);
            // The zipped jallevanMB2.sqlite replaces jallevanMB.sqlite, and afterwards neither the
            // zip nor the extracted file under its own name is left.
            Assert.Equal("new jallevanMB2.sqlite", File.ReadAllText("/MileNo/jallevanMB.sqlite"));
            Assert.Equal("new fotos/a.txt", File.ReadAllText("/MileNo/fotos/a.txt"));
            Assert.False(File.Exists("/MileNo/jallevanMB2.zip"));
            Assert.False(File.Exists("/MileNo/jallevanMB2.sqlite"));
            Assert.False(File.Exists("/MileNo/config.ini"));
            Assert.False(File.Exists("/outside.txt"));
        }

        [Fact]
        public void WithoutAZipOnlyClosesAndRestarts()
        {
            PlaceCatalogue();
            WindowsPc.Folder("/MileNo");
            File.WriteAllText("/MileNo/jallevanMB.sqlite", "old");
            var running = WindowsPc.StartNamed("Catalogo EvveliaRepuestos");

            string output = WindowsPc.Run(Exe);

            Assert.True(running.HasExited);
            Assert.Contains("Catalogo EvveliaRepuestos 1.0.0.0 started", output);
            // With no zip the database is left as it was.
            Assert.Equal("old", File.ReadAllText("/MileNo/jallevanMB.sqlite"));
        }
    }

    public class HelpTests
    {
        static readonly string Exe = Path.Combine(WindowsPc.Build("005_help"), "Help.exe");
        /// <summary>
        /// Every file Help must copy from temp; the setup writes each one in both folders and the
        /// check covers each, so adding a name here extends both.
        /// </summary>
        static readonly string[] Files =
        {
            "Catalogo EvveliaRepuestos.exe", "Catalogo EvveliaRepuestos.vshost.exe", "Mayo.Datos.dll",
            "Mayo.Entidades.dll", "Mayo.Negocios.dll", "SecureApp.dll", "sqlite3.dll", "System.Data.SQLite.dll",
            "ICSharpCode.SharpZipLib.dll", "Interop.IWshRuntimeLibrary.dll", "csNotificaciones.dll",
        };

        static void PlaceVersions()
        {
            WindowsPc.Folder("/EvveliaRepuestos");
            WindowsPc.Folder("/EvveliaRepuestos/temp");
            foreach (var name in Files)
            {
                File.WriteAllText("/EvveliaRepuestos/" + name, "old");
                File.WriteAllText("/EvveliaRepuestos/temp/" + name, "new");
            }
            // upd7.zip is deleted by a run given upd7 as its second argument, and
            // jallevanEvvelia2.zip by a run with no arguments.
            File.WriteAllText("/EvveliaRepuestos/jallevanEvvelia2.zip", "zip");
            File.WriteAllText("/EvveliaRepuestos/upd7.zip", "zip");
        }

        [Fact]
        public void ClosesTheCatalogueCopiesTheNewVersionAndDeletesTheArchive()
        {
            PlaceVersions();
            var running = WindowsPc.StartNamed("Catalogo EvveliaRepuestos", "/EvveliaRepuestos/Catalogo EvveliaRepuestos.exe");

            WindowsPc.Run(Exe, "x upd7");

            Assert.True(running.HasExited);
            Assert.All(Files, name => Assert.Equal("new", File.ReadAllText("/EvveliaRepuestos/" + name)));
            Assert.False(File.Exists("/EvveliaRepuestos/upd7.zip"));
            // The archive that was not named survives the first run.
            Assert.True(File.Exists("/EvveliaRepuestos/jallevanEvvelia2.zip"));

            WindowsPc.Run(Exe);
            Assert.False(File.Exists("/EvveliaRepuestos/jallevanEvvelia2.zip"));
        }

        [Fact]
        public void AMissingFilePrintsTheErrorAndWaitsForEnter()
        {
            PlaceVersions();
            // With one source file missing, Help prints the missing name and waits on standard
            // input; neither it nor sqlite3.dll, which follows it in the list, is replaced.
            File.Delete("/EvveliaRepuestos/temp/SecureApp.dll");

            using (var process = WindowsPc.Start(Exe, "", input: true))
            {
                Assert.Contains("SecureApp.dll", process.StandardOutput.ReadLine());
                // Not exiting within a second shows it is blocked on input, and an empty line lets
                // it finish.
                Assert.False(process.WaitForExit(1000));
                process.StandardInput.WriteLine();
                Assert.True(process.WaitForExit(10000));
            }
            Assert.Equal("old", File.ReadAllText("/EvveliaRepuestos/SecureApp.dll"));
            Assert.Equal("old", File.ReadAllText("/EvveliaRepuestos/sqlite3.dll"));
        }
    }
}
