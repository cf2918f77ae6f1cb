// Stand-in for Ox's run-time library and C# binding; of a member function it runs only
// m_mX = <1,2;3,4>;  return m_mX;  println("text", m_mX);
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// OxMainCmd reads the last word of the command plus ".ox" as source text; stores are counters
/// keying one shared dictionary; creating an object checks for its class declaration and runs the
/// member named like the class, whose body is matched by regular expression.
/// </summary>
static class Ox
{
    record OxObject(string Class, Dictionary<string, double[][]> Members);

    static string s_sCode;
    static Dictionary<IntPtr, object> s_values = new();
    static int s_cStores;

    public static int OxMainCmd(string sCommand)
    {
        string sFile = sCommand.Split(' ').Last() + ".ox";
        if (!File.Exists(sFile))
            return 0;
        s_sCode = File.ReadAllText(sFile);
        return 2;
    }

    public static IntPtr OxStoreCreate(int c)
    {
        s_values[++s_cStores] = null;
        return s_cStores;
    }

    public static void OxStoreDelete(IntPtr pv, int c) => s_values.Remove(pv);

    public static int FOxCreateObject(string sClass, IntPtr rtn, IntPtr pv, int cArg)
    {
        if (!Regex.IsMatch(s_sCode, @"\bclass " + sClass + @"\b"))
            return 0;
        s_values[rtn] = new OxObject(sClass, new());
        FOxCallBackMember(rtn, sClass, rtn, pv, cArg);
        return 1;
    }

    public static int FOxCallBackMember(IntPtr pvClass, string sMember, IntPtr rtn, IntPtr pv, int cArg)
    {
        var obj = (OxObject)s_values[pvClass];
        var body = Regex.Match(s_sCode, obj.Class + "::" + sMember + @"\(\)\s*\{(.*?)\}", RegexOptions.Singleline);
        if (!body.Success)
            return 0;
        foreach (Match m in Regex.Matches(body.Groups[1].Value, @"(\w+) = <(.*?)>;|return (\w+);|println\(""(.*?)"", (\w+)\);"))
        {
            if (m.Groups[1].Success)
                obj.Members[m.Groups[1].Value] = m.Groups[2].Value.Split(';').Select(r => r.Split(',').Select(double.Parse).ToArray()).ToArray();
            else if (m.Groups[3].Success)
                s_values[rtn] = obj.Members[m.Groups[3].Value];
            else
            {
                System.Console.WriteLine(m.Groups[4].Value);
                foreach (var row in obj.Members[m.Groups[5].Value])
                    System.Console.WriteLine(string.Join(" ", row));
            }
        }
        return 1;
    }

    public static int FOxSetDataMember(IntPtr pvClass, string sMember, IntPtr pv)
    {
        ((OxObject)s_values[pvClass]).Members[sMember] = (double[][])s_values[pv];
        return 1;
    }

    public static int OxValHasType(IntPtr pv, int iType) => iType == 3 && s_values[pv] is double[][] ? 1 : 0;

    public static int OxValGetMatr(IntPtr pv) => ((double[][])s_values[pv]).Length;

    public static int OxValGetMatc(IntPtr pv) => ((double[][])s_values[pv])[0].Length;

    public static void OxValGetVecr(IntPtr pv, double[] v) => ((double[][])s_values[pv]).SelectMany(row => row).ToArray().CopyTo(v, 0);

    public static void OxValSetMatZero(IntPtr pv, int r, int c) => s_values[pv] = Enumerable.Range(0, r).Select(i => new double[c]).ToArray();

    public static void OxRunExit() => s_values.Clear();

    public static void OxMainExit() => s_sCode = null;
}
