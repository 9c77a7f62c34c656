// Stand-in for Grasshopper's canvas and GUI types (the host program, not to be had here): mouse events reach the
// attributes; rendering calls succeed without drawing anything.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Grasshopper.GUI
{
    public class GH_CanvasMouseEvent
    {
        public GH_CanvasMouseEvent(MouseButtons button, PointF canvasLocation) { Button = button; CanvasLocation = canvasLocation; }
        public MouseButtons Button { get; }
        public PointF CanvasLocation { get; }
    }
}

namespace Grasshopper.GUI.Canvas
{
    public enum GH_ObjectResponse { Ignore, Capture, Release, Handled }
    public enum GH_CanvasChannel { Wires, Objects, Overlay }
    public enum GH_Palette { Normal, Black, White, Grey }

    public class GH_Viewport
    {
        public float Zoom { get; set; } = 1f;
    }

    public class GH_Canvas
    {
        public GH_Viewport Viewport { get; } = new GH_Viewport();
        public int InvalidateCount { get; private set; }
        /// <summary>
        /// This only counts the calls, unlike Grasshopper's canvas, which schedules a repaint.
        /// </summary>
        public void Invalidate() => InvalidateCount++;
    }

    public class GH_PaletteStyle
    {
        public GH_PaletteStyle(Color fill, Color edge, Color text) { Fill = fill; Edge = edge; Text = text; }
        public Color Fill { get; }
        public Color Edge { get; }
        public Color Text { get; }
    }

    public class GH_CapsuleRenderEngine
    {
        /// <summary>
        /// This returns fixed black and white colours chosen only by palette and lock state.
        /// Grasshopper takes its styles from the skin settings.
        /// </summary>
        public static GH_PaletteStyle GetImpliedStyle(GH_Palette palette, bool selected, bool locked, bool hidden)
            => new GH_PaletteStyle(palette == GH_Palette.Black ? Color.Black : Color.White, Color.Black, locked ? Color.Gray : Color.White);

        /// <summary>
        /// All render methods here have empty bodies and draw nothing, unlike Grasshopper, which
        /// paints the capsule.
        /// </summary>
        public void RenderBackground(Graphics graphics, float zoom, GH_PaletteStyle style) { }
        public void RenderHighlight(Graphics graphics) { }
        public void RenderOutlines(Graphics graphics, float zoom, GH_PaletteStyle style) { }
        public void RenderBackground_Alternative(Graphics graphics, Color color, bool drawOutline) { }
        public void RenderText(Graphics graphics, Color color) { }
    }

    public class GH_Capsule : IDisposable
    {
        private GH_Capsule(RectangleF box, string text) { Box = box; Text = text; }
        public RectangleF Box { get; }
        public string Text { get; }
        public GH_CapsuleRenderEngine RenderEngine { get; } = new GH_CapsuleRenderEngine();

        public static GH_Capsule CreateTextCapsule(RectangleF box, RectangleF textbox, GH_Palette palette, string text, Font font, int radius, int highlight)
            => new GH_Capsule(box, text);

        public void Dispose() { }
    }
}
