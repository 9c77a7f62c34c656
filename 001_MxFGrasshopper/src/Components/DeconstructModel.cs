/*
 * Splits a model into nodes, members, supports and loads as separate list outputs, and passes the
 * model itself through unchanged. SolveInstance first wraps every node in a dictionary keyed by
 * node id. It then builds members that look up their begin and end nodes there, and supports that
 * look up their base in either the node or the member dictionary. That order matters: nodes must
 * exist before members, and members before supports. Loads are extracted separately, with the
 * whole structure passed as context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel;
using Brinofen;
using Brinofen.Xml;
using MxFGrasshopper.Resources;

namespace MxFGrasshopper
{
   public class DeconstructModel : GH_Component
   {
      /// <summary>
      /// Output slot indexes are stored at registration so that SolveInstance sets each output by
      /// the index it was actually given.
      /// </summary>
      private int _idxModel;
      private int _idxNodes;
      private int _idxMembers;
      private int _idxSupports;
      private int _idxLoads;

      public DeconstructModel() : base("Model: Deconstruct", "Model: Deconstruct",
         "Deconstruct the MatrixFrame model", Defines.MxFrameName, "Deconstruct")
      {
      }

      protected override void RegisterInputParams(GH_InputParamManager pManager)
      {
         pManager.AddParameter(new ModelParam(), "Model", "M", "Model", GH_ParamAccess.item);
      }

      protected override void RegisterOutputParams(GH_OutputParamManager pManager)
      {
         _idxModel = pManager.AddParameter(new ModelParam(), "Model", "Model", "Model", GH_ParamAccess.item);
         _idxNodes = pManager.AddParameter(new NodeParam(), "Nodes", "Nodes", "Nodes", GH_ParamAccess.list);
         _idxMembers = pManager.AddParameter(new MemberParam(), "Members", "Members", "Members", GH_ParamAccess.list);
         _idxSupports = pManager.AddParameter(new SupportParam(), "Supports", "Supports", "Supports", GH_ParamAccess.list);
         _idxLoads = pManager.AddParameter(new LoadParam(), "Loads", "Loads", "Loads", GH_ParamAccess.list);
      }

      protected override void SolveInstance(IGH_DataAccess da)
      {
         ModelGoo model = null;
         if (!da.GetData(0, ref model))
         {
            return;
         }

         var structure = model.Value.MxModel.Structure;

         // ToDictionary throws on two nodes sharing an id, so node ids must be unique within the
         // structure.
         var nodesGoo = structure.ListNodes.ToDictionary(n => n.id, n => new NodeGoo(NodeData.ExtractFrom(n)));
         var loadsGoo = structure.ListLoads.Select(load => new LoadGoo(LoadData.ExtractFrom(load, structure))).ToList();

         string SuppVal(string sVal)
         {
            return StructureUtils.SpringValFromInternal(sVal);
         }

         var membersGoo = new Dictionary<long, MemberGoo>();
         var supportsGoo = new List<SupportGoo>();

         foreach (var member in structure.ListMembers)
         {
            // A missing node id leaves nb or ne null instead of failing, so a member can point at
            // a node that is not in the list.
            nodesGoo.TryGetValue(member.nb, out var nb);
            nodesGoo.TryGetValue(member.ne, out var ne);
            // Each parsed placement entry becomes the text "id(val)", so an id of 2 with a val of
            // 0.5 gives "2(0.5)". The long member id is cast to int for MemberData, while the
            // dictionary keeps the long key.
            var memberData = new MemberData(nb, ne, member.s, member.descr, StructureUtils.ParsePlacementString(member.r).Select(r => (object)$"{r.id}({r.val})").ToList(), (int)member.id);
            // Add throws if two members share an id.
            membersGoo.Add(member.id, new MemberGoo(memberData));
         }

         foreach (var support in structure.ListSupports)
         {
            object basis;
            // IsOnNode decides which dictionary nBase is looked up in, and an id that is not found
            // there gives a null basis.
            if (support.IsOnNode())
            {
               basis = nodesGoo.TryGetValue(support.nBase, out var n) ? n : null;
            }
            else
            {
               basis = membersGoo.TryGetValue(support.nBase, out var m) ? m : null;
            }

            // Each of the six translation and rotation values passes through SpringValFromInternal
            // before it is stored.
            var supportData = new SupportData(SuppVal(support.XTranslation), SuppVal(support.YTranslation), SuppVal(support.ZTranslation),
               SuppVal(support.XRotation), SuppVal(support.YRotation), SuppVal(support.ZRotation),
               support.dAngleXr, support.dAngleYr, support.dAngleZr, 
               basis, support.sPos, support.sDescr, (int)support.nID);
            
            supportsGoo.Add(new SupportGoo(supportData));
         }

         da.SetData(_idxModel, model);
         da.SetDataList(_idxNodes, nodesGoo.Values.ToList());
         da.SetDataList(_idxMembers, membersGoo.Values.ToList());
         da.SetDataList(_idxSupports, supportsGoo);
         da.SetDataList(_idxLoads, loadsGoo);
      }

      public override GH_Exposure Exposure => GH_Exposure.primary;
      protected override Bitmap Icon => Resources.Resources.Model_24;
      public override Guid ComponentGuid => new Guid("25f7d879-a2a4-467f-813f-5a80724dfdd5");
   }
}
