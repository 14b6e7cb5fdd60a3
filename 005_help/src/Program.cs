using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;

namespace help
{
    /// <summary>
    /// Closes the running catalogue, deletes the downloaded update archive and copies the new
    /// program files from the temp folder into the install folder.
    /// </summary>
    class Program
    {
        static string procName = "Catalogo EvveliaRepuestos";
        static string carpeta = "EvveliaRepuestos";
        static void Main(string[] args)
        {
            try
            {
                Thread.Sleep(300);
                String archivo = "jallevanEvvelia2";
                // Element 0 is the program path, so this only runs when at least one argument was
                // passed. The last argument then wins as the archive name.
                if (Environment.GetCommandLineArgs().Length > 1)
                {
                    foreach (var item in Environment.GetCommandLineArgs())
                    {
                        archivo = item;
                    }
                }
                // Killing runs on a background thread; Main waits for it before the copies start,
                // so the catalogue's files are no longer in use when they are overwritten.
                Thread MatarProceso = new Thread(CerrarAplicacion);
                MatarProceso.IsBackground = true;
                MatarProceso.Start();
                MatarProceso.Join();

                Console.ForegroundColor = ConsoleColor.Blue;

                File.Delete(@"C:\" + carpeta + @"\" + archivo + ".zip");
                String orig = @"C:\\" + carpeta + @"\temp";
                String targ = @"C:\\" + carpeta + @"\";

                String fileName1 = "Catalogo " + carpeta + ".exe";
                String fileName2 = "Catalogo " + carpeta + ".vshost.exe";
                String fileName3 = "Mayo.Datos.dll";
                String fileName4 = "Mayo.Entidades.dll";
                String fileName5 = "Mayo.Negocios.dll";
                String fileName6 = "SecureApp.dll";
                String fileName7 = "sqlite3.dll";
                String fileName8 = "System.Data.SQLite.dll";
                String fileName9 = "ICSharpCode.SharpZipLib.dll";
                String fileName10 = "Interop.IWshRuntimeLibrary.dll";
                String fileName11 = "csNotificaciones.dll";

                // Each copy overwrites the installed file of the same name. A failure stops the
                // remaining copies and goes to the outer handler.
                SimpleFileCopy(fileName1, orig, targ);
                SimpleFileCopy(fileName2, orig, targ);
                SimpleFileCopy(fileName3, orig, targ);
                SimpleFileCopy(fileName4, orig, targ);
                SimpleFileCopy(fileName5, orig, targ);
                SimpleFileCopy(fileName6, orig, targ);
                SimpleFileCopy(fileName7, orig, targ);
                SimpleFileCopy(fileName8, orig, targ);
                SimpleFileCopy(fileName9, orig, targ);
                SimpleFileCopy(fileName11, orig, targ);
                // A failure copying this library is dropped silently and never reaches the console
                // report.
                try
                {
                    SimpleFileCopy(fileName10, orig, targ);
                }
                catch (Exception)
                {
                }
            }

            catch (Exception ex)
            {
                // Waits for Enter so the console window stays open long enough to read the error.
                Console.WriteLine(ex.Message);
                Console.ForegroundColor = ConsoleColor.Blue;
                Console.ReadLine();
            }
        }



        /// <summary>
        /// Copies every file from the source folder into the destination, overwriting existing
        /// ones, and recurses into subfolders only when copySubDirs is true.
        /// </summary>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, true);
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Copies one file from the Path folder into Destino, overwriting any existing file and
        /// creating Destino when it is absent.
        /// </summary>
        private static void SimpleFileCopy(string Archivo, string Path, string Destino)
        {
            // Keeps only the file name, so any folder part in Archivo is ignored when building
            // both paths.
            Archivo = System.IO.Path.GetFileName(Archivo);
            string strPath = System.IO.Path.Combine(Path, Archivo);
            // check to see if dir exists, if not create it
            string strDestino = System.IO.Path.Combine(Destino, Archivo);
            if (!(System.IO.Directory.Exists(Destino)))
            {
                System.IO.Directory.CreateDirectory(Destino);
            }
            System.IO.File.Copy(strPath, strDestino, true);
        }

        private static void CerrarAplicacion()
        {
            try
            {
                // Returns an empty array when no catalogue is running, and then nothing is killed.
                // Every instance with this name is ended, and waited for until it has exited.
                Process[] MatarCatalogo = Process.GetProcessesByName(procName);
                foreach (var p in MatarCatalogo)
                {
                    try
                    {
                        p.Kill();
                        p.WaitForExit();
                    }
                    // It exited before Kill, or Kill was refused: the update goes on, and a file
                    // still in use is reported by its copy.
                    catch (InvalidOperationException) { }
                    catch (System.ComponentModel.Win32Exception) { }
                }
            }
            catch (NullReferenceException)
            {
                
            }
            
        }

        /// <summary>
        /// Extracts the whole archive into the target folder. Errors are printed, and the method
        /// waits for Enter instead of rethrowing.
        /// </summary>
        static void Descomprimir(String strNombredelArchivoZipeado, String strNombredelaCarpetaaCrear)
        {
            try
            {
                FastZip fastZip = new FastZip();
                fastZip.ExtractZip(strNombredelArchivoZipeado, strNombredelaCarpetaaCrear, "");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.ReadLine();
            }
        }
    }
}
