using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
namespace CloseUp {
    /// <summary>
    /// Updater entry point: swaps in a pending database from the zip, closes running catalogues,
    /// then relaunches one and waits for it.
    /// </summary>
    class Program {

        private delegate void ProgressDelegate(int actual, int total);

private static string procName = "Catalogo EvveliaRepuestos";
 private static string ruta = @"c:\EvveliaRepuestos\Catalogo EvveliaRepuestos.exe";
private static string ruta2 = @"c:\EvveliaRepuestos\Help.exe";
private static Process[] processes;

	static void Main(string[] args)
	{
            try
            {
                // The update must run before Abrir, so the catalogue starts against the replaced
                // database. A failed update is reported, and the catalogue starts all the same.
                CerrarAplicacion();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            Abrir();
	


	}




    static void Cerrar()
    {
        try
        {
            Thread t = new Thread(CerrarAplicacion);
                                     t.IsBackground = true;
            t.Start();
        }
        catch (Exception)
        {
        }

    }
   static void Abrir()
   {
       try
       {

           Process catalogo = new Process();

           catalogo.StartInfo.FileName = ruta;
           catalogo.StartInfo.UseShellExecute = false;
           catalogo.StartInfo.RedirectStandardInput = true;
           catalogo.StartInfo.RedirectStandardOutput = true;
           catalogo.StartInfo.RedirectStandardError = true;
           catalogo.StartInfo.CreateNoWindow = true;

           catalogo.Start();
           // Blocks until the catalogue exits, so this updater stays alive for the whole session.
           catalogo.WaitForExit();

           Console.WriteLine(catalogo.StandardOutput.ReadToEnd());
           Console.WriteLine(catalogo.StandardError.ReadToEnd());

           catalogo.Close();

        
       }
       catch (Exception)
       {
       }
   } 
     static void AbrirHelp()
   {
       try
       {

           Process ayuda = new Process();

           ayuda.StartInfo.FileName = ruta2;
           ayuda.StartInfo.UseShellExecute = false;
           ayuda.StartInfo.RedirectStandardInput = true;
           ayuda.StartInfo.RedirectStandardOutput = true;
           ayuda.StartInfo.RedirectStandardError = true;
           ayuda.StartInfo.CreateNoWindow = true;

           ayuda.Start();
           ayuda.WaitForExit();

           Console.WriteLine(ayuda.StandardOutput.ReadToEnd());
           Console.WriteLine(ayuda.StandardError.ReadToEnd());

           ayuda.Close();

       }
       catch (Exception)
       {
       }
   } 
    
public static void CerrarAplicacion()
{

    // Only NullReferenceException is caught here, so an IO failure during the update escapes to
    // Main, which reports it and restarts the catalogue.
    try
    {
        //Controla que los procesos están cerrados antes de abrirlos
        // The catalogue is closed, and waited for, before its database is replaced.
        processes = Process.GetProcessesByName(procName);
        // Every process with this name is killed, including instances started by other users in
        // the same session list. One that exits before Kill, or whose Kill is refused, is passed.
        foreach (Process process in processes)
        {
            try
            {
                process.Kill();
                process.WaitForExit();
            }
            catch (InvalidOperationException) { }
            catch (System.ComponentModel.Win32Exception) { }
        }


        //PARCHE
        string nombreBase = "jallevanMB";

// Eliminar i Remplazar archivo .SQlite //


            FileInfo archivoroncal = new FileInfo(@"c://MileNo//" + nombreBase + "2.zip");



         //Verificar si existe el archivo zipeado
            if (archivoroncal.Exists)
            {               

                string DestinoEvvelia = @"c://MileNo//" + nombreBase + "2.sqlite";
                string DestinodelZipEvvelia = @"c://MileNo//" + nombreBase + "2.zip";

               //Descomprimir 
                UnZipFiles(@"C:\\MileNo\\" + nombreBase + "2.zip", @"C:\\MileNo\\", "", true);


     //El archivo que sale del Zip (en este caso el jallevanMB2.sqlite) lo copia como jallevanMB.sqlite y lo remplaza
     //El archivo del Zip (en este caso el jallevanMB2.zip) lo Elimina
                
                FileInfo archivoroncal2 = new FileInfo(DestinoEvvelia);
                FileInfo archivoZip = new FileInfo(DestinodelZipEvvelia);

                // The name without the "2", so the extracted jallevanMB2.sqlite is copied over
                // jallevanMB.sqlite, replacing the live database.
                string DestinoBase = @"c://MileNo//" + nombreBase + ".sqlite";

                archivoroncal2.CopyTo(DestinoBase, true);
                archivoroncal2.Delete();
                // The zip is usually already gone by now, and FileInfo.Delete does not throw for a
                // missing file.
                archivoZip.Delete();

                archivoroncal2 = null;
                archivoZip = null;

                
            }
    }
    catch (NullReferenceException)
    {

    }
}


    public void AbrirAplicacion()
    {
        Process catalogo = new Process();

            catalogo.StartInfo.FileName = ruta;
            catalogo.Start();
            catalogo.WaitForExit();





    }

    void KillById(int id)
    {
        Process process = Process.GetProcessById(id);
        process.Kill();
    }           




        
       

                             public static void UnZipFiles(string zipPathAndFile, string outputFolder,
                                    string password, bool deleteZipFile)
        {
            using (ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(zipPathAndFile)))
            { 
                // Both null and empty mean the archive is read without a password.
                if (password != null && password != string.Empty)
                    s.Password = password;
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Directory entries give an empty file name and are not written as files.
                    string fileName =Path.GetFileName(theEntry.Name);
                    // create directory
                    if (outputFolder != "")
                    {
                        Directory.CreateDirectory(outputFolder);
                    }
                    if (fileName != String.Empty)
                    {
                        // Any entry whose path contains ".ini" anywhere, not only as the
                        // extension, is skipped.
                        if (theEntry.Name.IndexOf(".ini") < 0)
                       { 
                         

                        string pa = outputFolder +"\\"+ theEntry.Name;
                   
                        
                        // Removes a space right after a separator, so "dir\ name" becomes
                        // "dir\name".
                        pa = pa.Replace("\\ ", "\\");

                        // Keep every entry inside the output folder
                        string basePath = System.IO.Path.GetFullPath(outputFolder + "\\").TrimEnd('\\', '/') + "\\";
                        pa = System.IO.Path.GetFullPath(pa);
                        // Entries whose resolved path falls outside the output folder, such as
                        // "..\x", are skipped rather than written.
                        if (!pa.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        // Create sub directories
                        string dirs = System.IO.Path.GetDirectoryName(pa);
                        if (System.IO.Directory.Exists(dirs) == false) System.IO.Directory.CreateDirectory(dirs);

             
                        using (FileStream streamWriter = File.Create(pa))
                        {
                   
                            int size = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            // Read returns 0 at the end of the current entry, not the whole
                            // archive, so the next GetNextEntry continues with the following file.
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }

                        streamWriter.Close();
                        streamWriter.Dispose();
                    }
                       }
                    }
                }
                s.Close();
            }
            if (deleteZipFile)
                File.Delete(zipPathAndFile);
        }




    }
}
