/*
 * Builds one parametric solid for a drawing method listed under the name "XHY": the lambda reads
 * sizes and angles from the double dictionary, lofts a rectangular profile at x = 0 to a copy
 * shifted along the slant set by the horizontal and vertical angles, lofts a chamfered pad profile
 * along the same path, and passes both solids to BoolDiff. The resulting solid is rotated about Z,
 * moved to (x, y, z), tagged with every input entry as extended data and coloured from s["color"].
 * Each profile polyline is deleted once its loft exists.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;

namespace DrawMethod_XHY
{
    public class DrawMethod_XHY : IDrawMethod
    {
        /// <summary>
        /// The tuple pairs the display names with the drawing lambda, so nothing is drawn until the
        /// caller invokes it. Every d key read below must be present, or the Dictionary indexer
        /// throws KeyNotFoundException before any object is created.
        /// </summary>
        public (string[] drawInfoAndNames, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> drawingFunc) DrawMethod()
            => (new string[] { "XHY" }, (Dictionary<string, string> s, Dictionary<string, double> d, List<ulong> tempIds) =>
        {
            double cz_height = d["H"];
            double tg_height = d["h"];
            double tg_height_addinNeedHole = d["H1"];
            double tg_height_maxHole = d["H2"];
            double tg_xExtend = d["L"];
            double tg_width_cz = d["W"];
            double tg_width_stPad = d["W1"];
            // Angles arrive in degrees and become radians here for Math.Cos and Math.Tan.
            double inAngleHorizontal = d["ha"] * Math.PI / 180;
            double inAngleVertical = d["va"] * Math.PI / 180;
            double outAngle = d["a"] * Math.PI / 180;
            // Chamfer size cut from each pad corner; on the y axis it is divided by cos(ha) like
            // the widths.
            double tgDecrease = 0.05;
            // Distance in x between the two profiles; the y shift used below is tgoffset·tan(ha) =
            // L·sin(ha), so the shifted profile sits L away from the first in the XY plane.
            double tgoffset = tg_xExtend * Math.Cos(inAngleHorizontal);
            // Dividing by cos(ha) widens the section in y so the slanted body keeps width W across
            // its run, e.g. W = 2 and ha = 60° give 4.
            double inoff_pad_width = tg_width_cz / Math.Cos(inAngleHorizontal);
            double inoff_stPad_width = tg_width_stPad / Math.Cos(inAngleHorizontal);
            // Example with ha = 0, W = 2, W1 = 0.5: total width 3, so the body spans y ±1.5 and
            // the pad ±1, leaving 0.5 on each side.
            double inoff_width = inoff_pad_width + inoff_stPad_width * 2;
            double x = d["x"];
            double y = d["y"];
            double z = d["z"];
            double yaw = d["北偏角"];

            // Rectangle in the x = 0 plane from z = h − H2 up to z = h + H + H1; with H = 1, H1 =
            // 0.2, h = 0.3, H2 = 0.5 it runs from −0.2 to 1.5.
            Point[] outerPoints = new Point[]{
                new Point(0,-inoff_width/2, cz_height+tg_height_addinNeedHole+tg_height),
                new Point(0,-inoff_width/2,-tg_height_maxHole+tg_height),
                new Point(0, inoff_width/2,-tg_height_maxHole+tg_height),
                new Point(0, inoff_width/2, cz_height+tg_height_addinNeedHole + tg_height)
            };
            // Same corners in the same order, shifted by (tgoffset, tgoffset·tan ha, tgoffset·tan
            // va).
            Point[] innerPoints = new Point[] {
                 new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)-inoff_width/2,tgoffset*Math.Tan(inAngleVertical)+cz_height+tg_height_addinNeedHole+tg_height)
                ,new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)-inoff_width/2,tgoffset*Math.Tan(inAngleVertical)-tg_height_maxHole+tg_height)
                ,new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)+inoff_width/2,tgoffset*Math.Tan(inAngleVertical)-tg_height_maxHole+tg_height)
                ,new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)+inoff_width/2,tgoffset*Math.Tan(inAngleVertical)+cz_height+tg_height_addinNeedHole+tg_height)
            };

            // Passing a ref to element 0 with the length hands the whole point array to
            // CreatePline; true closes the outline.
            ulong outerId = CCreateObject.CreatePline(ref outerPoints[0], outerPoints.Length, true);//创建主体底盘厚板
            ulong innerId = CCreateObject.CreatePline(ref innerPoints[0], innerPoints.Length, true);
            ulong[] outerInnerIds = { outerId, innerId };
            ulong outerSolid = CCreateObject.LoftSolid(ref outerInnerIds[0], outerInnerIds.Length);
            // The loft is already a separate object, so the outlines are removed to leave no
            // construction lines.
            CCreateObject.ObjectDelete(outerId);
            CCreateObject.ObjectDelete(innerId);

            // Octagon: the pad rectangle, pad width wide and H tall from z = h, with each corner
            // cut by tgDecrease.
            Point[] out_stPad = new Point[]{
                new Point(0,-inoff_pad_width/2+tgDecrease/Math.Cos(inAngleHorizontal),tg_height),
                new Point(0,-inoff_pad_width/2,tg_height+tgDecrease),
                new Point(0,-inoff_pad_width/2,tg_height+cz_height-tgDecrease),
                new Point(0,-inoff_pad_width/2+tgDecrease/Math.Cos(inAngleHorizontal), tg_height+cz_height),

                new Point(0,inoff_pad_width/2-tgDecrease/Math.Cos(inAngleHorizontal),tg_height+cz_height),
                new Point(0,inoff_pad_width/2,tg_height+cz_height-tgDecrease),
                new Point(0,inoff_pad_width/2,tg_height+tgDecrease),
                new Point(0,inoff_pad_width/2-tgDecrease/Math.Cos(inAngleHorizontal),tg_height)
                };
            Point[] in_stPad = new Point[]{
                new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)-inoff_pad_width/2 +tgDecrease/Math.Cos(inAngleHorizontal),tgoffset*Math.Tan(inAngleVertical)+tg_height),
                new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)-inoff_pad_width/2,tgoffset*Math.Tan(inAngleVertical)+tg_height+tgDecrease),
                new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)-inoff_pad_width/2,tgoffset*Math.Tan(inAngleVertical)+tg_height+cz_height-tgDecrease),
                new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)-inoff_pad_width/2+tgDecrease/Math.Cos(inAngleHorizontal),tgoffset*Math.Tan(inAngleVertical)+tg_height+cz_height),

                new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)+inoff_pad_width/2-tgDecrease/Math.Cos(inAngleHorizontal),tgoffset*Math.Tan(inAngleVertical)+tg_height+cz_height),
                new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)+inoff_pad_width/2,tgoffset*Math.Tan(inAngleVertical)+tg_height+cz_height-tgDecrease),
                new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)+inoff_pad_width/2,tgoffset*Math.Tan(inAngleVertical)+tg_height+tgDecrease),
                new Point(tgoffset,tgoffset*Math.Tan(inAngleHorizontal)+inoff_pad_width/2-tgDecrease/Math.Cos(inAngleHorizontal),tgoffset*Math.Tan(inAngleVertical)+tg_height)
            };

            ulong out_stPadPLine = CCreateObject.CreatePline(ref out_stPad[0], out_stPad.Length, true);
            ulong in_stPadPLine = CCreateObject.CreatePline(ref in_stPad[0], in_stPad.Length, true);
            ulong[] out_in_stPadPLine = { out_stPadPLine, in_stPadPLine };
            ulong out_in_stPadSolid = CCreateObject.LoftSolid(ref out_in_stPadPLine[0], out_in_stPadPLine.Length);

            CCreateObject.ObjectDelete(out_stPadPLine);
            CCreateObject.ObjectDelete(in_stPadPLine);
            ulong[] outerAndPadSolids = { outerSolid, out_in_stPadSolid };

            // The main body is first in the array and the pad second; BoolDiff returns the single
            // solid that the remaining steps act on.
            ulong boolDiffSolid = CCreateObject.BoolDiff(ref outerAndPadSolids[0], outerAndPadSolids.Length);
            // Rotating before the move turns the solid about the origin rather than about (x, y,
            // z); yaw is passed as read from d.
            CCreateObject.ObjectTransform_Z(boolDiffSolid, yaw);
            CCreateObject.ObjectMove(boolDiffSolid, default(Point), new Point(x, y, z));

            // Every string entry, including "color", is stored on the solid as extended data.
            foreach (KeyValuePair<string, string> item in s)
            {
                Tools.AddXData(boolDiffSolid, item.Key, item.Value);
            }
            foreach (KeyValuePair<string, double> item in d)
            {
                // Numbers are stored as text through ToString, which follows the current culture.
                Tools.AddXData(boolDiffSolid, item.Key, item.Value.ToString());
            }
            // WebColorConverter accepts colour names or #RRGGBB text; a missing "color" key throws
            // after the solid already exists.
            System.Drawing.Color color = (System.Drawing.Color)new System.Web.UI.WebControls.WebColorConverter().ConvertFromString(s["color"]);
            Tools.SetObjectColor(boolDiffSolid, color.R, color.G, color.B);
        });
    }
}
