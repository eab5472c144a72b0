// Stand-in for the .NET Framework's RegAsm, for Mono. "regasm ASSEMBLY [/codebase] [/tlb] [/nologo] [/silent]"
// writes under Registry.ClassesRoot (Mono's own registry store) the CLSID and ProgID keys that RegAsm
// writes for each COM-visible class. /tlb and /nologo are accepted, but no type library is made;
// it prints nothing on success, as with /silent.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

internal class RegAsm
{
    public static int Main(string[] args)
    {
        Assembly assembly;
        try
        {
            assembly = Assembly.LoadFrom(args[0]);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("RegAsm : error RA0000 : " + e.Message);
            return 100;
        }

        foreach (Type type in assembly.GetExportedTypes())
        {
            if (!type.IsClass || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null || !IsComVisible(type))
                continue;

            GuidAttribute guidAttribute = type.GetCustomAttribute<GuidAttribute>(false);
            Guid guid = guidAttribute != null ? new Guid(guidAttribute.Value) :
                new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(type.FullName + "," + assembly.FullName)));
            string clsid = guid.ToString("B").ToUpper();

            // Only InprocServer32 values are written here; RegAsm also sets ThreadingModel to Both
            // in this key and writes the class name and a ProgId subkey under the CLSID key.
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + clsid + @"\InprocServer32"))
            {
                key.SetValue("", "mscoree.dll");
                key.SetValue("Class", type.FullName);
                key.SetValue("Assembly", assembly.FullName);
                key.SetValue("RuntimeVersion", assembly.ImageRuntimeVersion);
                if (Array.IndexOf(args, "/codebase") > 0)
                    key.SetValue("CodeBase", assembly.CodeBase);
            }

            ProgIdAttribute progId = type.GetCustomAttribute<ProgIdAttribute>(false);
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey((progId != null ? progId.Value : type.FullName) + @"\CLSID"))
                key.SetValue("", clsid);
        }
        return 0;
    }

    // Marshal.IsTypeVisibleFromCom is not implemented by Mono: the type's ComVisible, else the assembly's, else true.
    private static bool IsComVisible(Type type)
    {
        ComVisibleAttribute visible = type.GetCustomAttribute<ComVisibleAttribute>(false) ??
            type.Assembly.GetCustomAttribute<ComVisibleAttribute>();
        return visible == null || visible.Value;
    }
}
