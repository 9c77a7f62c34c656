/*
 * Component attributes that draw a 20-unit button strip under a Grasshopper component and route
 * clicks on it to OnButtonPressed. Layout enlarges the component bounds to hold the strip, and
 * Render draws it with a highlight and a hover tint. The mouse handlers keep the hover and pressed
 * flags current and redraw the canvas when they change.
 */
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MxFGrasshopper.UI
{
   public class ComponentWithButton : GH_ComponentAttributes
   {
      #region Properties

      private bool _isMouseOver;
      private bool _isMouseDown;
      private RectangleF _buttonArea;
      private RectangleF _textArea;
      /// <summary>
      /// Set while OnButtonPressed runs, so a second mouse-down arriving during that call does not
      /// enter it again.
      /// </summary>
      private bool _windowOpenLock;

      public virtual string ButtonName => "Button";

      #endregion

      #region Initialization

      /// <summary>
      /// Subclasses override this; the default ignores the click.
      /// </summary>
      public virtual GH_ObjectResponse OnButtonPressed()
      {
         //To be overriden
         return GH_ObjectResponse.Ignore;
      }

      protected ComponentWithButton(IGH_Component owner)
         : base(owner)
      {
         _isMouseOver = false;
         _isMouseDown = false;
      }

      #endregion

      #region Overrides

      protected override void Layout()
      {
         // Bounds is cleared before the base layout, and the strip is then placed directly under
         // the bounds the base computes.
         Bounds = RectangleF.Empty;
         base.Layout();

         _buttonArea = new RectangleF(Bounds.Left, Bounds.Bottom, Bounds.Width, 20f);
         _textArea = _buttonArea;

         // The union makes selection and hit testing include the button strip.
         Bounds = RectangleF.Union(Bounds, _buttonArea);
      }

      protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
      {
         base.Render(canvas, graphics, channel);

         // The base has already drawn every channel; the button is added only on the Objects
         // channel.
         if (channel != GH_CanvasChannel.Objects)
            return;

         var style = GH_CapsuleRenderEngine.GetImpliedStyle(GH_Palette.Black, Selected, Owner.Locked, true);
         using (var capsule = GH_Capsule.CreateTextCapsule(_buttonArea, _textArea, GH_Palette.Black, ButtonName, GH_FontServer.Standard, 1, 0))
         {
            capsule.RenderEngine.RenderBackground(graphics, canvas.Viewport.Zoom, style);

            // Leaving out the highlight while pressed gives the button its pressed look.
            if (!_isMouseDown)
            {
               capsule.RenderEngine.RenderHighlight(graphics);
            }

            capsule.RenderEngine.RenderOutlines(graphics, canvas.Viewport.Zoom, style);

            if (_isMouseOver)
            {
               capsule.RenderEngine.RenderBackground_Alternative(graphics, Color.FromArgb(50, Color.LightSkyBlue), false);
            }

            capsule.RenderEngine.RenderText(graphics, System.Drawing.Color.White);
         }
      }

      public override GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e)
      {
         // Handles only an unlocked left click inside the strip at zoom 0.4 or more; anything else
         // goes to the base class.
         if (!_windowOpenLock && e.Button == MouseButtons.Left && sender.Viewport.Zoom >= 0.4f && _buttonArea.Contains(e.CanvasLocation))
         {
            _windowOpenLock = true;
            var response = OnButtonPressed();
            _windowOpenLock = false;

            // The handler's response is returned, so a Capture routes the matching mouse-up here
            // to clear the pressed state.
            _isMouseDown = true;
            return response;
         }

         return base.RespondToMouseDown(sender, e);
      }

      public override GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e)
      {
         if (!_buttonArea.Contains(e.CanvasLocation))
         {
            _isMouseOver = false;
         }

         // A pending press is cleared and the capture released, with a redraw to drop the pressed
         // look.
         if (_isMouseDown)
         {
            _isMouseDown = false;
            sender.Invalidate();

            return GH_ObjectResponse.Release;
         }

         return base.RespondToMouseUp(sender, e);
      }

      public override GH_ObjectResponse RespondToMouseMove(GH_Canvas sender, GH_CanvasMouseEvent e)
      {
         Point point = GH_Convert.ToPoint(e.CanvasLocation);
         // Moves with a button held, such as drags, are left to the base class.
         if (e.Button != MouseButtons.None)
         {
            return base.RespondToMouseMove(sender, e);
         }

         if (_buttonArea.Contains(point))
         {
            if (!_isMouseOver)
            {
               _isMouseOver = true;
               sender.Invalidate();
            }

            return GH_ObjectResponse.Handled;
         }
         else
         {
            if (_isMouseOver)
            {
               _isMouseOver = false;
               sender.Invalidate();
            }

            return GH_ObjectResponse.Release;
         }
      }

      #endregion

   }
}
