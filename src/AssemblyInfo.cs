using System.Reflection;

[assembly: System.Reflection.AssemblyCopyright("Copyright © Sage 2017")]
[assembly: System.Reflection.AssemblyCompany("Sage (UK) Limited")]
[assembly: System.Reflection.AssemblyConfiguration("")]
[assembly: System.Reflection.AssemblyVersion("23.2.4.278")]
[assembly: System.Reflection.AssemblyFileVersion("23.2.4.13799")]
[assembly: System.Reflection.AssemblyProduct("")]
[assembly: System.Reflection.AssemblyTitle("Sage.Expressions.Line50.dll")]
[assembly: System.Reflection.AssemblyDescription("")]
