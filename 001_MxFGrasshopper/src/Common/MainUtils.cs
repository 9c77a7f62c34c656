/*
 * Starts the MatrixFrame framework on a background thread and caches the load category table.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MxFGrasshopper
{
   public static class MainUtils
   {
      public delegate void CreateFrameworkCallback(bool mxFGhEnabled);
      /// <summary>
      /// Runs on the thread pool under a wait cursor. The callback gets true only if Frame.Create
      /// succeeds and the dongle reports the Grasshopper module, and it is invoked on that
      /// background thread.
      /// </summary>
      public static void CreateFrameworkAsync(CreateFrameworkCallback? callback = null)
      {
         Task.Run(() =>
         {
            using (new Brinofen.Utils.CursorWait())
            {
               var ret = Brinofen.Frame.Create(0);
               if (ret)
               {
                  ret = Brinofen.Frame.DongleIsModule((short)MxFModuleEnum.GrasshopperPlugIn);
               }

               callback?.Invoke(ret);
            }
         }
            );
      }

      private static Dictionary<string, int>? _loadCategories;

      /// <summary>
      /// The first table loaded is kept for the life of the process; fromCloud does not affect the
      /// lookup.
      /// </summary>
      public static Dictionary<string, int> GetLoadCategories(bool fromCloud)
      {
         if (_loadCategories != null)
            return _loadCategories;

         _loadCategories = Brinofen.StructureUtils.GetLoadCategories("");
         return _loadCategories;
      }
   }
}
