/*
 * Launches a fixed executable unless another process named JalleVanNet is already running; Main
 * runs the process scan first and starts the executable only when the scan returns false.
 */
using System;
using System.Diagnostics;

namespace chequearyabrirlupa {
    class Program {
        static void Main(string[] args) {
            if (IsExecutingApplication()) {
            }
            else {
                AbrirAplicacion();
            }
        }

        /// <summary>
        /// Abre la aplicacion y devuelve si se pudo iniciar
        /// </summary>
        public static bool AbrirAplicacion() {
            bool ret = false;
            try {
                Process p = new Process();
                p.StartInfo.FileName = @"C:\EvveliaCatalogo\EvveliaRepuestosv2.exe";
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                ret = true;
            }
            catch (Exception erro) {
                // Start failures, such as a missing file, are reported only through the false
                // result, which Main does not read.
                ret = false;
            }
            return ret;

        }

        ///VERIFICADOR DE APLICACION ABIERTA  
        private static bool IsExecutingApplication() {
            try {
                Process current = Process.GetCurrentProcess();
                Process[] processes = Process.GetProcesses();
                foreach (Process process in processes) {
                    // Skipping the current process by Id keeps this launcher from matching itself;
                    // the name match is exact and case-sensitive.
                    if (process.Id != current.Id && process.ProcessName == "JalleVanNet") {
                        return true; // se inicio la app!
                    }
                }
                return false;
            }
            catch (Exception erro) {
                // Any failure while listing processes counts as not running, so Main then tries to
                // launch.
                return false;
            }
        }

    }
}
