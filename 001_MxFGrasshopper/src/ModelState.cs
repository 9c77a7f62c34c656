using Grasshopper.Kernel;
using Grasshopper.Kernel.Undo;

namespace MxFGrasshopper
{
   public class ModelState
   {
      GH_Document _ghDocument;
      readonly IGH_DocumentObject _compCreate;
      bool _allowEdit;
      bool _scheduled;

      /// <summary>
      /// Without a document, no SolutionEnd handler is attached and editing stays allowed.
      /// </summary>
      public ModelState(IGH_DocumentObject componentCreate)
      {
         _compCreate = componentCreate;

         _allowEdit = true;
         _scheduled = false;

         _ghDocument = _compCreate.OnPingDocument();

         if (_ghDocument is not null)
         {
            _ghDocument.SolutionEnd += SolutionEnded;
         }
      }

      public bool IsEditAllowed()
      {
         return _allowEdit;
      }

      public bool IsScheduled()
      {
         return _scheduled;
      }

      // Expire solution if Edit is not allowed
      public bool AskForEdit()
      {
         if (_allowEdit)
            return true;

         // _scheduled is never reset, so only the first refused edit expires the solution.
         if (!_scheduled) // Don't schedule more than once
         {
            ExpireSolution();
         }

         return false;
      }

      public void ExpireSolution()
      {
         _scheduled = true;
         _compCreate.ExpireSolution(true);
      }

      // Solution ended - invalidate component states
      // we have to do this right after solution ends, before OnObjectChanged in Parameters are called
      private void SolutionEnded(object sender, GH_SolutionEventArgs e)
      {
         _allowEdit = false;

         if (_ghDocument is not null)
         {
            _ghDocument.SolutionEnd -= SolutionEnded;
         }
      }
   }
}
