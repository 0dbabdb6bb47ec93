/*
 * Checks the XHY draw method against the in-memory drawing: it gets the delegate through
 * IDrawMethod, calls it with fixed inputs and inspects the object tree left in Drawing.Objects.
 * Drawing.Objects is static and shared, so the first test clears it before drawing. The second
 * test only checks that leaving out the "color" string makes the call throw KeyNotFoundException.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DrawMethodTests
{
    /// <summary>
    /// Both tests share these inputs.
    /// </summary>
    static readonly Dictionary<string, double> Numbers = new Dictionary<string, double>
    {
        ["H"] = 2, ["h"] = 0.5, ["H1"] = 0.5, ["H2"] = 1, ["L"] = 3, ["W"] = 1, ["W1"] = 0.5,
        ["ha"] = 60, ["va"] = 45, ["a"] = 0, ["x"] = 100, ["y"] = 200, ["z"] = 10, ["北偏角"] = 30,
    };

    /// <summary>
    /// First checks the point count, then compares each coordinate rounded to 9 decimal places,
    /// which absorbs floating-point error from the trigonometry.
    /// </summary>
    static void AssertPoints(double[,] expected, Point[] actual)
    {
        Assert.Equal(expected.GetLength(0), actual.Length);
        for (int i = 0; i < actual.Length; i++)
        {
            Assert.Equal(expected[i, 0], actual[i].X, 9);
            Assert.Equal(expected[i, 1], actual[i].Y, 9);
            Assert.Equal(expected[i, 2], actual[i].Z, 9);
        }
    }

    [Fact]
    public void DrawsTheBodyLessThePadTurnedMovedWithItsInputsAndColour()
    {
        // Without this, objects from an earlier call would stay in the static dictionary and
        // Assert.Single would fail.
        Drawing.Objects.Clear();
        var (names, drawingFunc) = ((IDrawMethod)new DrawMethod_XHY.DrawMethod_XHY()).DrawMethod();
        var strings = new Dictionary<string, string> { ["color"] = "#00FF80", ["name"] = "pier1" };

        drawingFunc(strings, Numbers, new List<ulong>());

        Assert.Equal(new[] { "XHY" }, names);
        // Only the final difference may remain, so the lofts and outlines must no longer stand as
        // separate entries.
        DrawingObject solid = Assert.Single(Drawing.Objects).Value;
        Assert.Equal("difference", solid.Kind);
        Assert.Equal(new[] { "loft", "loft" }, solid.From.Select(o => o.Kind));
        DrawingObject body = solid.From[0], pad = solid.From[1];
        Assert.Equal(2, body.From.Length);
        Assert.Equal(2, pad.From.Length);
        // At ha = 60 the widths double: the body is 2 * (1 + 2 * 0.5) = 4 wide and the pad 2, and the far outlines
        // lie at x = L cos(ha) = 1.5, shifted by 1.5 tan(ha) sideways and 1.5 tan(va) upward.
        AssertPoints(new double[,] { { 0, -2, 3 }, { 0, -2, -0.5 }, { 0, 2, -0.5 }, { 0, 2, 3 } }, body.From[0].Points);
        // This is 1.5 * tan(60°), about 2.598, the sideways shift of the far outline.
        double side = 1.5 * Math.Sqrt(3);
        AssertPoints(new double[,]
        {
            { 1.5, side - 0.9, 2 }, { 1.5, side - 1, 2.05 }, { 1.5, side - 1, 3.95 }, { 1.5, side - 0.9, 4 },
            { 1.5, side + 0.9, 4 }, { 1.5, side + 1, 3.95 }, { 1.5, side + 1, 2.05 }, { 1.5, side + 0.9, 2 },
        }, pad.From[1].Points);
        Assert.Equal(30, solid.Rotation);
        Assert.Equal(new Point(100, 200, 10), solid.Displacement);
        // Every string input and every number, the numbers as their ToString text, must be
        // attached to the solid.
        Assert.Equal(strings.Concat(Numbers.Select(n => new KeyValuePair<string, string>(n.Key, n.Value.ToString()))), solid.XData);
        // "#00FF80" reads as red 0x00 = 0, green 0xFF = 255 and blue 0x80 = 128.
        Assert.Equal((0, 255, 128), solid.Color);
    }

    [Fact]
    public void ThrowsWithoutAColour()
    {
        var (_, drawingFunc) = ((IDrawMethod)new DrawMethod_XHY.DrawMethod_XHY()).DrawMethod();
        Assert.Throws<KeyNotFoundException>(() => drawingFunc(new Dictionary<string, string> { ["name"] = "pier1" }, Numbers, new List<ulong>()));
    }
}
