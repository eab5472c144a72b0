/*
 * Runs Windows registration tools as hidden child processes and reports the outcome as a bool
 * instead of throwing. RegisterCOM runs regsvr32 in silent mode. RegisterNET runs regasm from the
 * current runtime directory, optionally swapped to the other bitness's Framework folder, and first
 * tries to log the attempt to the Application event log. Both methods block until the tool exits
 * and treat a nonzero exit code as failure.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System;

namespace RegisterSAP2000
{

    /// <summary>
    /// Class for code quickly registering various forms of extensions
    /// </summary>
    internal class cRegister
    {


        /// <summary>
        /// Returns true only when regsvr32 starts and exits with code 0; every exception, including
        /// one thrown by Process.Start, is caught and printed, so callers only ever see false.
        /// </summary>
        internal static bool RegisterCOM(string assemblyName)
        {
            

            try
            {

                using Process process = new Process();
                ProcessStartInfo startInfo = process.StartInfo;
                startInfo.FileName = "regsvr32.exe";
                startInfo.Arguments = "-s " + assemblyName;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;

                // A false return from Start is turned into an exception so it shares the same
                // console error path as a failed exit code.
                if (!process.Start())
                    throw new ApplicationException("Could not register " + assemblyName);
                // ExitCode can only be read after the process has exited, so this wait must come
                // first.
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new ApplicationException("Failed to register " + assemblyName);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }

            return false;
        }


        internal static bool RegisterNET(string assemblyName, bool isAlternateBit)
        {
            //We need pass the following switches to regasm:
            //
            //   /codebase The path is stored in the registry so that the assembly can be located during activation.
            //   /tlb Exports the assembly to the specified type library and registers it.
            //   /nologo Prevents RegAsm from displaying the logo.
            //   /silent Silent success messages.
            //
            string swiches = " /codebase /tlb /nologo /silent";

            //First we need to find RegAsm.exe on this system, it is 
            //in the runtime directory of the current framework.
            //Get the directory and add RegAsm.exe to the end.
            string regasmPath = System.IO.Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "regasm.exe");

            //On 64-bit Windows there are two copies of each framework version, 
            // one in Microsoft.NET\Framework and one in Microsoft.NET\Framework64. 
            // RuntimeEnvironment.GetRuntimeDirectory will return the directory 
            // of the current process, so in a 32-bit process regasm.exe is invoked from the 
            // Microsoft.NET\Framework dir.  
            // So we need to reinterpret if we are in a 32bit (WOW) or 64bit process and we
            // want to register a 64bit project or vice versa.
            if (isAlternateBit)
            {
                // A 64-bit process turns ...\Framework64\<version>\regasm.exe into
                // ...\Framework\<version>\regasm.exe. The trailing backslash keeps the reverse
                // replace from matching inside "Framework64". If neither pattern occurs, the path
                // is left unchanged and the current bitness's regasm runs.
                if (Environment.Is64BitProcess)
                    regasmPath = 
                        regasmPath.Replace("\\Framework64\\", "\\Framework\\");
                else
                    regasmPath =
                        regasmPath.Replace("\\Framework\\", "\\Framework64\\");
            }

            // In order to see output of attempts and for debugging purposes, we write to
            // windows event log
            // create event log SAP2000 Register
            try
            {
                string LogMessage = 
                    "Registering " + assemblyName + " with " + regasmPath;

                string LogSource = "RegisterSAP2000";
                string LogName = "Application";

                // Any failure here, such as lacking rights to create the source, is swallowed by
                // the empty catch so logging never stops the registration below.
                if (!EventLog.SourceExists(LogSource))
                {
                    EventLog.CreateEventSource(LogSource, LogName);
                }

                EventLog.WriteEntry(LogSource, LogMessage);
            }
            catch (Exception e)
            {
            }

            // Use RegAsm to register.
            try
            {

                using Process process = new Process();
                ProcessStartInfo startInfo = process.StartInfo;
                startInfo.FileName = regasmPath;
                startInfo.Arguments = assemblyName + swiches;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;

                if (!process.Start())
                    throw new ApplicationException("Could not register " + assemblyName);
                process.WaitForExit();
                // Regasm's exit code is the only success signal, since /silent suppresses its
                // success messages.
                if (process.ExitCode != 0)
                    throw new ApplicationException("Failed to register " + assemblyName);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }

            return false;
        }

    }
}
