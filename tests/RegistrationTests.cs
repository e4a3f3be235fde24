/*
 * Points the registry at a fresh temporary file through SAGE_EXPRESSION_LIBRARIES for each test,
 * then clears the variable and deletes the file afterwards; the registry rereads the variable on
 * every access.
 */
using System;
using System.IO;
using Sage.Expressions.Line50;
using Xunit;

public class RegistrationTests : IDisposable
{
    readonly string file = Path.GetTempFileName();
    readonly string self = typeof(Registration).Assembly.Location;

    public RegistrationTests()
    {
        Environment.SetEnvironmentVariable("SAGE_EXPRESSION_LIBRARIES", file);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("SAGE_EXPRESSION_LIBRARIES", null);
        File.Delete(file);
    }

    [Fact]
    public void RegisterTwiceKeepsOneEntryForThisFile()
    {
        IExpressionRegistration registration = new Registration();
        Assert.True(registration.Register());
        // A second Register still returns true and adds no line.
        Assert.True(registration.Register());
        Assert.Equal(new[] { self }, File.ReadAllLines(file));
    }

    [Fact]
    public void RegisterDropsAnotherFoldersCopyAndKeepsAnUnrelatedLibrary()
    {
        string other = Path.Combine(Path.GetTempPath(), "old", "Sage.Expressions.Line50.dll");
        File.WriteAllLines(file, new[] { other, "/libraries/Other.Library.dll" });
        new Registration().Register();
        // Another folder's copy of this file name is dropped, the unrelated entry is kept, and
        // this assembly's path is appended last.
        Assert.Equal(new[] { "/libraries/Other.Library.dll", self }, File.ReadAllLines(file));
    }
}
