/*
 * Runs one test class named on the command line: finds the matching type in the TestFunc assembly,
 * creates it, calls Execute, prints any exception and calls Destroy on any created instance.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using TestFunc;

internal class Test
{
   public const int ERROFF = -2147221504;

   public static void Main (string[] args)
   {
      Test_Base TestClass = null;
      try
      {
         if (args.Length != 1)
            throw new Exception ("Usage: Test <class>");
         TestClass = LoadTestClass (args[0]);
         TestClass.Execute ();
      }
      catch (COMException e)
      {
         Console.WriteLine ("COMException: " + e.Message);
         // Prints the COM error code as an offset above ERROFF rather than as the raw HRESULT.
         Console.WriteLine ("ErrorCode   : " + (e.ErrorCode - ERROFF));
      }
      catch (Exception e)
      {
         Console.WriteLine ("Exception   : " + e.Message);
      }
      finally
      {
         if (TestClass != null) TestClass.Destroy ();
         Console.WriteLine ("\nPress enter to exit");
         Console.ReadLine ();
      }
   }

   private static Test_Base LoadTestClass (string ClassName)
   {
      Type[] t = Assembly.Load ("TestFunc").GetTypes ();
      // Compares simple type names case-sensitively, and the first match is created.
      foreach (Type ti in t)
         if (ClassName == ti.Name) return (Test_Base) Activator.CreateInstance (ti);

      return null;
   }
}
