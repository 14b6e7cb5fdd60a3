/*
 * Runs a launcher window that stops the running catalog program, checks remote XML manifests for a
 * newer database and catalog, downloads and unpacks them, then starts an executable from the
 * catalog folder and closes itself. Form2_Load first unpacks any archives already on disk, starts
 * a fade-in and launches backgroundWorker1. Its DoWork handler drives the whole sequence on a
 * worker thread and reports numeric codes, which backgroundWorker1_ProgressChanged_1 turns into
 * list box lines. Download helpers write progressBar2 directly from that thread, which relies on
 * cross-thread checks being switched off in Form2_Load. Separate helpers fetch photo folders over
 * FTP, drive a Windows service and patch the SQLite database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

using System.IO;
using System.Xml;
using System.Threading;
using Mayo.Negocios;
using System.Data.SQLite;
using System.Diagnostics;
using System.ServiceProcess;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System.Web.Services;

namespace zenviBex
{

    public class Form2 : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Process name matched by CerrarAplicacion, which kills every process with this name so
        /// the catalog files are not locked while they are replaced.
        /// </summary>
        static string procName = "EvveliaRepuestosv2";
        /// <summary>
        /// Process name matched by CerrarLauncher when the work is finished.
        /// </summary>
        static string procNameLauncher = "JalreVo";
        /// <summary>
        /// Catalog executable: its file version is the local version in the update checks, and
        /// AbrirAplicacion starts it when there is no connection.
        /// </summary>
        static string ruta = @"c:\EvveliaCatalogo\EvveliaRepuestosv2.exe";
        private BaseDeDatos objBD = new BaseDeDatos();
        private List<string> _items = new List<string>();
        /// <summary>
        /// Local catalog version, set in backgroundWorker1_DoWork_1 and BajarCatalogo and read by
        /// ActualizarNuevaVersion, so that method must run after one of them has set it.
        /// </summary>
        private Version curVersion;

        private bool AbrioCatalogo = false;
        /// <summary>
        /// Set to true only after DescargarBD reports that both downloads finished.
        /// </summary>
        private bool BajaBD = false;
        /// <summary>
        /// Set to true by ActualizarNuevaVersion whenever the manifest version is newer, whether or
        /// not the download itself succeeded.
        /// </summary>
        private bool BajaCatalogo = false;
        private bool hidden = false;// control del lanzador,

        /// <summary>
        /// Seconds left before timer5_Tick starts the worker; it drops by one per tick and also
        /// drives the button caption.
        /// </summary>
        int counter = 5;
        /// <summary>
        /// Fade timer: Form2_Load attaches fadeIn to it with a 10 ms interval, and fadeOut stops it
        /// and closes the form.
        /// </summary>
        private System.Windows.Forms.Timer t1 = new System.Windows.Forms.Timer();
        private string NombreCatalogoComprimido = "EvveliaRepuestosv2.zip";
        private string NombreEjecutable = "EvveliaRepuestosv2";
        private string NombreCarpeta = "EvveliaCatalogo";
        private string NombreCarpetaComun = "EvveliaCatalogo";
        private string NombreBD = "saasroncal";
        /// <summary>
        /// Manifest whose version element is compared with the catalog executable version.
        /// </summary>
        private string NombreRutaXML = "http://updates.example/LupaEvvelia.xml";
        /// <summary>
        /// Manifest whose fechabd element is compared with the database write time in BajarBD.
        /// </summary>
        private string NombreRutaXMLBD = "http://updates.example/XmlTextReaderCatalogoEvvelia.xml";
        private string nombre_servicio = "ServiceLupa";
        private string ruta_installer = "C:\\WINDOWS\\Microsoft.NET\\Framework\\v2.0.50727\\InstallUtil.exe";
        /// <summary>
        /// Service executable path passed to InstallUtil by InstalarServicio and
        /// DesInstalarServicio.
        /// </summary>
        private string nombre_procesoservicio = "c:\\EvveliaCatalogo\\launcherservice.exe";
        private SQLiteCommand oCmdLite;
        private SQLiteConnection oCnnLite;
        private SQLiteDataAdapter oDadLite;
        /// <summary>
        /// Set when the user cancels in OverwritePrompt; ProcessFileMethod reads it to stop a zip
        /// scan.
        /// </summary>
        bool _stop;

        /// <summary>
        /// Countdown shown in lblHr and lblMin; notifyIcon1_Click sets it and timer3_Tick
        /// decrements it.
        /// </summary>
        public int seconds, minutes, hours;

        private static Process[] processes;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listBox1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private MetroFramework.Components.MetroStyleManager metroStyleManager1;
        private MetroFramework.Components.MetroStyleExtender metroStyleExtender1;
        private MetroFramework.Controls.MetroProgressBar progressBar1;
        private MetroFramework.Controls.MetroProgressSpinner progressBar2;
        private MetroFramework.Controls.MetroTile metroTile1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Timer timer3;
        private MetroFramework.Controls.MetroLabel lblMin;
        private MetroFramework.Controls.MetroLabel lblHr;
        private System.Windows.Forms.Timer timer4;
        private MetroFramework.Controls.MetroToggle metroToggle1;
        private System.Windows.Forms.Timer timer5;
        private MetroFramework.Controls.MetroButton metroButton1;
        private System.Windows.Forms.Label label1;

        public Form2()
        {
            // The window size is only known after InitializeComponent, so the position below has
            // to be computed after it.
            InitializeComponent();
            Rectangle desktopWorkingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            //Start in Manual mode
            this.StartPosition = FormStartPosition.Manual;
            // Puts the form in the bottom-right corner of the primary screen's working area. For
            // example, a 1920 by 1040 working area and a 360 by 184 client area give a left edge
            // near 1560, with the exact figure depending on the outer window size.
            this.Location = new System.Drawing.Point(
            desktopWorkingArea.Width - this.Width,
            desktopWorkingArea.Height - this.Height);
        }


        /// <summary>
        /// Lists a remote FTP folder, lets GetFilesToDownload choose which files are missing or out
        /// of date locally, and downloads each one into the local photo folder. Any failure,
        /// including a listing line too short to parse, ends the whole run silently.
        /// </summary>
        public void Bajar()
        {
            try
            {
                string userName = "FTP_USER";
                string password = "FTP_PASSWORD";
                string directory = @"ftp://ftp.photos.example//public_html//FotosZenbeRio";
                string savepath = @"c:\Distripedidos\Fotos\";
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(directory);
                // ListDirectoryDetails returns one text line per entry, and GetFilesToDownload
                // cuts each line at fixed character positions.
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                request.Proxy = null;
                request.EnableSsl = false;
                request.Credentials = new NetworkCredential(userName, password);

                StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream());
                string tmp = reader.ReadToEnd();
                reader.Close();

                string[] filesToDnld = GetFilesToDownload(tmp);

                foreach (string file in filesToDnld)
                {
                    DownloadFTP(savepath, directory + "/" + file, userName, password);
                }

            }
            catch (Exception ex) { }

        }

        /// <summary>
        /// Returns true when the database manifest's fechabd date is later than the last write time
        /// of the local SQLite file, or when that file exists but is empty. If the manifest cannot
        /// be opened or its content cannot be read, it returns false.
        /// </summary>
        private bool BajarBD()
        {
            bool bDescarga = false;
            string fechabd = "";
            XmlTextReader textReader = new XmlTextReader(NombreRutaXMLBD);
            textReader.DtdProcessing = DtdProcessing.Ignore;
            try
            {   // Comprueba que no haya nada de texto que no lo pueda manejar
                textReader.MoveToContent();
            }
            catch (Exception) { textReader.Close(); return false; }

            string nodeName = "";
            // Only a document whose root element is ourfancyapp is read; any other root leaves
            // bDescarga false.
            if ((textReader.NodeType == XmlNodeType.Element) && (textReader.Name == "ourfancyapp"))
            {
                // Recorre el archivo en XML 
                while (textReader.Read())
                {
                    // The last element name seen is remembered, so the text node that follows can
                    // be attributed to it.
                    if (textReader.NodeType == XmlNodeType.Element)
                        nodeName = textReader.Name;
                    else
                    {
                        if ((textReader.NodeType == XmlNodeType.Text) && (textReader.HasValue))
                        {
                            switch (nodeName)
                            {
                                case "fechabd": fechabd = textReader.Value; break;
                            }
                        }
                    }
                }
                // A missing or unreadable date counts as no newer database.
                DateTime dtXML;
                DateTime.TryParse(fechabd, out dtXML);
                FileInfo fArchivo1 = new FileInfo("c://EvveliaCatalogo//saasroncal.sqlite");
                // For a file that does not exist, LastWriteTime is the 1601-01-01 default, so any
                // parsed manifest date is later and a download is requested.
                System.DateTime dtCreacion = fArchivo1.LastWriteTime;
                if (dtXML.CompareTo(dtCreacion) > 0)
                {
                    //Version nueva encontrada
                    bDescarga = true;
                }
                // A zero-length file forces a download even when the dates say it is current.
                if (fArchivo1.Exists)
                {
                    if (fArchivo1.Length == 0)
                    {
                        bDescarga = true;
                    }
                }
            }
            textReader.Close();
            return bDescarga;
        }


        /// <summary>
        /// Writes the DataSet as XML in Unicode to messenger.xml inside a root folder named after
        /// NombreBD, overwriting any earlier file. A null DataSet writes nothing.
        /// </summary>
        void WriteXmlToFile(DataSet thisDataSet)
        {
            if (thisDataSet == null)
                return;
            // The folder must already exist: FileMode.Create makes the file but not the directory,
            // and the constructor throws otherwise.
            string path = "c://" + NombreBD + "/messenger.xml";
            FileStream myFileStream = new FileStream(path, FileMode.Create);
            XmlTextWriter myXmlTextWriter = new XmlTextWriter(myFileStream, System.Text.Encoding.Unicode);
            thisDataSet.WriteXml(myXmlTextWriter);
            myXmlTextWriter.Close();
        }
        void MinimizoLaucher()
        {
            // Minimizing raises Resize, and Form2_Resize hides the window, so the launcher ends up
            // in the tray only.
            this.WindowState = FormWindowState.Minimized;
            this.Show();

        }
        /// <summary>
        /// Fetches a DataSet from the web service and saves it with WriteXmlToFile. Any exception,
        /// from the network or from writing, gives false.
        /// </summary>
        public bool GrabandoWS()
        {
            bool res = false;
            try
            {
                ar.com.eltazo.www.webservice_garmevia ws1 = new ar.com.eltazo.www.webservice_garmevia();
                DataSet dt = ws1.listar_messenger("1", "1");
                WriteXmlToFile(dt);
                res = true;
            }
            catch (Exception ex)
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Runs on the worker thread. It stops the catalog, reads the local version, checks and
        /// downloads the database and the catalog, unpacks them and starts the next program,
        /// reporting numbered codes along the way. Every exit through a success branch closes the
        /// form and kills the launcher process.
        /// </summary>
        private void backgroundWorker1_DoWork_1(object sender, DoWorkEventArgs e)
        {

            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            List<string> lstMensajes = new List<string>();
            // Para matar procesos y asi no se bloquea 
            // A memoria u a la hora de bajar el catalogo
            CerrarAplicacion();

            worker.ReportProgress(10);
            // List.Add does not throw here, so code 9 and the _items entry in the catch are not
            // reached on this path.
            try { lstMensajes.Add("Creando de archivos"); }
            catch (Exception ex2) { worker.ReportProgress(9); _items.Add("Error_Al Crear de archivos"); }

            try
            {
                if (File.Exists(ruta))
                {
                    curVersion = new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(Form2.ruta).FileVersion);
                }
                else
                {
                    curVersion = new Version("1.0.0.0");
                }
            }
            catch (Exception rex2) { MessageBox.Show(rex2.Message); }

            _items.Add("Integridad de archivos");
            worker.ReportProgress(20);

            // A missing database, or one of 1000 bytes or less, only adds a message and code 30;
            // the steps after it still run.
            if (!CheckBD())  // No existe o es un archivo muy chico
            {
                worker.ReportProgress(30);
                lstMensajes.Add("ERROR_No se encontro la base de artículos");
            }

            // Without a DNS answer the code skips every download and goes straight to starting the
            // catalog from disk.
            if (Conectado())
            {
                lstMensajes.Add("Internet Detectado");
                worker.ReportProgress(35);

                if (BajarBD())
                {
                    // Shows the spinner before DescargarBD starts writing percentages into it.
                    progressBar2.Visible = true;

                    worker.ReportProgress(43);
                    // Codes: 45 when both files downloaded, 44 when either failed, and 36 when the
                    // manifest date was not newer.
                    if (DescargarBD())
                    {
                        BajaBD = true;
                        lstMensajes.Add("Descargo Nueva base desde Internet");
                        worker.ReportProgress(45);
                    }
                    else
                    {
                        worker.ReportProgress(44);
                    }
                }
                else
                {
                    worker.ReportProgress(36);
                }
                // Aqui bajo el catalogo...
                worker.ReportProgress(59);
                // ActualizarNuevaVersion returns only 0 or 2: 0 when a newer version was found or
                // when any exception occurred, and 2 when the local version is the same or newer.
                int nRetVal = this.ActualizarNuevaVersion();
                if (nRetVal == 0)
                {
                    worker.ReportProgress(60);
                    //Cerramos la aplicacion
                    CerrarAplicacion();
                    //Aqui descomprimo
                    DescomprimirTodo();
                }
                else if (nRetVal == 1)
                {
                    worker.ReportProgress(61);
                }
                else
                {
                    worker.ReportProgress(62);
                }
                worker.ReportProgress(68);
                string Comando = "";
                try
                {
                    Comando = @"c:\EvveliaCatalogo\chequearyabrirlupa.exe";
                    // A plain start is tried first; if it throws, the same executable is started
                    // through the shell with the runas verb, which asks Windows to elevate it.
                    System.Diagnostics.Process.Start(Comando);
                }
                catch (Exception ex)
                {
                    ProcessStartInfo process = new ProcessStartInfo();
                    process.UseShellExecute = true;
                    process.FileName = @"c:\EvveliaCatalogo\chequearyabrirlupa.exe";
                    process.Verb = "runas";
                    process.WindowStyle = ProcessWindowStyle.Minimized;
                    Process p = new Process();
                    p.StartInfo = process;
                    p.Start();
                }

                worker.ReportProgress(100);
                // Removing the icon before closing keeps a stale tray icon from remaining after
                // the process ends.
                notifyIcon1.Icon = null;
                notifyIcon1.Visible = false;

                // Kills processes named procNameLauncher, then closes the form from this worker
                // thread, which is allowed because cross-thread checks are off.
                CerrarLauncher();
                this.Close();
            }
            else
            {
                // No habia net basicamente igual    
                lstMensajes.Add("ERROR_No existe conexión con internet!");
                worker.ReportProgress(34);
                // Offline path: if the catalog executable starts, codes 34 and then 71 are
                // reported and the launcher shuts down; if not, code 72 is reported and the window
                // stays open.
                if (AbrirAplicacion())
                {
                    worker.ReportProgress(71);
                    notifyIcon1.Icon = null;
                    notifyIcon1.Visible = false;
                    CerrarLauncher();
                    this.Close();
                }
                else
                {
                    worker.ReportProgress(72);
                }

            }

            // Handed to RunWorkerCompleted, whose handler does not read it.
            e.Result = lstMensajes;
        }

        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
        }



        /// <summary>
        /// Unpacks the catalog first and the database second. Each step skips itself when its zip
        /// is absent, so the method can run at startup and again after a download.
        /// </summary>
        private void DescomprimirTodo()
        {
            this.DescomprimeCATALOGO();
            if (this.DescomprimeBD())
            {
                //descomprimiooo!
            }
            else
            {
                //BASE DE DATOS NO DESCOMPRIMIDA
            }
        }

        /// <summary>
        /// Builds, but does not open, a connection to the fixed SQLite file; the caller must open
        /// and close it.
        /// </summary>
        public static SQLiteConnection CreateConnectionLite()
        {
            string path = @"c:\EvveliaCatalogo\saasroncal.sqlite";
            string cnString = "Data Source=" + path + ";Version=3;New=True;Compress=True;";
            SQLiteConnection SQLiteCnn = new SQLiteConnection(cnString);
            return SQLiteCnn;
        }

        /// <summary>
        /// Stores the new connection in oCnnLite as well as returning it, replacing any earlier
        /// reference held there.
        /// </summary>
        public SQLiteConnection GetLiteCnn()
        {
            try
            {
                oCnnLite = CreateConnectionLite();
                return oCnnLite;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs one non-query statement on a connection from D_GeneralBD.CreateConnectionLite. Only
        /// SQLiteException is turned into false; other exception types reach the caller.
        /// </summary>
        public bool SQLExecuteLite2(String strsql)
        {
            try
            {
                oCnnLite = D_GeneralBD.CreateConnectionLite();
                oCmdLite = new SQLiteCommand(strsql, oCnnLite);
                oCmdLite.Connection.Open();
                oCmdLite.ExecuteNonQuery();
                oCmdLite.Connection.Close();
                return true;
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
        }

        private void Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Streams the catalog zip into the catalog folder in 32 KB blocks and shows the percentage
        /// on progressBar2. It returns true only when the whole copy finished without an exception.
        /// </summary>
        private bool DescargarCatalogo()
        {
            bool bBajo = false;
            try
            {
                WebClient wc = new WebClient();
                // These handlers are attached, but the copy below reads from the OpenRead stream
                // and updates progressBar2 itself.
                wc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Completed);
                wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
                string path = "http://updates.example/" + NombreCatalogoComprimido;
                string ArchivoDestino = @" C:\" + NombreCarpeta + @"\" + NombreCatalogoComprimido;
                using (Stream stream = wc.OpenRead(path))
                {
                    using (var fileStream = new FileStream(ArchivoDestino, FileMode.Create))
                    {
                        byte[] buffer = new byte[32768];
                        int read;
                        long total = 0;
                        // Content-Length is read after OpenRead, because ResponseHeaders describes
                        // the response that is currently open.
                        long bytesAll = Convert.ToInt64(wc.ResponseHeaders["Content-Length"]);
                        string strFactor = "";
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            total += read;
                            fileStream.Write(buffer, 0, read);
                            // Builds a whole percentage. For example, 16384 of 32768 bytes gives
                            // 0.5, formatted as "50%"; the '%' is replaced by a space and "50 "
                            // parses to 50. If the length header is missing, bytesAll is 0, the
                            // ratio cannot be formatted as a number, the conversion throws and the
                            // method returns false.
                            strFactor = string.Format("{0:0%}", (double)total / bytesAll);
                            progressBar2.Value = Convert.ToInt32(strFactor.Replace('%', ' '));
                        }
                    }
                }
                bBajo = true;
            }
            catch (Exception)
            {
                bBajo = false;
            }
            return bBajo;
        }

        /// <summary>
        /// Downloads the database zip, then a spreadsheet, through one WebClient, both with the
        /// same percentage display as DescargarCatalogo. It returns true only if both finish; if
        /// the second fails, the first file stays on disk and the result is false.
        /// </summary>
        private bool DescargarBD()
        {
            bool bBajo = false;
            try
            {
                WebClient wc = new WebClient();
                wc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Completed);
                wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
                string path = "http://files.example/jallevanEvvelia2.zip";
                // The target name NombreBD + "2.zip" is the name that DescomprimeBD looks for.
                string ArchivoDestino = @" C:\" + NombreCarpetaComun + @"\" + NombreBD + "2.zip";
                using (Stream stream = wc.OpenRead(path))
                {
                    using (var fileStream = new FileStream(ArchivoDestino, FileMode.Create))
                    {
                        byte[] buffer = new byte[32768];
                        int read;
                        long total = 0;
                        // Re-read for each download, because the headers now belong to this
                        // response.
                        long bytesAll = Convert.ToInt64(wc.ResponseHeaders["Content-Length"]);
                        string strFactor = "";
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            total += read;
                            fileStream.Write(buffer, 0, read);
                            strFactor = string.Format("{0:0%}", (double)total / bytesAll);
                            progressBar2.Value = Convert.ToInt32(strFactor.Replace('%', ' '));
                        }

                    }

                }

                path = "http://files.example/EQUIVALENCIAS.xls";
                ArchivoDestino = @" C:\EvveliaCatalogo\EQUIVALENCIAS.xls";
                using (Stream stream = wc.OpenRead(path))
                {
                    using (var fileStream = new FileStream(ArchivoDestino, FileMode.Create))
                    {
                        byte[] buffer = new byte[32768];
                        int read;
                        long total = 0;
                        // Re-read again for the spreadsheet response, so the percentage uses this
                        // file's length and not the zip's.
                        long bytesAll = Convert.ToInt64(wc.ResponseHeaders["Content-Length"]);
                        string strFactor = "";
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            total += read;
                            fileStream.Write(buffer, 0, read);
                            strFactor = string.Format("{0:0%}", (double)total / bytesAll);
                            progressBar2.Value = Convert.ToInt32(strFactor.Replace('%', ' '));
                        }

                    }

                }

                bBajo = true;
            }
            catch (Exception)
            {
                bBajo = false;
            }
            return bBajo;
        }

        /// <summary>
        /// Checks a set of library and executable names and shows a numbered message box for each
        /// one that is missing. The dll names without a folder are resolved against the current
        /// working directory, and the method returns true whatever it finds.
        /// </summary>
        private bool CheckFiles()
        {
            string NombreArchivo;
            bool bArchivosOK = true;
            try
            {

                NombreArchivo = "csNotificaciones.dll";
                string NombreCarpetaTemporal = @"C:\\" + NombreCarpeta + @"\temp";
                string NombreCarpetaPlanoTemporal = @"C:\\" + NombreCarpeta + @"\";
                string Archivo = @"C:\\" + NombreCarpeta + @"\Temp\" + NombreArchivo;
                if (!File.Exists(NombreArchivo))
                {
                    MessageBox.Show("error 1");
                    //No Hay Archivo
                    bArchivosOK = false;
                }
                else
                {
                    bArchivosOK = true;
                }

                string NombreEjecutableFull = @"C:\\" + NombreCarpeta + @"\" + NombreEjecutable + ".exe";
                string NombreEjecutableFull_Host = @"C:\\" + NombreCarpeta + @"\" + NombreEjecutable + ".vshost.exe";
                string NombreBaseDatosFull = @"C:\\" + NombreCarpeta + @"\" + "jallevanSelberia.sqlite";
                string NombreDll1 = "Mayo.Datos.dll";
                string NombreDll2 = "Mayo.Entidades.dll";
                string NombreDll3 = "Mayo.Negocios.dll";
                string NombreDll4 = "SecureApp.dll";
                string NombreDll5 = "sqlite3.dll";
                string NombreDll6 = "System.Data.SQLite.dll";
                string NombreDll7 = "ICSharpCode.SharpZipLib.dll";
                string NombreDll8 = "Interop.IWshRuntimeLibrary.dll";
                if (!File.Exists(NombreEjecutableFull))
                {
                    MessageBox.Show("error 2");
                    //No Hay Archivo
                    bArchivosOK = false;
                }
                if (!File.Exists(NombreEjecutableFull_Host))
                {
                    MessageBox.Show("error 3");
                    bArchivosOK = false;
                }

                if (!File.Exists(NombreDll5))
                {
                    MessageBox.Show("error 4");
                    bArchivosOK = false;
                }

                if (!File.Exists(NombreDll7))
                {
                    MessageBox.Show("error 5");
                    bArchivosOK = false;
                }

                if (!File.Exists(NombreDll8))
                {
                    MessageBox.Show("error 6");
                    bArchivosOK = false;
                }

                if (!File.Exists(NombreDll6))
                {
                    MessageBox.Show("error 7");
                    bArchivosOK = false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("error 8");
                bArchivosOK = false;
            }
            return true;
        }

        /// <summary>
        /// Counts as connected when a fixed public host name resolves through DNS; any failure to
        /// resolve gives false, and no HTTP request is made.
        /// </summary>
        public bool Conectado()
        {
            try
            {
                try
                {
                    IPHostEntry host;
                    host = Dns.GetHostEntry("www.google.com");
                    return true;

                }
                catch
                { return false; }
            }
            catch
            { return false; }
        }

        /// <summary>
        /// Copies one file by name from Path to Destino, creating Destino first and overwriting any
        /// existing copy; only the file-name part of Archivo is used.
        /// </summary>
        private static void SimpleFileCopy(string Archivo, string Path, string Destino)
        {
            Archivo = System.IO.Path.GetFileName(Archivo);

            string sourceFile1 = System.IO.Path.Combine(Path, Archivo);
            string destFile = System.IO.Path.Combine(Destino, Archivo);

            // Create the target folder if it doesn't already
            // exist. 
            if (!System.IO.Directory.Exists(Destino))
            {
                System.IO.Directory.CreateDirectory(Destino);
            }

            // Copy the source file to the target file path.
            System.IO.File.Copy(sourceFile1, destFile, true);
        }

        /// <summary>
        /// Sets curVersion from the executable, as in backgroundWorker1_DoWork_1, then returns true
        /// when the manifest version is newer. A manifest without a version element leaves
        /// newVersion null; any Version compares greater than null, so the result is false.
        /// </summary>
        private bool BajarCatalogo()
        {
            if (File.Exists(ruta))
            {
                curVersion = new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(Form2.ruta).FileVersion);
            }
            else
            {
                curVersion = new Version("1.0.0.0");
            }

            bool bDescarga = false;
            try
            {
                Version newVersion = null;
                string fechabd = "";
                XmlTextReader textReader = new XmlTextReader(NombreRutaXML);
                textReader.DtdProcessing = DtdProcessing.Ignore;
                textReader.MoveToContent();

                string nodeName = "";
                if ((textReader.NodeType == XmlNodeType.Element) && (textReader.Name == "ourfancyapp"))
                {
                    // Recorre el archivo en XML 
                    while (textReader.Read())
                    {
                        if (textReader.NodeType == XmlNodeType.Element)
                            nodeName = textReader.Name;
                        else
                        {
                            if ((textReader.NodeType == XmlNodeType.Text) && (textReader.HasValue))
                            {
                                switch (nodeName)
                                {
                                    // A version text that Version cannot parse throws and lands in
                                    // the catch below, which returns false.
                                    case "version": newVersion = new Version(textReader.Value); break;
                                    case "fechabd": fechabd = textReader.Value; break;
                                }
                            }
                        }
                    }

                    if (curVersion.CompareTo(newVersion) < 0)
                    {
                        //Version nueva encontrada
                        bDescarga = true;
                    }
                }
            }
            catch (Exception ex)
            {
                bDescarga = false;
            }
            return bDescarga;
        }

        /// <summary>
        /// Returns the FileVersion string from the file's version resource; it throws when the file
        /// does not exist.
        /// </summary>
        private string FileVersion(string elPath)
        {
            System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(elPath);
            return info.FileVersion;
        }

        /// <summary>
        /// Reads the catalog manifest and, when its version is newer than curVersion, downloads the
        /// catalog zip and returns 0; otherwise it returns 2. The download result is ignored, so 0
        /// also follows a failed download.
        /// </summary>
        private int ActualizarNuevaVersion()
        {
            int nRetVal = 0;
            // Esc nRetVal = 0; Encontro una actualizacion
            try
            {
                Version newVersion = null;
                string fechabd = "";

                XmlTextReader textReader = new XmlTextReader(NombreRutaXML);
                textReader.DtdProcessing = DtdProcessing.Ignore;

                textReader.MoveToContent();


                string nodeName = "";
                if ((textReader.NodeType == XmlNodeType.Element) && (textReader.Name == "ourfancyapp"))
                {
                    // Recorre el archivo en XML 
                    while (textReader.Read())
                    {
                        if (textReader.NodeType == XmlNodeType.Element)
                            nodeName = textReader.Name;
                        else
                        {
                            if ((textReader.NodeType == XmlNodeType.Text) && (textReader.HasValue))
                            {
                                switch (nodeName)
                                {
                                    case "version": newVersion = new Version(textReader.Value); break;
                                    case "fechabd": fechabd = textReader.Value; break;
                                }
                            }
                        }
                    }
                    // This throws when the executable is missing, or when it has no version
                    // resource and FileVersion is null; the catch then returns 0, and the caller
                    // proceeds to kill the catalog and unpack.
                    string VersionComparar = FileVersion(ruta);
                    VersionComparar = VersionComparar.Replace(".", "");
                    // curVersion must already be set; if it were null, the call would throw and
                    // the catch would again return 0.
                    if (curVersion.CompareTo(newVersion) < 0)
                    {
                        //Version nueva encontrada
                        DescargarCatalogo();
                        BajaCatalogo = true;
                        nRetVal = 0; //se actualiza la version.
                    }
                    else
                    {
                        nRetVal = 2; //No Hay que actualizar
                    }
                }
                // Only reached when nothing above threw; on an exception the reader is left to the
                // garbage collector.
                textReader.Close();
            }
            catch (Exception ex)
            {
                //En caso de que haya un error en la conexión o el xml no se pueda leer
                nRetVal = 0;
            }
            return nRetVal;
        }

        /// <summary>
        /// Downloads one remote file in binary mode into LocalDirectory, keeping the remote file
        /// name. The local file is created before the request is sent, so a file that cannot be
        /// created stops the method before any network traffic.
        /// </summary>
        public static void DownloadFTP(string LocalDirectory, string RemoteFile, string Login, string Password)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(RemoteFile);
            request.Credentials = new NetworkCredential(Login, Password);
            request.KeepAlive = false;
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            request.UseBinary = true;
            request.Proxy = null;
            request.EnableSsl = false;
            int buffLength = 2048;
            byte[] buffer = new byte[buffLength];
            // Path.GetFileName takes the text after the last slash of the URL; for example, a URL
            // ending in "/a.jpg" is saved as a.jpg in the target folder.
            LocalDirectory = Path.Combine(LocalDirectory, Path.GetFileName(RemoteFile));
            using (FileStream saveTo = new FileStream(LocalDirectory, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                try
                {
                    using (Stream readStream = request.GetResponse().GetResponseStream())
                    {
                        int contentLen = readStream.Read(buffer, 0, buffLength);
                        while (contentLen != 0)
                        {
                            saveTo.Write(buffer, 0, contentLen);
                            contentLen = readStream.Read(buffer, 0, buffLength);
                        }
                    }
                }
                catch
                {
                    // A failed download leaves no file, so the next run downloads it again.
                    saveTo.Close();
                    File.Delete(LocalDirectory);
                }
            }
        }

        /// <summary>
        /// Returns false when the file is in use or locked; other exception types, such as access
        /// denied, reach the caller.
        /// </summary>
        private static bool TryToDelete(string f)
        {
            try
            {
                File.Delete(f);
                return true;
            }
            catch (IOException ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Turns the raw FTP listing into the names that need downloading. Each non-empty line must
        /// be at least 39 characters long: the first 8 characters hold the date and the rest from
        /// position 39 holds the name. Shorter lines throw.
        /// </summary>
        private string[] GetFilesToDownload(string ftpList)
        {
            string filesDirectory = @"c:\Distripedidos\Fotos";

            List<string> filesToDnld = new List<string>();
            List<string> nombresArchivos = new List<string>();
            List<string> fechasArchivos = new List<string>();
            string fecha;
            string mes;
            string dia;

            char[] seps = { '\n', '\r' };
            // Splitting on both '\r' and '\n' makes empty strings between CR and LF, which the
            // check below skips.
            string[] ftpListLines = ftpList.Split(seps);
            string fechaCreacion = "";
            string nombre = "";
            foreach (string line in ftpListLines)
            {
                if (line != "")
                {
                    fechaCreacion = line.Substring(0, 8);// to get the last write lineInfo
                    nombre = line.Substring(39, line.Length - 39);
                    fechasArchivos.Add(fechaCreacion);
                    nombresArchivos.Add(nombre);
                }
            }
            int indiceFecha = 0;
            foreach (string file1 in nombresArchivos)
            {
                // fechasArchivos and nombresArchivos were filled in step, so the same index pairs
                // a name with its date.
                string lastWriteDt = fechasArchivos[indiceFecha];

                dia = lastWriteDt.Substring(0, 2);
                mes = lastWriteDt.Substring(3, 2);
                // For a line starting "05-03-21", dia is "05", mes is "03" and fecha is "2021", so
                // the rebuilt string is "03/05/2021".
                fecha = "20" + lastWriteDt.Substring(6, 2);

                //Dia/Mes/Año
                lastWriteDt = mes + "/" + dia + "/" + fecha;

                string completePath = Path.Combine(filesDirectory, file1);


                // Changes the culture of the calling thread for the rest of its life, and
                // Convert.ToDateTime below reads the day before the month: "03/05/2021" becomes 3
                // May 2021.
                Thread.CurrentThread.CurrentCulture =
                new System.Globalization.CultureInfo("es-ES", false);

                lastWriteDt = String.Format("{0:d}", lastWriteDt);
                // For a file that does not exist, GetCreationTime returns the 1601 default, which
                // compares as earlier than any listing date.
                DateTime dt_archivoActual = File.GetCreationTime(completePath);
                DateTime dt_archivoFTP = Convert.ToDateTime(lastWriteDt);

                bool bExiste = File.Exists(completePath);

                // DateTime.CompareTo yields only -1, 0 or 1; a result of -1 means the local copy
                // was created before the listed date.
                if (dt_archivoActual.CompareTo(dt_archivoFTP) > 1)
                {
                    bExiste = false;
                }
                else if (dt_archivoActual.CompareTo(dt_archivoFTP) == -1)
                {
                    TryToDelete(filesDirectory + @"\" + file1);
                    //y Volver a bajar
                    filesToDnld.Add(file1);
                }

                // Missing files are queued here, and a name can also have been queued by the
                // branch above.
                if (!bExiste)
                    filesToDnld.Add(file1);

                indiceFecha++;
            }

            return filesToDnld.ToArray();
        }
        public void BajarFotos()
        {
            try
            {
                string userName = "FTP_USER";
                string password = "FTP_PASSWORD";
                string directory = @"ftp://ftp.photos.example//public_html//FotosZenberio";
                string savepath = @"c:\Distripedidos\Fotos\";
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(directory);
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                request.Proxy = null;
                request.EnableSsl = false;
                request.Credentials = new NetworkCredential(userName, password);

                StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream());
                string tmp = reader.ReadToEnd();
                reader.Close();

                string[] filesToDnld = GetFilesToDownload(tmp);

                foreach (string file in filesToDnld)
                {
                    DownloadFTP(savepath, directory + "/" + file, userName, password);
                }

            }
            catch (Exception ex) { }

        }
        public void BajarFotosMarcas()
        {
            try
            {
                string userName = "FTP_USER";
                string password = "FTP_PASSWORD";
                string directory = @"ftp://ftp.photos.example//public_html//FotosZenberio//FotosMarcas";
                string savepath = @"c:\Distripedidos\Fotos\";
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(directory);
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                request.Proxy = null;
                request.EnableSsl = false;
                request.Credentials = new NetworkCredential(userName, password);

                StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream());
                string tmp = reader.ReadToEnd();
                reader.Close();

                string[] filesToDnld = GetFilesToDownload(tmp);

                foreach (string file in filesToDnld)
                {
                    DownloadFTP(savepath, directory + "/" + file, userName, password);
                }

            }
            catch (Exception ex) { }

        }

        /// <summary>
        /// Asks whether to overwrite a file. Yes returns true and No returns false; Cancel sets
        /// _stop and also returns true.
        /// </summary>
        private bool OverwritePrompt(string fileName)
        {
            DialogResult result = MessageBox.Show("Overwrite " + fileName, "Overwrite?", MessageBoxButtons.YesNoCancel);
            if (result == DialogResult.Cancel)
            {
                _stop = true;
                return (true);
            }
            return (result == DialogResult.Yes);
        }

        /// <summary>
        /// Stops a zip scan by clearing ContinueRunning once _stop has been set.
        /// </summary>
        private void ProcessFileMethod(object sender, ScanEventArgs args)
        {
            if (_stop)
            {
                args.ContinueRunning = false;
            }
        }

        /// <summary>
        /// Extracts every entry of the zip into the given folder with FastZip after a 1.5 second
        /// pause. On failure the exception goes to objBD.setErrorInterfaz and is not rethrown, so
        /// the caller cannot tell that extraction failed.
        /// </summary>
        public void Descomprimir(string strNombredelArchivoZipeado, string strNombredelaCarpetaaCrear)
        {
            try
            {
                Thread.Sleep(1500);
                // Descomprime
                ICSharpCode.SharpZipLib.Zip.FastZip fastZip = new ICSharpCode.SharpZipLib.Zip.FastZip();
                string strFiltro = "";
                fastZip.ExtractZip(strNombredelArchivoZipeado, strNombredelaCarpetaaCrear, strFiltro);
            }
            catch (Exception ex)
            {
                objBD.setErrorInterfaz(ex);
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Returns true only when the database file exists and is larger than 1000 bytes; for
        /// example, a 1000-byte file counts as missing, and so does an empty one.
        /// </summary>
        private bool CheckBD()
        {
            bool res = false;
            FileInfo fArchivo1 = new FileInfo(@"c://" + NombreCarpetaComun + "//" + NombreBD + @".sqlite");
            if (fArchivo1.Exists)
            {
                if (fArchivo1.Length > 1000)
                {
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// Patches the local SQLite database in place: it adds a Marcas2 column when it is absent,
        /// copies article codes into empty alternative-group codes, strips acute accents from
        /// capital vowels in names, and fills empty barcodes from the brand description.
        /// </summary>
        private void CompletarMarcas()
        {
            FileInfo fArchivo1 = new FileInfo(@"c://" + NombreCarpeta + "//" + NombreBD + @".sqlite");
            if (fArchivo1.Exists)
            {
                DataTable dt;
                string SQL;
                double num = 0;
                //Verificar los campos y Actualizar : 

                using (DataTable dtTables = objBD.GetDTLite("pragma table_info (Marcas)"))
                {
                    DataRow[] dr = dtTables.Select("name='Marcas2'");
                    if (dr.Length == 0)  // NO EXISTE EL CAMPO..............
                    {
                        objBD.SQLExecuteLite("ALTER TABLE Marcas ADD COLUMN Marcas2 varchar(50)  DEFAULT ''");
                        objBD.SQLExecuteLite("update Marcas set marcas2=replace(descripcion, SUBSTR(LTRIM(descripcion,REPLACE(descripcion,'#','')),0) ,'')");
                    }
                }



                // COPIAR CODIGO DE ARTICULOS A CODIGO GRUPO ALTERNATIVO

                string sqlCopiarCodigoGrupoAlternativo = @"update articulos
                            set codigogrupoalternativo=(select a2.codigoarticulo from articulos a2 where articulos.id=a2.id)
                            where codigogrupoalternativo isnull
                            ";

                // The correlated subquery matches each row to itself by id, so the result sets
                // codigogrupoalternativo to the row's own codigoarticulo, and only where it is
                // null.
                objBD.SQLExecuteLite(sqlCopiarCodigoGrupoAlternativo);

                // SI HAY NOMBRES CON TILDES CAMBIALOS

                SQL = @"update articulos 
                set nombre=
                (SELECT REPLACE( REPLACE( REPLACE( REPLACE( REPLACE 
                ((NOMBRE),'Á','A'), 'É','E'),'Í','I'),'Ó','O'),'Ú','U') 
                FROM ARTICULOS a where a.id=articulos.id )";

                // Rewrites every row, including names without accents; only uppercase Á, É, Í, Ó
                // and Ú are replaced.
                objBD.SQLExecuteLite(SQL);

                // Verificar si los codigos de barras de los articulos estan vacios y cargarlos.... 
                SQL = "SELECT count( * ) as num   FROM articulos WHERE codigobarra ISNULL;";
                dt = objBD.GetDTLite(SQL);
                if (dt.Rows.Count > 0) num = Convert.ToDouble(dt.Rows[0]["num"]);
                // Requires at least two null barcodes: with exactly one, num is 1 and no update
                // runs.
                if (num > 1)
                {
                    SQL = @"UPDATE articulos SET codigobarra = (SELECT marcas.descripcion FROM marcas
                                WHERE marcas.codigomarca = articulos.marcaid) WHERE codigobarra ISNULL";
                    objBD.SQLExecuteLite(SQL);
                }

            }
            else
            {
                // No existe la Base .sqlite pero llego el archivo comprimido.... 
            }
        }

        /// <summary>
        /// Extracts a zip entry by entry into outputFolder, skipping directory entries and any
        /// entry whose name contains ".ini". It deletes the zip afterwards when deleteZipFile is
        /// true. An empty or null password leaves the stream unencrypted.
        /// </summary>
        public static void UnZipFiles(string zipPathAndFile, string outputFolder, string password, bool deleteZipFile)
        {
            var s = new ZipInputStream(File.OpenRead(zipPathAndFile));
            if (password != null && password != String.Empty)
                s.Password = password;
            ZipEntry theEntry;
            while ((theEntry = s.GetNextEntry()) != null)
            {
                string fileName = Path.GetFileName(theEntry.Name);
                // create directory 
                if (outputFolder != "")
                {
                    Directory.CreateDirectory(outputFolder);
                }
                if (fileName != String.Empty)
                {
                    // Ignoro los archivos  ini asi no regenero BD con config 
                    if (theEntry.Name.IndexOf(".ini") < 0)
                    {

                        string fullPath = outputFolder + "\\" + theEntry.Name;
                        // Removes a space that follows a separator; for example, "C:\x\ a.db"
                        // becomes "C:\x\a.db".
                        fullPath = fullPath.Replace("\\ ", "\\");
                        // Entries whose resolved path falls outside the target folder, such as
                        // "..\x", are skipped rather than written.
                        string basePath = Path.GetFullPath(outputFolder + "\\").TrimEnd('\\', '/') + "\\";
                        if (!Path.GetFullPath(fullPath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                            continue;
                        string fullDirPath = Path.GetDirectoryName(fullPath);
                        if (!Directory.Exists(fullDirPath)) Directory.CreateDirectory(fullDirPath);
                        using (FileStream streamWriter = File.Create(fullPath))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            // Read returns 0 at the end of the current entry, which ends this
                            // entry's copy and lets GetNextEntry move on.
                            while (true)
                            {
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
            // Closing the stream before the optional delete releases the zip file handle so that
            // it can be removed.
            s.Close();
            if (deleteZipFile)
                File.Delete(zipPathAndFile);
        }

        /// <summary>
        /// Unpacks the downloaded database zip, copies the extracted NombreBD + "2.sqlite" over the
        /// live database and deletes the extracted copy. It returns true only when all of this
        /// succeeded; the zip must hold that file name at its root for the copy to find it.
        /// </summary>
        private bool DescomprimeBD()
        {
            bool bDesComprimido = false;
            FileInfo fArchivo2 = new FileInfo(@"c://" + NombreCarpeta + "//" + NombreBD + "2" + @".zip");
            if (fArchivo2.Exists)
            {
                string NombreBaseAComparar = @"c://" + NombreCarpeta + "//" + NombreBD + "2" + ".sqlite";
                string NombreComprimidoAComparar = @"c://" + NombreCarpeta + "//" + NombreBD + "2" + ".zip";
                FileInfo fArchivoBase = new FileInfo(NombreBaseAComparar);
                FileInfo fArchivoComprimido = new FileInfo(NombreComprimidoAComparar);
                try
                {
                    // deleteZipFile is true, so the zip is already gone when
                    // fArchivoComprimido.Delete runs below; deleting a missing file does not
                    // throw.
                    UnZipFiles(@"C:\\" + NombreCarpeta + @"\" + NombreBD + @"2.zip", @"C:\\" + NombreCarpeta + @"\", "", true);
                    string NombreBaseDestino = @"c://" + NombreCarpeta + "//" + NombreBD + ".sqlite";
                    // Overwrites the live database. If the catalog program still had it open, the
                    // copy throws and the method returns false, leaving the extracted file in
                    // place.
                    fArchivoBase.CopyTo(NombreBaseDestino, true);
                    // -------------------------------Borrar la base y renombrar a la base original                    
                    fArchivoBase.Delete();
                    fArchivoComprimido.Delete();
                    fArchivoBase = null;
                    fArchivoComprimido = null;
                    bDesComprimido = true;
                }
                catch (Exception ex)
                {
                }
            }
            return bDesComprimido;
        }

        /// <summary>
        /// Creates the catalog folder if needed and, when the catalog zip is present, extracts it
        /// there and deletes the zip. Failures are swallowed, and the zip is kept if the delete is
        /// not reached.
        /// </summary>
        private void DescomprimeCATALOGO()
        {
            try
            {
                //creo la carpeta si no existiera
                string carpetaEvvelia = @"C:\" + NombreCarpeta;
                if (!Directory.Exists(carpetaEvvelia))
                    Directory.CreateDirectory(carpetaEvvelia);

                FileInfo fArchivo2 = new FileInfo(@"c://" + NombreCarpeta + "//" + NombreCatalogoComprimido);
                if (fArchivo2.Exists)
                {
                    String nombrearchivo = @"C:\\" + NombreCarpeta + @"\" + NombreCatalogoComprimido;
                    String carpeta = @"C:\\" + NombreCarpeta;
                    Descomprimir(nombrearchivo, carpeta);
                    //se elimina luego de descomprimir  
                    fArchivo2.Delete();
                }
            }
            catch (Exception ex)
            {
                //en caso de error no desconpreime  el catalogo 
            }

        }

        /// <summary>
        /// Copies every file from sourceDirName into destDirName, overwriting existing files, and
        /// recurses into subfolders when copySubDirs is true. A missing source throws
        /// DirectoryNotFoundException.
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
        /// Runs InstallUtil from the .NET 2.0 framework folder on the service executable, once the
        /// tool is found on disk. True only means the process was started; the method does not wait
        /// for it or check its exit code.
        /// </summary>
        public bool InstalarServicio()
        {
            bool bRetVal = false;
            try
            {
                string path = Environment.GetEnvironmentVariable("SystemRoot");
                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = Path.Combine(path, @"Microsoft.NET\Framework\v2.0.50727\InstallUtil.exe");
                FileInfo fArchivo2 = new FileInfo(info.FileName);
                if (fArchivo2.Exists)
                {
                    // The path is quoted so that InstallUtil receives it as one argument even if
                    // it contains spaces.
                    info.Arguments = "\"" + nombre_procesoservicio + "\"";
                    info.UseShellExecute = false;
                    System.Diagnostics.Process.Start(info);
                    bRetVal = true;
                }
                else
                {
                    MessageBox.Show("No existe " + info.FileName);
                    bRetVal = false;
                }
            }
            catch (Exception ex)
            {

                bRetVal = false;
            }
            return bRetVal;
        }
        /// <summary>
        /// Starts InstallUtil with /u to uninstall the same executable. The tool's presence is not
        /// checked first, so a missing tool shows up as an exception and a false result.
        /// </summary>
        public bool DesInstalarServicio()
        {
            bool bRetVal = false;
            try
            {
                string path = Environment.GetEnvironmentVariable("SystemRoot");
                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = Path.Combine(path, @"Microsoft.NET\Framework\v2.0.50727\InstallUtil.exe");
                info.Arguments = "/u \"" + nombre_procesoservicio + "\"";
                System.Diagnostics.Process.Start(info);
                bRetVal = true;
            }
            catch (Exception ex)
            {
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// The current process is one of those returned, so a count above 1 means another copy with
        /// the same name is running.
        /// </summary>
        public bool EnEjecucion()
        {
            //obtengo todos los procesos q se están ejecutando con este nombre        
            Boolean res = (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1);
            return res;
        }
        /// <summary>
        /// Starts the catalog executable; on failure it shows the exception message and returns
        /// false.
        /// </summary>
        public bool AbrirAplicacion()
        {
            bool res;
            try
            {
                System.Diagnostics.Process MiProceso = new System.Diagnostics.Process();
                MiProceso.StartInfo.FileName = ruta;
                MiProceso.Start();
                res = true;
            }
            catch (Exception ec)
            {
                MessageBox.Show(ec.Message);
                res = false;
            }
            return res;
        }
        /// <summary>
        /// Static so that copiarArchivos can run it on a separate thread; an empty process list
        /// makes the loop do nothing.
        /// </summary>
        private static void CerrarAplicacion()
        {
            try
            {
                Process[] proccess = Process.GetProcessesByName(procName);
                foreach (Process kill in proccess)
                {
                    // One that exits before Kill, or whose Kill is refused, is passed.
                    try { kill.Kill(); }
                    catch (InvalidOperationException) { }
                    catch (System.ComponentModel.Win32Exception) { }
                }
            }
            catch (NullReferenceException ex)
            {
            }
        }
        /// <summary>
        /// Same pattern as CerrarAplicacion, applied to procNameLauncher.
        /// </summary>
        private static void CerrarLauncher()
        {
            try
            {
                Process[] proccess = Process.GetProcessesByName(procNameLauncher);
                foreach (Process kill in proccess)
                {
                    try { kill.Kill(); }
                    catch (InvalidOperationException) { }
                    catch (System.ComponentModel.Win32Exception) { }
                }

            }
            catch (NullReferenceException ex)
            {
            }
        }
        /// <summary>
        /// Kills the catalog on a background thread and, without waiting for that thread, deletes a
        /// zip under a folder named after the executable; File.Delete does not throw when that file
        /// is absent.
        /// </summary>
        private void copiarArchivos()
        {
            Thread hilo = new Thread(new ThreadStart(CerrarAplicacion));
            hilo.IsBackground = true;
            hilo.Start();

            Console.ForegroundColor = ConsoleColor.Blue;

            File.Delete(@"C:\" + NombreEjecutable + "\\" + NombreEjecutable + " .zip");
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. The code both positions progressBar1
        /// and, for listed values, adds a line to listBox1; codes not listed, such as 100, only
        /// move the bar.
        /// </summary>
        private void backgroundWorker1_ProgressChanged_1(object sender, ProgressChangedEventArgs e)
        {
            // Codes must stay between 0 and 100, the Maximum set in Form2_Load, or setting Value
            // throws.
            this.progressBar1.Value = e.ProgressPercentage;
            //Valores 0 a 100 que se pueden transformar en textos
            switch (e.ProgressPercentage)
            {

                case 9: this.listBox1.Items.Add("Creando archivos"); break;
                case 10: this.listBox1.Items.Add("Generando archivos"); break;
                case 11: break;
                case 20: this.listBox1.Items.Add("Integridad de archivos"); break;
                case 30: this.listBox1.Items.Add("ERROR_No se encontró base de artículos"); break;
                case 34: this.listBox1.Items.Add("ERROR_No existe conexión con internet!"); break;
                case 35: this.listBox1.Items.Add("Internet Detectado"); break;
                case 36: this.listBox1.Items.Add("Base de Datos Actualizada"); break;
                case 37: this.listBox1.Items.Add("Webservice"); break;
                case 38: break;
                case 43: this.listBox1.Items.Add("Descargando datos"); break;
                case 45: this.listBox1.Items.Add("Descarga datos"); break;
                case 55: this.listBox1.Items.Add("Descompresión Exitosa"); break;
                case 54: this.listBox1.Items.Add("ERROR_AL Descomprimir Base desde Internet"); break;
                case 44: this.listBox1.Items.Add("ERROR_AL Descargar Base desde Internet"); break;
                case 59: this.listBox1.Items.Add("Descargando catálogo..."); break;
                case 60: this.listBox1.Items.Add("ERROR_AL Actualizar el catálogo"); break;
                case 61: this.listBox1.Items.Add("No se encontraron nueva versiones"); break;
                case 62: this.listBox1.Items.Add("Nueva versión del catálogo descargada"); break;
                case 68: this.listBox1.Items.Add("Terminando de configurar la BD"); break;
                case 71: this.listBox1.Items.Add("Catálogo Abierto"); break;
                case 72: this.listBox1.Items.Add("ERROR_al abrir el catálogo"); break;
                case 73: this.listBox1.Items.Add("Descargando Fotos"); break;
                case 74: this.listBox1.Items.Add("Fotos Descargadas"); break;
                case 99: this.listBox1.Items.Add("Desactivando Launcher"); break;


            }
        }

        private void backgroundWorker1_RunWorkerCompleted_1(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Unpacks any zips left from an earlier run before anything else, then resets both bars,
        /// starts the fade-in and launches the worker. The worker must start last, because its
        /// handler writes controls from another thread once cross-thread checks are off.
        /// </summary>
        private void Form2_Load(object sender, EventArgs e)
        {
            this.DescomprimirTodo();
            // Switches off the check that would throw when backgroundWorker1_DoWork_1 and the
            // download helpers touch controls from the worker thread.
            CheckForIllegalCrossThreadCalls = false;
            progressBar1.Maximum = 100;
            progressBar1.Step = 1;
            progressBar1.Value = 0;
            progressBar2.Maximum = 100;
            progressBar2.Value = 0;
            this.Opacity = 0;
            // At 0.02 opacity per tick, the fade needs at least 50 ticks of 10 ms, about half a
            // second or more.
            t1.Interval = 10;
            t1.Tick += new EventHandler(fadeIn);
            t1.Start();
            timer3.Enabled = false;
            minutes = 0; hours = 0; seconds = 0;

            // The tiles made here are not added to any Controls collection, so they are never
            // displayed.
            for (int i = 0; i < 15; i++)
            {
                MetroFramework.Controls.MetroTile x = new MetroFramework.Controls.MetroTile();
                x.Height = 20;
                x.Text = "Button " + i;
            }
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Starts the service only when it is currently stopped, then waits up to 5 seconds for it
        /// to run. A missing service or a timeout throws, and both are swallowed.
        /// </summary>
        private void IniciarServicio()
        {
            string serviceName = nombre_servicio;
            ServiceController service = new ServiceController(serviceName);
            int millisec1 = 5000;
            try
            {
                if (service != null)
                {
                    if (service.Status == ServiceControllerStatus.Stopped)
                    {
                        TimeSpan timeout1 = TimeSpan.FromMilliseconds(millisec1);
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, timeout1);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Requests a stop whatever the current state and waits up to 5 seconds; stopping a service
        /// that is already stopped throws, and that is swallowed as well.
        /// </summary>
        private void DetenerServicio()
        {
            string serviceName = nombre_servicio;
            ServiceController service = new ServiceController(serviceName);
            int millisec1 = 5000;
            try
            {
                TimeSpan timeout1 = TimeSpan.FromMilliseconds(millisec1);
                service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, timeout1);

            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Lowers opacity by 0.05 per tick and closes the form when it reaches 0, so from full
        /// opacity it takes about 20 ticks.
        /// </summary>
        private void fadeOut(Object sender, EventArgs e)
        {
            if (Opacity <= 0)
            {
                t1.Stop();
                this.Close();
            }

            else Opacity -= .05;
        }

        /// <summary>
        /// Stops the fade timer once opacity reaches 1; until then each tick adds 0.02.
        /// </summary>
        private void fadeIn(Object sender, EventArgs e)
        {
            if (Opacity >= 1)
                t1.Stop();
            else Opacity += 0.02;
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void metroButton1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Next(0, 13) gives 0 to 12, and the value is cast straight to a color style; timer2 sets
        /// the style back to Silver every 5 seconds.
        /// </summary>
        private void Form2_Click(object sender, EventArgs e)
        {
            Random x = new Random();
            int number = x.Next(0, 13);
            metroStyleManager1.Style = (MetroFramework.MetroColorStyle)number;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Restores the window hidden by Form2_Resize; Show comes first so that the state change
        /// applies to a visible window.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// A minimized launcher leaves the taskbar and stays reachable only through notifyIcon1.
        /// </summary>
        private void Form2_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == this.WindowState)
                Hide();

        }

        /// <summary>
        /// Toggles visibility from the tray. Showing the window also arms timer3 with a 30-second
        /// countdown.
        /// </summary>
        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            if (hidden)
            {
                timer3.Enabled = true;
                minutes = 0;
                hours = 0;
                seconds = 30;
                this.Show();
                hidden = false;
            }
            else
            {
                this.Hide();
                hidden = true;
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            metroStyleManager1.Style = MetroFramework.MetroColorStyle.Silver;
        }

        private void Form2_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void metroButton1_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Counts down one second per tick and stops at all zero. For example, 1 h 0 min 0 s
        /// becomes 0 h 59 min 59 s. The labels show the numbers without padding, except the final
        /// "00".
        /// </summary>
        private void timer3_Tick(object sender, EventArgs e)
        {
            if (minutes == 0 && hours == 0 && seconds == 0)
            {
                timer3.Enabled = false;
                lblHr.Text = "00"; lblMin.Text = "00"; ;
            }
            else
            {

                // When seconds run out, they wrap to 59 and a minute is borrowed; a zero minute
                // count wraps to 59 and borrows an hour, if there is one.
                if (seconds < 1)
                {
                    seconds = 59;
                    if (minutes == 0)
                    {
                        minutes = 59;
                        if (hours != 0) hours--;
                    }
                    else
                    {
                        minutes--;
                    }
                }
                else seconds--;

                lblHr.Text = hours.ToString();
                lblMin.Text = minutes.ToString();

            }
        }

        private void metroPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void timer4_Tick(object sender, EventArgs e)
        {
            if (!backgroundWorker1.IsBusy)
            {
            }
        }

        private void metroToggle1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Looks up processes by the value in nombre_procesoservicio and writes the first one's
        /// private memory size to the console.
        /// </summary>
        private void metroToggle1_CheckedChanged(object sender, EventArgs e)
        {
            Process[] processes = Process.GetProcessesByName(nombre_procesoservicio);
            Int32 memoryUsed = processes[0].PrivateMemorySize;
            Console.WriteLine("Memory used: {0}.", memoryUsed);
        }

        /// <summary>
        /// Clears the tray icon when the form closes by any route, not only through the worker's
        /// shutdown paths.
        /// </summary>
        private void Form2_FormClosed(object sender, FormClosedEventArgs e)
        {
            notifyIcon1.Icon = null;
            notifyIcon1.Visible = false;
        }

        /// <summary>
        /// After five one-second ticks the timer stops, the button is hidden and the worker is
        /// started. If the worker is still running from Form2_Load, RunWorkerAsync throws and the
        /// message is shown.
        /// </summary>
        private void timer5_Tick(object sender, EventArgs e)
        {
            counter--;

            if (counter == 0)
            {
                try
                {
                    timer5.Stop();
                    this.metroButton1.Visible = false;
                    backgroundWorker1.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            // Runs on every tick, so on the last one the caption reads "Cancelar en 0" while the
            // button is hidden.
            this.metroButton1.Text = "Cancelar en " + counter;
        }

        /// <summary>
        /// Stops the countdown, starts the catalog executable directly and kills the launcher
        /// process, so the worker is not started from timer5_Tick.
        /// </summary>
        private void metroButton1_Click_2(object sender, EventArgs e)
        {
            timer5.Stop();
            counter = 0;

            if (AbrirAplicacion())
            {
                notifyIcon1.Icon = null;
                notifyIcon1.Visible = false;
                CerrarLauncher();
            }
            CerrarLauncher();
        }

        /// <summary>
        /// Disposes the container holding the timers, the tray icon and the style components
        /// created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls, timers and tray icon and wires every event handler in
        /// this form. WorkerReportsProgress is set to true here, which backgroundWorker1_DoWork_1
        /// needs to call ReportProgress. timer2 (5 s) and timer4 start enabled, while timer3 and
        /// timer5 (1 s each) wait for code to enable them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
            this.progressBar1 = new MetroFramework.Controls.MetroProgressBar();
            this.progressBar2 = new MetroFramework.Controls.MetroProgressSpinner();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.metroStyleManager1 = new MetroFramework.Components.MetroStyleManager(this.components);
            this.metroStyleExtender1 = new MetroFramework.Components.MetroStyleExtender(this.components);
            this.metroTile1 = new MetroFramework.Controls.MetroTile();
            this.metroButton1 = new MetroFramework.Controls.MetroButton();
            this.lblMin = new MetroFramework.Controls.MetroLabel();
            this.lblHr = new MetroFramework.Controls.MetroLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.timer4 = new System.Windows.Forms.Timer(this.components);
            this.metroToggle1 = new MetroFramework.Controls.MetroToggle();
            this.timer5 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.metroStyleManager1)).BeginInit();
            this.metroTile1.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(6, 152);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(348, 28);
            this.progressBar1.Style = MetroFramework.MetroColorStyle.Silver;
            this.progressBar1.TabIndex = 14;
            this.progressBar1.Visible = false;
            // 
            // progressBar2
            // 
            this.progressBar2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.progressBar2.Location = new System.Drawing.Point(45, 28);
            this.progressBar2.Maximum = 100;
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(85, 85);
            this.progressBar2.Style = MetroFramework.MetroColorStyle.Silver;
            this.progressBar2.TabIndex = 13;
            this.progressBar2.UseSelectable = true;
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.listBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(1)))), ((int)(((byte)(64)))));
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBox1.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.ForeColor = System.Drawing.Color.White;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 16;
            this.listBox1.Location = new System.Drawing.Point(6, 34);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(177, 146);
            this.listBox1.TabIndex = 10;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork_1);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged_1);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted_1);
            // 
            // metroStyleManager1
            // 
            this.metroStyleManager1.Owner = this;
            // 
            // metroTile1
            // 
            this.metroTile1.ActiveControl = null;
            this.metroTile1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(85)))));
            this.metroTile1.Controls.Add(this.progressBar2);
            this.metroTile1.Controls.Add(this.metroButton1);
            this.metroTile1.Controls.Add(this.lblMin);
            this.metroTile1.Controls.Add(this.lblHr);
            this.metroTile1.Location = new System.Drawing.Point(189, 35);
            this.metroTile1.Name = "metroTile1";
            this.metroTile1.Size = new System.Drawing.Size(165, 145);
            this.metroTile1.Style = MetroFramework.MetroColorStyle.Silver;
            this.metroTile1.TabIndex = 15;
            this.metroTile1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.metroTile1.TileTextFontSize = MetroFramework.MetroTileTextSize.Tall;
            this.metroTile1.UseSelectable = true;
            this.metroTile1.UseStyleColors = true;
            // 
            // metroButton1
            //
            this.metroButton1.FontSize = MetroFramework.MetroButtonSize.Medium;
            this.metroButton1.Location = new System.Drawing.Point(40, 98);
            this.metroButton1.Name = "metroButton1";
            this.metroButton1.Size = new System.Drawing.Size(112, 23);
            this.metroButton1.TabIndex = 3;
            this.metroButton1.Text = "Cancelar";
            this.metroButton1.UseSelectable = true;
            this.metroButton1.UseStyleColors = true;
            this.metroButton1.Visible = false;
            this.metroButton1.Click += new System.EventHandler(this.metroButton1_Click_2);
            // 
            // lblMin
            // 
            this.lblMin.AutoSize = true;
            this.lblMin.Location = new System.Drawing.Point(73, 97);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(0, 0);
            this.lblMin.TabIndex = 1;
            this.lblMin.Visible = false;
            // 
            // lblHr
            //
            this.lblHr.AutoSize = true;
            this.lblHr.Location = new System.Drawing.Point(13, 97);
            this.lblHr.Name = "lblHr";
            this.lblHr.Size = new System.Drawing.Size(0, 0);
            this.lblHr.TabIndex = 0;
            this.lblHr.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 30000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipText = "Launcher LUPA";
            this.notifyIcon1.BalloonTipTitle = "Launcher LUPA";
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Launcher LUPA";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            this.timer2.Interval = 5000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timer3
            // 
            this.timer3.Interval = 1000;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // timer4
            // 
            this.timer4.Enabled = true;
            this.timer4.Interval = 800000;
            this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
            // 
            // metroToggle1
            // 
            this.metroToggle1.AutoSize = true;
            this.metroToggle1.Checked = true;
            this.metroToggle1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.metroToggle1.Location = new System.Drawing.Point(239, 31);
            this.metroToggle1.Name = "metroToggle1";
            this.metroToggle1.Size = new System.Drawing.Size(80, 17);
            this.metroToggle1.TabIndex = 4;
            this.metroToggle1.Text = "On";
            this.metroToggle1.UseSelectable = true;
            this.metroToggle1.Visible = false;
            this.metroToggle1.CheckedChanged += new System.EventHandler(this.metroToggle1_CheckedChanged);
            this.metroToggle1.Click += new System.EventHandler(this.metroToggle1_Click);
            // 
            // timer5
            // 
            this.timer5.Interval = 1000;
            this.timer5.Tick += new System.EventHandler(this.timer5_Tick);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 20);
            this.label1.TabIndex = 16;
            this.label1.Text = "Evvelia Repuestos";
            // 
            // Form2
            // 
            this.ApplyImageInvert = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackImagePadding = new System.Windows.Forms.Padding(330, 20, 0, 0);
            this.BackMaxSize = 50;
            this.BorderStyle = MetroFramework.Forms.MetroFormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(360, 184);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.metroToggle1);
            this.Controls.Add(this.metroTile1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.progressBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form2";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.Style = MetroFramework.MetroColorStyle.Silver;
            this.Theme = MetroFramework.MetroThemeStyle.Dark;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form2_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form2_FormClosed);
            this.Load += new System.EventHandler(this.Form2_Load);
            this.Click += new System.EventHandler(this.Form2_Click);
            this.Resize += new System.EventHandler(this.Form2_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.metroStyleManager1)).EndInit();
            this.metroTile1.ResumeLayout(false);
            this.metroTile1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
