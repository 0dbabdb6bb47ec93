// Stand-in for the CAD system's Mrx.Plugin API, which can't be had here: it keeps the drawing in memory and
// records what each call makes, without a geometry kernel.
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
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
    }

    public class DrawingObject
    {
        public string Kind;
        public Point[] Points = new Point[0];
        public DrawingObject[] From = new DrawingObject[0];
        public double Rotation;
        public Point Displacement;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public (int R, int G, int B) Color;
    }

    public static class Drawing
    {
        public static readonly Dictionary<ulong, DrawingObject> Objects = new Dictionary<ulong, DrawingObject>();
        private static ulong lastId;

        internal static ulong Add(DrawingObject o)
        {
            Objects[++lastId] = o;
            return lastId;
        }

        internal static DrawingObject Take(ulong id)
        {
            DrawingObject o = Objects[id];
            Objects.Remove(id);
            return o;
        }

        // Reads count elements from the first one on, as a native API reads an array passed by its first element.
        internal static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            T[] items = new T[count];
            fixed (T* p = &first)
            {
                for (int i = 0; i < count; i++) items[i] = p[i];
            }
            return items;
        }
    }

    public static class CCreateObject
    {
        public static ulong CreatePline(ref Point first, int count, bool closed)
            => Drawing.Add(new DrawingObject { Kind = closed ? "closed polyline" : "polyline", Points = Drawing.Read(ref first, count) });

        public static ulong LoftSolid(ref ulong firstId, int count)
            => Drawing.Add(new DrawingObject { Kind = "loft", From = Drawing.Read(ref firstId, count).Select(id => Drawing.Objects[id]).ToArray() });

        public static ulong BoolDiff(ref ulong firstId, int count)
            => Drawing.Add(new DrawingObject { Kind = "difference", From = Drawing.Read(ref firstId, count).Select(Drawing.Take).ToArray() });

        public static void ObjectDelete(ulong id) => Drawing.Take(id);

        public static void ObjectTransform_Z(ulong id, double angle) => Drawing.Objects[id].Rotation += angle;

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            DrawingObject o = Drawing.Objects[id];
            o.Displacement = new Point(o.Displacement.X + to.X - from.X, o.Displacement.Y + to.Y - from.Y, o.Displacement.Z + to.Z - from.Z);
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value) => Drawing.Objects[id].XData[key] = value;

        public static void SetObjectColor(ulong id, int r, int g, int b) => Drawing.Objects[id].Color = (r, g, b);
    }
}
