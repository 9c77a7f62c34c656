namespace MxFGrasshopper
{
   public static class Defines
   {
      public static readonly string MxFrameName = "MatrixFrame " + Brinofen.MxFrameInfo.MxFrameYearStr;

      public static class Category
      {
         public const string Actions = "Actions & Model";
         public const string Structure = "Create structure";
         public const string Deconstruct = "Deconstruct";
         public const string Results = "Results";
      }
   }
}
