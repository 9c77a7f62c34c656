/*
 * Grasshopper component that takes one support wrapper and sends each of its fields to its own
 * output. RegisterOutputParams stores the index each output receives, and SolveInstance writes
 * through those stored indices, so the two lists stay matched even if outputs are reordered.
 */
using System;
using Grasshopper.Kernel;

namespace MxFGrasshopper
{
   public class DeconstructSupport : GH_Component
   {
      /// <summary>
      /// Output indices filled in by RegisterOutputParams and read in SolveInstance.
      /// </summary>
      private int _idxX;
      private int _idxY;
      private int _idxZ;
      private int _idxXr;
      private int _idxYr;
      private int _idxZr;
      private int _idxAngleXr;
      private int _idxAngleYr;
      private int _idxAngleZr;
      private int _idxObject;
      private int _idxDistance;
      private int _idxDescription;
      private int _idxId;

      public DeconstructSupport() : base(
         "Support: Deconstruct",
         "Support: Deconstruct",
         "Deconstruct a MatrixFrame support",
         Defines.MxFrameName, "Deconstruct")
      {
      }

      protected override void RegisterInputParams(GH_InputParamManager pManager)
      {
         pManager.AddParameter(new SupportParam(), "Support", "S", "Support", GH_ParamAccess.item);
      }

      protected override void RegisterOutputParams(GH_OutputParamManager pManager)
      {
         // The translation and rotation fields and Distance are text outputs, while the three
         // angles are number outputs.
         _idxX = pManager.AddTextParameter("X", "X", "X", GH_ParamAccess.item);
         _idxY = pManager.AddTextParameter("Y", "Y", "Y", GH_ParamAccess.item);
         _idxZ = pManager.AddTextParameter("Z", "Z", "Z", GH_ParamAccess.item);
         _idxXr = pManager.AddTextParameter("Xr", "Xr", "Xr", GH_ParamAccess.item);
         _idxYr = pManager.AddTextParameter("Yr", "Yr", "Yr", GH_ParamAccess.item);
         _idxZr = pManager.AddTextParameter("Zr", "Zr", "Zr", GH_ParamAccess.item);
         _idxAngleXr = pManager.AddNumberParameter("AngleXr", "AngleXr", "AngleXr", GH_ParamAccess.item);
         _idxAngleYr = pManager.AddNumberParameter("AngleYr", "AngleYr", "AngleYr", GH_ParamAccess.item);
         _idxAngleZr = pManager.AddNumberParameter("AngleZr", "AngleZr", "AngleZr", GH_ParamAccess.item);
         _idxObject = pManager.AddGenericParameter("Object", "Object", "Object", GH_ParamAccess.item);
         _idxDistance = pManager.AddTextParameter("Distance", "Distance", "Distance", GH_ParamAccess.item);
         _idxDescription = pManager.AddTextParameter("Description", "Description", "Description", GH_ParamAccess.item);
         _idxId = pManager.AddIntegerParameter("ID", "ID", "ID (default: 0)", GH_ParamAccess.item);
      }

      protected override void SolveInstance(IGH_DataAccess da)
      {
         SupportGoo? supportGoo = null;

         // Grab the input objects
         if (!da.GetData(0, ref supportGoo))
            return;

         var data = supportGoo.Value;

         da.SetData(_idxX, data.X);
         da.SetData(_idxY, data.Y);
         da.SetData(_idxZ, data.Z);
         da.SetData(_idxXr, data.Xr);
         da.SetData(_idxYr, data.Yr);
         da.SetData(_idxZr, data.Zr);
         da.SetData(_idxAngleXr, data.AngleXr);
         da.SetData(_idxAngleYr, data.AngleYr);
         da.SetData(_idxAngleZr, data.AngleZr);
         // Object is emitted unchanged through a generic output, so it may be a node or member
         // wrapper or plain label text.
         da.SetData(_idxObject, data.Object);
         da.SetData(_idxDistance, data.Distance);
         da.SetData(_idxDescription, data.Description);
         da.SetData(_idxId, data.Id);
      }

      public override GH_Exposure Exposure => GH_Exposure.quarternary;

      protected override System.Drawing.Bitmap Icon => Resources.Resources.Support_24;

      /// <summary>
      /// Grasshopper identifies the component in saved documents by this fixed GUID.
      /// </summary>
      public override Guid ComponentGuid => new Guid("d28d32e8-bf70-4266-b228-fcb46fb78011");
   }
}
