/*
 * Shared names: the toolbar tab name with the product year, the subcategory names, and name,
 * nickname and description triples for registered parameters.
 */
namespace MxFGrasshopper
{
   public static class Defines
   {
      /// <summary>
      /// Built once when the class is initialized, from the year string Brinofen provides.
      /// </summary>
      public static readonly string MxFrameName = "MatrixFrame " + Brinofen.MxFrameInfo.MxFrameYearStr;

      /// <summary>
      /// Subcategory labels under the MatrixFrame tab.
      /// </summary>
      public static class Category
      {
         public const string Actions = "Actions & Model";
         public const string Structure = "Create structure";
         public const string Deconstruct = "Deconstruct";
         public const string Results = "Results";
      }
   }

   /// <summary>
   /// Name, nickname and description triples used when registering parameters.
   /// </summary>
   public static class RegisterNames
   {
      public static class Results
      {
         public const string Name = "Results";
         public const string NickName = "Results";
         public const string Description = "Results";
      }

      public static class Nodes
      {
         public const string Name = "Nodes";
         public const string NickName = "Nodes";
         public const string Description = "Nodes";
      }

      public static class Members
      {
         public const string Name = "Members";
         public const string NickName = "Members";
         public const string Description = "Members";
      }

      /// <summary>
      /// LC parameters accept both load cases and load combinations.
      /// </summary>
      public static class LC
      {
         public const string Name = "LC";
         public const string NickName = "LC";
         public const string Description = "Load cases or load combinations";
      }
   }
}
