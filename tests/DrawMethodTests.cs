/*
 * Runs the draw method against the in-memory CAD table and checks the one object it leaves behind.
 * Draw empties the static table, checks the single name the method reports, runs the action and
 * returns the only remaining object, so Assert.Single fails if zero or several objects remain. One
 * test compares a turned and moved solid point by point with an unturned run at the origin. The
 * other checks where the parameters place the sections.
 */
using System.Collections.Generic;
using System.Linq;
using Calveren.Plugin;
using MainFormWithIterface;
using Xunit;

public class DrawMethodTests
{
    /// <summary>
    /// The dimensions are the same for both tests. Only the placement x, y, z and the 北偏角 angle
    /// vary.
    /// </summary>
    static Dictionary<string, double> Params(double angle, double x, double y, double z) => new Dictionary<string, double>
    {
        ["CQL"] = 3000, ["H"] = 2000, ["JCJBW"] = 300, ["TMH1"] = 500, ["WCQJH1"] = 400, ["WCQW1"] = 1500,
        ["WCQW2"] = 800, ["BP"] = 1.5, ["W"] = 600, ["a"] = 90, ["P"] = 0, ["WCQMH2"] = 300,
        ["x"] = x, ["y"] = y, ["z"] = z, ["北偏角"] = angle
    };

    static CadObject Draw(Dictionary<string, string> s, Dictionary<string, double> d)
    {
        // The table is static, so without clearing it, objects from an earlier run would break
        // Assert.Single.
        CCreateObject.Objects.Clear();
        IDrawMethod method = new DrawMethod_UT_Z_WCQJ_R_0.DrawMethod_UT_Z_WCQJ_R_0();
        var (names, action) = method.DrawMethod();
        Assert.Equal(new[] { "UT_Z_WCQJ_R_0" }, names);
        action(s, d, new List<ulong>());
        return Assert.Single(CCreateObject.Objects.Values);
    }

    [Fact]
    public void DrawsOneColouredSolidTurnedAndMoved()
    {
        // This reference run, at angle 0 and zero offset, gives the points before any turn or
        // move.
        var raw = Draw(new Dictionary<string, string> { ["color"] = "Red" }, Params(0, 0, 0, 0)).Points;
        var s = new Dictionary<string, string> { ["color"] = "#3366CC", ["name"] = "WCQJ" };
        var d = Params(90, 100, 200, 50);
        var solid = Draw(s, d);

        Assert.Equal(16, solid.Points.Count);
        for (int i = 0; i < 16; i++)
        {
            // At 90° the turn about Z maps (x, y) to (-y, x), and then the move adds (100, 200,
            // 50). For example, a raw point (1, 2, 3) is expected at (98, 201, 53). The precision
            // of 6 absorbs the small error from cos 90° not being exactly zero.
            Assert.Equal(-raw[i].Y + 100, solid.Points[i].X, 6);
            Assert.Equal(raw[i].X + 200, solid.Points[i].Y, 6);
            Assert.Equal(raw[i].Z + 50, solid.Points[i].Z, 6);
        }
        // Every entry of both dictionaries is expected as extended data: 2 strings plus 16 numbers
        // give 18 entries.
        Assert.Equal(s.Count + d.Count, solid.XData.Count);
        Assert.Equal("WCQJ", solid.XData["name"]);
        // The number 90 is expected to be stored as the text "90".
        Assert.Equal("90", solid.XData["北偏角"]);
        // "#3366CC" is expected to be read as hex RGB, that is (51, 102, 204).
        Assert.Equal((0x33, 0x66, 0xCC), solid.Color);
    }

    [Fact]
    public void SectionsStandAtTheDepthsAndWidthsOfTheParameters()
    {
        var solid = Draw(new Dictionary<string, string> { ["color"] = "Red" }, Params(0, 0, 0, 0));

        // cuHeight = H + TMH1, ht = cuHeight + WCQJH1
        Assert.Equal(new double[] { -2500, -2900, -3300 }, solid.Points.Select(p => p.Z).Distinct().OrderByDescending(v => v));
        // at a = 90° every section starts at y = 0 and runs CQL long
        Assert.Equal(new double[] { 0, -3000 }, solid.Points.Select(p => p.Y).Distinct());
        // the outer sections stand at WCQW1 + WCQW2 + JCJBW and one more JCJBW
        Assert.Contains(solid.Points, p => p.X == -2600);
        Assert.Contains(solid.Points, p => p.X == -2900);
        Assert.Equal((255, 0, 0), solid.Color);
    }
}
