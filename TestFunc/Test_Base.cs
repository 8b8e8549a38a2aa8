using DosManXN;
using ModManXN;
using System;
using System.IO;

namespace TestFunc
{

/// <summary>
/// Each sample creates its own model manager and dosage manager and runs one scenario through
/// Execute against a model folder.
/// </summary>
public abstract class Test_Base
{
    protected XModMan ModMan;
    protected XDosMan DosMan;

    /// <summary>
    /// Runs the scenario against the current directory.
    /// </summary>
    public virtual void Execute()
    {
        Execute(Directory.GetCurrentDirectory());
    }

    public virtual void Execute(string ModPath)
    {
    }

    public Test_Base()
    {
        this.ModMan = new XModManClass();
        this.DosMan = new XDosManClass();
    }

    public void Destroy()
    {
        this.ModMan = null;
        this.DosMan = null;
    }

    // helper methods

    protected void Print(string s)
    {
        Console.Write(s);
    }

    protected void Println(string s)
    {
        Console.WriteLine(s);
    }

    protected void Pause()
    {
        Console.WriteLine("Press enter to continue ...");
        Console.ReadLine();
    }

    /// <summary>
    /// Pauses after every n-th item counting from zero, so with n = 10 it stops after items 9, 19,
    /// 29 and so on; n must not be zero.
    /// </summary>
    protected void Pause(int i, int n)
    {
        if ((i+1) % n == 0)
            Pause();
    }

    public string fmt(string s, int width)
    {
        return s.PadLeft(width);
    }

    /// <summary>
    /// Pads a number to a fixed width with prec decimals and group separators, e.g. 1234.5 with
    /// width 10 and prec 2 gives "  1,234.50".
    /// </summary>
    public string fmt(double num, int width, int prec)
    {
        return num.ToString("n"+prec).PadLeft(width);
    }

    protected void PrintRegimen(XRegimen R)
    {
        Println(fmt(R.Roa.ToString(), 7) + fmt(R.Dl, 12, 2) + fmt(R.Tau, 8, 2) + fmt(R.Tinf, 6, 2) + fmt(R.Ndos.ToString(), 4));
    }

    protected void PrintProfile(XProfile P)
    {
        Println(fmt(P.Cmax, 10, 4) + fmt(P.Cmin, 10, 4) + fmt(P.Cave, 10, 4));
    }
}

}
