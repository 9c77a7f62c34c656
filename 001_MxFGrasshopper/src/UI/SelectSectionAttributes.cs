/*
 * Button strip labelled Select that opens the section dialog, pre-filled with the component's last
 * choice, and stores the result back on the component.
 */
using Grasshopper.GUI.Canvas;

namespace MxFGrasshopper.UI
{
   public class SelectSectionAttributes : ComponentWithButton
   {
      public override string ButtonName => "Select";

      public SelectSectionAttributes(SelectSection owner)
         : base(owner)
      {
      }

      /// <summary>
      /// Returns null when the dialog yields no array or fewer than five strings. Tension and
      /// compression flags are encoded into one bracing number for the dialog and decoded from its
      /// reply.
      /// </summary>
      private Brinofen.SectionDlgDef.Data? CallSectionDialog(Brinofen.SectionDlgDef.Data? sectionInput)
      {
         string[]? retStr;
         if (sectionInput is null)
         {
            retStr = Brinofen.Frame.ShowSectionDlg("", "", "", "", "");
         }
         else
         {
            var bracingType = Brinofen.Xml.Section.EncodeBracingType(sectionInput.tension, sectionInput.compression);
            retStr = Brinofen.Frame.ShowSectionDlg(sectionInput.section, sectionInput.material, sectionInput.material_top, Brinofen.Utils.ToStringIc(sectionInput.angle), bracingType.ToString());
         }

         if (retStr is null || retStr.Length <= 4)
            return null;

         Brinofen.SectionDlgDef.Data section = new();
         section.section = retStr[0];
         section.material = retStr[1];
         section.material_top = retStr[2];

         // The angle keeps its default when the text does not parse, and a bracing value that
         // fails to parse is decoded as 0.
         if (Brinofen.Utils.TryParseIc(retStr[3], out double angle))
            section.angle = angle;

         int.TryParse(retStr[4], out int bracing);
         Brinofen.Xml.Section.ParseBracingType(bracing, out var tension, out var compression);
         section.tension = tension;
         section.compression = compression;

         return section;
      }

      public override GH_ObjectResponse OnButtonPressed()
      {
         if (Owner is not SelectSection select)
            return GH_ObjectResponse.Ignore;

         // Unlike the background start in MainUtils, the framework is created synchronously here
         // under a wait cursor before the dialog opens.
         if (!Brinofen.Frame.IsCreated())
         {
            using (new Brinofen.Utils.CursorWait())
            {
               Brinofen.Frame.Create(0);
            }
         }

         var section = CallSectionDialog(select.DlgData);
         // Only a non-empty section name is stored and recomputed; a cancelled or empty result
         // leaves DlgData unchanged.
         if (!string.IsNullOrEmpty(section?.section))
         {
            select.DlgData = section;
            Owner.ExpireSolution(true);
         }

         return GH_ObjectResponse.Capture;
      }
   }
}
