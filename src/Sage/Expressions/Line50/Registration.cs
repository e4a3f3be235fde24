/*
 * Makes sure the expression library registry holds exactly one entry for this assembly's file.
 * Entries with the same file name but another location, or not backed by this loaded assembly, are
 * unregistered. The current path is registered if no entry already matched it.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace Sage.Expressions.Line50
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("5BAB6A12-7939-337F-AD5A-310E3BAA3ADA")]
    public interface IExpressionRegistration
    {
        bool Register();
    }

	[System.Runtime.InteropServices.Guid("1756C0EC-B39E-45AE-8F11-67DC985BB6F4")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Registration : IExpressionRegistration
    {
        [System.Runtime.InteropServices.ComVisible(true)]
        public bool Register()
        {
            System.Reflection.Assembly assembly = typeof(Registration).Assembly;
            // CodeBase is a URI, so it is turned into a local file path to compare with the stored
            // filenames.
            string path = new Uri(assembly.CodeBase).LocalPath;
            ExpressionLibraryRegistry currentLibraryRegistry = ExpressionLibraryRegistry.Current;
            ICollection<RegisteredExpressionLibrary> RegisteredLibraries = currentLibraryRegistry.Registered;

            bool found = false;
            List<string> obsoleteLibraries = new List<string>();

            // find the other version(s) of this product, if they exist..
            foreach (RegisteredExpressionLibrary rel in RegisteredLibraries)
            {                              
                    // Entries are matched by file name only, ignoring case, so copies in other
                    // folders are caught too.
                    if (string.Compare(System.IO.Path.GetFileName(rel.Filename), "Sage.Expressions.Line50.dll", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // An entry counts as current only if both the path and the loaded assembly
                        // match. Each other filename is queued once.
                        if (string.Compare(rel.Filename, path, StringComparison.OrdinalIgnoreCase) == 0 && rel.Type != null && rel.Type.Assembly == assembly)
                            found = true;
                        else if (obsoleteLibraries.Contains(rel.Filename) == false)
                            obsoleteLibraries.Add(rel.Filename);
                    }
            }
        
                // remove obsolete entries
            foreach (string obsolete in obsoleteLibraries)
            {
                // Removal happens after the scan, so the registry is not changed while it is being
                // enumerated.
                currentLibraryRegistry.Unregister(obsolete);
            }
                // check if it's already got a registration to this file
            if (found == false)
                currentLibraryRegistry.Register(path);


            // Always reports success; failures would surface as exceptions from the registry
            // calls.
            return true;
        }
    }
}

#pragma warning restore 1591
