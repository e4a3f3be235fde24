// Stand-in for the host program's registry of expression libraries. It keeps the registered paths
// in a plain text file, one a line: the file named by SAGE_EXPRESSION_LIBRARIES, else
// ExpressionLibraries.txt beside the running program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Sage.Expressions
{
    public class ExpressionLibraryRegistry
    {
        public static ExpressionLibraryRegistry Current
        {
            get { return new ExpressionLibraryRegistry(); }
        }

        string ListFile
        {
            get
            {
                return Environment.GetEnvironmentVariable("SAGE_EXPRESSION_LIBRARIES")
                    ?? Path.Combine(AppContext.BaseDirectory, "ExpressionLibraries.txt");
            }
        }

        List<string> Paths
        {
            get { return File.Exists(ListFile) ? File.ReadAllLines(ListFile).Where(l => l.Length > 0).ToList() : new List<string>(); }
        }

        public ICollection<RegisteredExpressionLibrary> Registered
        {
            get { return Paths.Select(p => new RegisteredExpressionLibrary(p)).ToList(); }
        }

        public void Register(string path)
        {
            File.AppendAllLines(ListFile, new[] { path });
        }

        public void Unregister(string filename)
        {
            File.WriteAllLines(ListFile, Paths.Where(p => p != filename));
        }
    }

    public class RegisteredExpressionLibrary
    {
        public RegisteredExpressionLibrary(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; }

        /// <summary>
        /// A function library class of the assembly at Filename, or null where no such file is there.
        /// </summary>
        public Type Type
        {
            get
            {
                if (!File.Exists(Filename))
                    return null;
                return Assembly.LoadFrom(Filename).GetExportedTypes()
                    .FirstOrDefault(t => t.IsDefined(typeof(FunctionLibraryAttribute), false));
            }
        }
    }
}
