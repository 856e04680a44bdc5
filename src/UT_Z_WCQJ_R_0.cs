/*
 * Builds one 3D solid from numeric dimensions. It derives offsets from the dimensions, lays out
 * four closed rectangular profiles, lofts them in two pairs and unions the two lofts. It then
 * deletes the profiles, rotates and moves the union, stores every input value on it as extended
 * data and colors it from the string parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;
using MainFormWithIterface;
using Calveren.Plugin;
using Point = Calveren.Plugin.Point;
using static System.Math;
using Color = System.Drawing.Color;

namespace DrawMethod_UT_Z_WCQJ_R_0
{
    public class DrawMethod_UT_Z_WCQJ_R_0 : IDrawMethod
    {
        /// <summary>
        /// Returns the single draw-method name with its action. The action reads s as string
        /// parameters and d as numeric ones; every key read below must be present, or the
        /// dictionary lookup throws before any geometry is created.
        /// </summary>
        public (string[] paramName, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> action) DrawMethod()
        {
            return (new[]
            {
                "UT_Z_WCQJ_R_0"
            }, (s, d, tempIds) =>
            {
                double CQL = d["CQL"];
                double H = d["H"];
                double JCJBW = d["JCJBW"];
                double TMH1 = d["TMH1"];
                double WCQJH1 = d["WCQJH1"];
                double WCQW1 = d["WCQW1"];
                double WCQW2 = d["WCQW2"];
                double BP = d["BP"];
                // Fixed offset of 10, added to and subtracted from several positions below.
                double deltadown = 10;
                double W = d["W"];
                // Both a and P arrive in degrees and are converted to radians for the
                // trigonometric calls.
                double a = d["a"] * PI / 180;
                double P = d["P"] * PI / 180;
                double WCQMH2 = d["WCQMH2"];

                double cuHeight = H + TMH1;
                double totalWidth = WCQW1 + WCQW2;

                // wOutD depends on wOutH, and wInH depends on wOutD, so these lines must stay in
                // this order.
                double wOutH = WCQW1 - WCQMH2 / BP;
                double wOutD = cuHeight - TMH1 - (wOutH - W) / Cos(Abs(PI / 2 - a)) * Tan(P);

                double wInH = WCQW1 - (WCQMH2 + wOutD) / BP - JCJBW + deltadown;
                double wInD = wInH - JCJBW;
                double sInH = totalWidth + JCJBW + deltadown;
                double sInD = sInH + JCJBW;
                double ht = cuHeight + WCQJH1;
                // Tan(Abs(PI / 2 - a)) is zero when a is 90 degrees, so sOutH is just deltadown,
                // 10, and the profile y start -(sOutH - deltadown) becomes 0.
                double sOutH = (wInH - deltadown) * Tan(Abs(PI / 2 - a)) + deltadown;
                double sOutD = (sInH - deltadown) * Tan(Abs(PI / 2 - a)) + deltadown;
                double wOutD2 = (wInD - deltadown) * Tan(Abs(PI / 2 - a)) + deltadown;
                double sOutD2 = (sInD - deltadown) * Tan(Abs(PI / 2 - a)) + deltadown;

                var x = d["x"];
                var y = d["y"];
                var z = d["z"];
                var rotationAngle = d["北偏角"];
               

                // Each profile is a rectangle at constant x, running CQL along -y and WCQJH1 down
                // -z. All four use the same corner order, so the loft pairs matching corners.
                // Profiles 1 and 2 start at depth ht, and profiles 3 and 4 start at depth
                // cuHeight.
                Point[] Wairpts1 = new[]
                {
                    new Point(-sInD + deltadown, -(sOutD2 - deltadown), -ht),
                    new Point(-sInD + deltadown, -(sOutD2 - deltadown) - CQL, -ht),
                    new Point(-sInD + deltadown, -(sOutD2 - deltadown) - CQL, -ht - WCQJH1),
                    new Point(-sInD + deltadown, -(sOutD2 - deltadown), -ht - WCQJH1)
                };
                Point[] Wairpts2 = new[]
                {
                    new Point(-wInD + deltadown, -(wOutD2 - deltadown), -ht),
                    new Point(-wInD + deltadown, -(wOutD2 - deltadown) - CQL, -ht),
                    new Point(-wInD + deltadown, -(wOutD2 - deltadown) - CQL, -ht - WCQJH1),
                    new Point(-wInD + deltadown, -(wOutD2 - deltadown), -ht - WCQJH1)
                };
                Point[] Wairpts3 = new[]
                {
                    new Point(-sInH + deltadown, -(sOutD - deltadown), -cuHeight),
                    new Point(-sInH + deltadown, -(sOutD - deltadown) - CQL, -cuHeight),
                    new Point(-sInH + deltadown, -(sOutD - deltadown) - CQL, -cuHeight - WCQJH1),
                    new Point(-sInH + deltadown, -(sOutD - deltadown), -cuHeight - WCQJH1)
                };
                Point[] Wairpts4 = new[]
                {
                    new Point(-wInH + deltadown, -(sOutH - deltadown), -cuHeight),
                    new Point(-wInH + deltadown, -(sOutH - deltadown) - CQL, -cuHeight),
                    new Point(-wInH + deltadown, -(sOutH - deltadown) - CQL, -cuHeight - WCQJH1),
                    new Point(-wInH + deltadown, -(sOutH - deltadown), -cuHeight - WCQJH1)
                };
                // The first array element is passed by ref together with the count; true makes
                // each polyline closed.
                ulong hand1 = CCreateObject.CreatePline(ref Wairpts1[0], Wairpts1.Length, true);
                ulong hand2 = CCreateObject.CreatePline(ref Wairpts2[0], Wairpts2.Length, true);
                ulong hand3 = CCreateObject.CreatePline(ref Wairpts3[0], Wairpts3.Length, true);
                ulong hand4 = CCreateObject.CreatePline(ref Wairpts4[0], Wairpts4.Length, true);

                ulong[] pList1 = new[] { hand1, hand2 };
                ulong[] pList2 = new[] { hand3, hand4 };
                // Profiles 1 and 2 form one loft and profiles 3 and 4 form the other; the two
                // lofts are then unioned.
                ulong handLoft1 = CCreateObject.LoftSolid(ref pList1[0], pList1.Length);
                ulong handLoft2 = CCreateObject.LoftSolid(ref pList2[0], pList2.Length);
                ulong[] pList = new[] { handLoft1, handLoft2 };
                ulong handUnion = CCreateObject.BoolUnion(ref pList[0], pList.Length);
                // Only the union is kept, so the four profile polylines are removed once the lofts
                // exist.
                CCreateObject.ObjectDelete(hand1);
                CCreateObject.ObjectDelete(hand2);
                CCreateObject.ObjectDelete(hand3);
                CCreateObject.ObjectDelete(hand4);

                // The solid is rotated about Z by the 北偏角 value, then moved from the default point
                // to (x, y, z).
                CCreateObject.ObjectTransform_Z(handUnion, rotationAngle);
                CCreateObject.ObjectMove(handUnion, default(Point), new Point(x,y,z));
                foreach (var kvp in s)
                {
                    Tools.AddXData(handUnion, kvp.Key, kvp.Value);
                }

                foreach (var kvp in d)
                {
                    // Numeric values are stored as their ToString text, next to the string
                    // parameters.
                    Tools.AddXData(handUnion, kvp.Key, kvp.Value.ToString());
                }

                // WebColorConverter reads s["color"] as a named or hex color such as "#FF0000";
                // its R, G and B parts set the solid's color.
                Color color = (Color) new WebColorConverter().ConvertFromString(s["color"]);
                Tools.SetObjectColor(handUnion, color.R, color.G, color.B);
            });
        }
    }
}
