// Stand-in for the plug-in interface of the host program that loads the draw methods; the host can't be had here.
using System;
using System.Collections.Generic;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[] drawInfoAndNames, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> drawingFunc) DrawMethod();
    }
}
