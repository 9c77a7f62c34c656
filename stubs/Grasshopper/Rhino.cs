// Stand-in for RhinoCommon (the host program, not to be had here): the geometry the plug-in passes around and
// the host's UI thread, whose queued actions the host runs after the running solution (RunPending).
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Rhino
{
    public static class RhinoApp
    {
        private static readonly BlockingCollection<(Delegate action, object[] args)> Pending = new();

        public static void InvokeOnUiThread(Delegate method, params object[] args) => Pending.Add((method, args));

        // host side: runs the queued actions, waiting up to timeoutMs for the first one; returns how many ran
        public static int RunPending(int timeoutMs = 0)
        {
            int count = 0;
            while (Pending.TryTake(out var item, count == 0 ? timeoutMs : 0))
            {
                item.action.DynamicInvoke(item.args);
                count++;
            }
            return count;
        }
    }
}

namespace Rhino.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public override string ToString() => FormattableString.Invariant($"{X},{Y},{Z}");
    }

    public struct Line
    {
        public Line(Point3d from, Point3d to) { From = from; To = to; }
        public Point3d From { get; set; }
        public Point3d To { get; set; }
        public override string ToString() => $"{From} -> {To}";
    }
}
