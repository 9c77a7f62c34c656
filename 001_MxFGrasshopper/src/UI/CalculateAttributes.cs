/*
 * Button strip labelled Run on the model calculation component; a press forces the next solution
 * to calculate.
 */
using Grasshopper.GUI.Canvas;

namespace MxFGrasshopper.UI
{
   public class CalculateAttributes : ComponentWithButton
   {
      public CalculateAttributes(Components.Actions.ModelCalculate owner)
         : base(owner)
      {
      }

      public override string ButtonName => "Run";

      /// <summary>
      /// Sets ForceCalculate, then expires the solution through the model's state when a current
      /// model has one, and captures the mouse.
      /// </summary>
      public override GH_ObjectResponse OnButtonPressed()
      {
         if (Owner is not Components.Actions.ModelCalculate calc)
            return GH_ObjectResponse.Ignore;

         calc.ForceCalculate = true;

         if (calc.CurrentModel?.Value.State is ModelState state)
            state.ExpireSolution();

         return GH_ObjectResponse.Capture;
      }
   }
}
