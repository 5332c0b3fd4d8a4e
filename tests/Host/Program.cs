using System;
using System.Linq;
using System.Reflection;

/// <summary>
/// The tests' host program: runs one public static method of a test class, given the rest of the
/// arguments, as a program of its own, so that Application.StartupPath is this folder (where Config/
/// and template/ are copied) and the connection string comes from this program's config.
/// Exit code 1 and the fault on stderr when the method throws.
/// </summary>
static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        try
        {
            Assembly.LoadFrom(args[0]).GetType(args[1]).GetMethod(args[2]).Invoke(null, args.Skip(3).ToArray<object>());
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
            return 1;
        }
    }
}
