/*
 * Registers a fixed set of files so they can be used through COM, handing each name to cRegister.
 * COM DLLs go to RegisterCOM, and .NET assemblies go to RegisterNET using regasm of the running
 * process's bitness. On a 64-bit OS the names in the third list are registered a second time with
 * the opposite bitness's regasm. Each attempt prints its name, then "Done!" only on success; a
 * failure prints cRegister's error message and the loop continues with the next name.
 */
using System;
using System.Collections.Generic;

namespace RegisterSAP2000
{
    internal sealed class RegisterModule
    {
        [STAThread]
        public static void Main()
        {
            // These are the com-dll, if more are needed add here
            List<String> COMDllList = new List<String>();
            
            // Here are the NET assemblies, especially the TYPE based, but never the UI assemblies
            List<String> NETAssemlyList = new List<String>();
            NETAssemlyList.Add("SAP2000v18.dll");
            NETAssemlyList.Add("SAP2000.exe");
            NETAssemlyList.Add("ZenleLixLoadOptimizer.dll");

            // These are the NET assemblies that will be registered for use on the 64 bit OS 
            // We do not register the exes.  We need a 32 and 64 version of the user interface assemblies
            // for a 64 bit OS
            List<String> NET64AssemlyList = new List<String>();
            // Only this DLL is registered for both bitnesses; the exe and the optimizer DLL are
            // registered once, for the current process's bitness.
            NET64AssemlyList.Add("SAP2000v18.dll");
            
            Console.WriteLine();
            Console.WriteLine("*** SAP2000 API Registration Tool ***");
            Console.WriteLine();
            
            foreach (String dll in COMDllList)
            {
                Console.Write(" Registering {0}...", dll);
                // Console.Write left the line open, so on failure the "Error: ..." text from
                // cRegister lands right after "Registering name...".
                if (cRegister.RegisterCOM(dll) == true)
                {
                    Console.WriteLine("Done!");                    
                }
            }

            foreach (String dll in NETAssemlyList)
            {
                Console.Write(" Registering {0}...", dll);
                if (cRegister.RegisterNET(dll, false) == true)
                {
                    Console.WriteLine("Done!");
                }

            }

            // This register the needed version of the DLL on the 64 bit OS for the opposing
            // version of the user interface.  Since the interface assemblies are either 32 or 64 bit
            // but not both (AnyCPU will not work) we need to register both on 64 bit OS's
            if (Environment.Is64BitOperatingSystem)
            {
                // The label only feeds the console message and names the opposite bitness to this
                // process, e.g. a 64-bit process prints "(32bit)".
                String ver = "64";
                if (Environment.Is64BitProcess)
                    ver = "32";
                foreach (String dll in NET64AssemlyList)
                {
                    Console.Write(" Registering {0} ({1}bit)...", dll, ver);
                    // Passing true makes RegisterNET swap to the other Framework directory's
                    // regasm.
                    if (cRegister.RegisterNET(dll, true) == true)
                    {
                        Console.WriteLine("Done!");
                    }

                }
                
            }
        }


    }
    

}
