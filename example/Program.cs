// Does the host program's part for the XHY draw method: loads it, calls its drawing function with the inputs
// given as key=value arguments, and prints what the CAD stand-in's drawing then holds.
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            IDrawMethod plugin = new DrawMethod_XHY.DrawMethod_XHY();
            var (names, drawingFunc) = plugin.DrawMethod();
            Console.WriteLine("draw methods: " + string.Join(", ", names));

            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            foreach (string arg in args)
            {
                // Every argument must contain '='. One without it gives IndexOf -1, and
                // Substring(0, -1) then throws ArgumentOutOfRangeException. The split is made at
                // the first '=', so "a=b=c" gives key "a" and value "b=c".
                int eq = arg.IndexOf('=');
                string key = arg.Substring(0, eq), value = arg.Substring(eq + 1);
                // Values that parse as invariant-culture floats go to d, and all others go to s.
                // For example, "H=2" sets d["H"] = 2 and "color=#00FF80" lands in s. A repeated
                // key keeps its last value.
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number)) d[key] = number;
                else s[key] = value;
            }
            // The third argument is passed as an empty id list.
            drawingFunc(s, d, new List<ulong>());

            // Whatever the draw function left in the shared static drawing is listed by id.
            foreach (KeyValuePair<ulong, DrawingObject> item in Drawing.Objects)
            {
                DrawingObject o = item.Value;
                Console.WriteLine($"object {item.Key}: {o.Kind}");
                PrintSources(o, "  ");
                Console.WriteLine($"  rotation {o.Rotation}, displacement {Format(o.Displacement)}, colour {o.Color}");
                foreach (KeyValuePair<string, string> x in o.XData) Console.WriteLine($"  xdata {x.Key} = {x.Value}");
            }
        }

        /// <summary>
        /// Walks the From chain depth-first, one line per source object, adding two spaces of
        /// indent per level. A difference of two lofts prints the lofts at two spaces and their
        /// outlines at four.
        /// </summary>
        static void PrintSources(DrawingObject o, string indent)
        {
            foreach (DrawingObject source in o.From)
            {
                // The object's kind comes first, then each of its points.
                Console.WriteLine(indent + string.Join(" ", source.Points.Select(Format).Prepend(source.Kind)));
                PrintSources(source, indent + "  ");
            }
        }

        /// <summary>
        /// Uses invariant culture and at most three decimals, dropping trailing zeros, so 1.5 *
        /// sqrt(3) prints as 2.598 and 3.0 as 3.
        /// </summary>
        static string Format(Point p) => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", p.X, p.Y, p.Z);
    }
}
