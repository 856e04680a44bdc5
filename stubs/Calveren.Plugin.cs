// Stand-in for the Calveren CAD's plug-in API, with only the members the draw methods call: it draws nothing,
// but keeps each object's points, extended data and colour in memory by handle, so that a run can be read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calveren.Plugin
{
    public struct Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override string ToString() => $"({X}, {Y}, {Z})";
    }

    public class CadObject
    {
        public List<Point> Points = new List<Point>();
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public (int R, int G, int B) Color;
    }

    public static unsafe class CCreateObject
    {
        public static readonly Dictionary<ulong, CadObject> Objects = new Dictionary<ulong, CadObject>();
        private static ulong lastHandle;

        private static ulong Add(IEnumerable<Point> points)
        {
            var obj = new CadObject();
            obj.Points.AddRange(points);
            Objects[++lastHandle] = obj;
            return lastHandle;
        }

        private static T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            var items = new T[count];
            fixed (T* p = &first)
                for (int i = 0; i < count; i++) items[i] = p[i];
            return items;
        }

        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            return Add(Read(ref first, count));
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            return Add(Read(ref first, count).SelectMany(h => Objects[h].Points));
        }

        public static ulong BoolUnion(ref ulong first, int count)
        {
            var handles = Read(ref first, count);
            var hand = Add(handles.SelectMany(h => Objects[h].Points));
            foreach (var h in handles) ObjectDelete(h);
            return hand;
        }

        public static void ObjectDelete(ulong hand)
        {
            Objects.Remove(hand);
        }

        public static void ObjectTransform_Z(ulong hand, double angle)
        {
            double c = Math.Cos(angle * Math.PI / 180), s = Math.Sin(angle * Math.PI / 180);
            var points = Objects[hand].Points;
            for (int i = 0; i < points.Count; i++)
                points[i] = new Point(points[i].X * c - points[i].Y * s, points[i].X * s + points[i].Y * c, points[i].Z);
        }

        public static void ObjectMove(ulong hand, Point from, Point to)
        {
            var points = Objects[hand].Points;
            for (int i = 0; i < points.Count; i++)
                points[i] = new Point(points[i].X + to.X - from.X, points[i].Y + to.Y - from.Y, points[i].Z + to.Z - from.Z);
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong hand, string name, string value)
        {
            CCreateObject.Objects[hand].XData[name] = value;
        }

        public static void SetObjectColor(ulong hand, int r, int g, int b)
        {
            CCreateObject.Objects[hand].Color = (r, g, b);
        }
    }
}
