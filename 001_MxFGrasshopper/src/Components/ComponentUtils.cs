/*
 * Creates helper input objects (a value list, a boolean toggle or a button), adds each to the
 * document, connects it as a source of the given component parameter and positions it beside that
 * parameter.
 */
using Grasshopper.Kernel;
using Brinofen.Xml;
using Rhino.Geometry;
using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel.Special;


namespace MxFGrasshopper.Components
{
    public static class ComponentUtils
    {
        /// <summary>
        /// Attributes must exist before their bounds are read. Example: a parameter with top 100
        /// and height 20 and an object of height 10 gives y = 100 + 5 + shiftY.
        /// </summary>
        private static void InitializeAttributes(GH_DocumentObject obj, IGH_Param compParam, float shiftX, float shiftY)
        {
            obj.CreateAttributes();

            // Center vertically on the connected parameter.
            var x = compParam.Attributes.Bounds.Left + shiftX;
            var y = compParam.Attributes.Bounds.Top + (compParam.Attributes.Bounds.Height - obj.Attributes.Bounds.Height) / 2 + shiftY;
            obj.Attributes.Pivot = new PointF(x, y);
        }

        public static GH_ValueList CreateItemList(GH_Document document, IGH_Param compParam, GH_ValueListMode mode, float shiftX = 0f, float shiftY = 0f)
        {
            var valueList = new GH_ValueList();

            // The value list is nudged one extra unit upward relative to the other helpers.
            InitializeAttributes(valueList, compParam, shiftX, shiftY - 1);

            valueList.ListMode = mode;
            // Default items are removed so the caller fully controls the list contents.
            valueList.ListItems.Clear();

            document.AddObject(valueList, false);
            // Wiring happens after AddObject, so the source already belongs to the document.
            compParam.AddSource(valueList);
            return valueList;
        }

        public static GH_BooleanToggle CreateDefaultToggle(GH_Document document, IGH_Param compParam, float shiftX = 0f, float shiftY = 0f)
        {
            var valueToggle = new GH_BooleanToggle();

            InitializeAttributes(valueToggle, compParam, shiftX, shiftY);
            
            document.AddObject(valueToggle, false);
            compParam.AddSource(valueToggle);
            return valueToggle;
        }

        public static GH_ButtonObject CreateDefaultButton(GH_Document document, IGH_Param compParam, float shiftX = 0f, float shiftY = 0f)
        {
            var button = new GH_ButtonObject();
            
            InitializeAttributes(button, compParam, shiftX, shiftY);
            
            document.AddObject(button, false);
            compParam.AddSource(button);
            return button;
        }
    }
}
