/*
 * Button strip labelled Define that opens the steel or timber code-check dialog for a code-check
 * component and marks the model for rebuild.
 */
using Grasshopper.GUI.Canvas;

namespace MxFGrasshopper.UI
{
   public class SelectCodeCheckAttributes : ComponentWithButton
   {
      public SelectCodeCheckAttributes(DefineCodeCheck owner)
         : base(owner)
      {
      }

      public override string ButtonName => "Define";

      /// <summary>
      /// Ignored when the framework is not created. Steel and timber types open their dialog, while
      /// any other type opens none but still sets CodeCheckChanged and expires the model's
      /// solution.
      /// </summary>
      public override GH_ObjectResponse OnButtonPressed()
      {
         if (Owner is not DefineCodeCheck dck)
            return GH_ObjectResponse.Ignore;

         if (!Brinofen.Frame.IsCreated())
            return GH_ObjectResponse.Ignore;

         if (dck.CurrentCcType == Brinofen.CodecheckDef.ECodecheckType.Steel)
            Brinofen.Frame.ShowSteel();
         else if (dck.CurrentCcType == Brinofen.CodecheckDef.ECodecheckType.Timber)
            Brinofen.Frame.ShowTimber();

         ModelCreate.CodeCheckChanged = true;

         if (dck.CurrentModel?.Value.State is ModelState state)
            state.ExpireSolution();

         return GH_ObjectResponse.Capture;
      }
   }
}
