// Does the host program's part: loads the draw method as an IDrawMethod and runs its action on NAME=VALUE arguments.
using System;
using System.Collections.Generic;
using System.Globalization;
using Calveren.Plugin;
using MainFormWithIterface;

class Program
{
    static void Main(string[] args)
    {
        var s = new Dictionary<string, string>();
        var d = new Dictionary<string, double>();
        foreach (var arg in args)
        {
            // Splitting with a count of 2 cuts only at the first '=', so an argument such as
            // "name=a=b" keeps "a=b" as its value.
            var parts = arg.Split(new[] { '=' }, 2);
            // Values that parse as invariant-culture numbers go to d, as "H=2000" or "x=1.5e3" do;
            // all others, such as "color=Red", stay text in s. A repeated name overwrites its
            // earlier value in the same dictionary.
            if (double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                d[parts[0]] = number;
            else
                s[parts[0]] = parts[1];
        }

        IDrawMethod method = new DrawMethod_UT_Z_WCQJ_R_0.DrawMethod_UT_Z_WCQJ_R_0();
        var (paramName, action) = method.DrawMethod();
        Console.WriteLine("draws: " + string.Join(", ", paramName));
        // The action's results are read back from the static CCreateObject.Objects table below.
        action(s, d, new List<ulong>());

        // Prints each object still in the table after the action, with its colour, points and
        // extended data.
        foreach (var kvp in CCreateObject.Objects)
        {
            Console.WriteLine($"object {kvp.Key}, colour {kvp.Value.Color}");
            foreach (var point in kvp.Value.Points)
                Console.WriteLine("  " + point);
            foreach (var xdata in kvp.Value.XData)
                Console.WriteLine($"  {xdata.Key} = {xdata.Value}");
        }
    }
}
