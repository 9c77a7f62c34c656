/*
 * Inserts the plugin's wrapper objects into the Brinofen.Xml structure of a model: nodes, members,
 * sections, loads, load cases, load combinations, supports and releases. Node, member, section,
 * load case and release adds first check model.Value.ObjectsAdded. A wrapper referenced from
 * several places is therefore inserted once, and its data.Id is overwritten with the id the
 * structure returns so later references reuse it. Members, loads and supports resolve what they
 * point to recursively. A wrapper reference is added on demand, while any other value is read
 * through its string form as the id of an existing object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Brinofen.Xml;

namespace MxFGrasshopper.Actions
{
   public static class Structure
   {
      /// <summary>
      /// Returns the stored id when this wrapper is already in ObjectsAdded. Otherwise it inserts
      /// the node, writes the returned id into data.Id and records the wrapper, so a node shared by
      /// two members is added once and both get the same id.
      /// </summary>
      public static int AddNode(ModelGoo model, NodeGoo node)
      {
         var data = node.Value;
         if (!model.Value.ObjectsAdded.Contains(node))
         {
            data.Id = AddNode(model.Value.MxModel.Structure, data.X, data.Y, data.Z, data.Id);
            model.Value.ObjectsAdded.Add(node);
         }

         return data.Id;
      }

      /// <summary>
      /// Builds a node at the given coordinates and passes the requested id to the structure,
      /// returning the id the structure reports as an int.
      /// </summary>
      public static int AddNode(Brinofen.Xml.Structure structure, double x, double y, double z, int id)
      {
         var node = new Brinofen.Xml.Node(x, y, z);
         return (int)structure.AddNode(node, id);
      }

      public static int AddMember(ModelGoo model, MemberGoo member)
      {
         var mxModel = model.Value.MxModel;
         var data = member.Value;
         if (model.Value.ObjectsAdded.Contains(member))
            return data.Id;

         // Each end is either a NodeGoo, added on demand, or another object whose text is parsed
         // as an existing node id; int.Parse throws when that text is not a number.
         int nBeg = AddNodeObj(data.NodeBegin);
         int nEnd = AddNodeObj(data.NodeEnd);

         string sec;
         // A SectionGoo is added first and its returned id becomes the section text; any other
         // value is passed through by its string form.
         if (data.Sections is SectionGoo section)
            sec = AddSection(model, section).ToString();
         else
            sec = data.Sections.ToString();

         List<object> rel = member.Value.Releases;
         string releases = "";
         // A list holding exactly one null means no releases and leaves the string empty.
         // Otherwise each ReleaseGoo is added and written as id(Pos), other entries by ToString,
         // joined with commas: release id 3 at Pos 1 plus release id 5 at Pos 2 give "3(1),5(2)".
         if (rel.Count != 1 || rel[0] is not null)
         {
            releases = string.Join(",",
               member.Value.Releases.Select(x
                  => x is ReleaseGoo release ?
                  $"{AddRelease(model, release)}({release.Value.Pos})" :
                  x.ToString()));
         }


         var newMember = new Brinofen.Xml.Member(
            nBeg,
            nEnd,
            sec,
            data.Description,
            0,
            0,
            releases, "",
            mxModel.Project.Header.ProjectType);

         data.Id = (int)mxModel.Structure.AddMember(newMember, data.Id);

         // The member is recorded only after the structure accepted it, so a throw while resolving
         // ends or the section leaves it unrecorded.
         model.Value.ObjectsAdded.Add(member);
         return data.Id;

         int AddNodeObj(object node)
         {
            if (node is not NodeGoo nodeGoo)
               return int.Parse(node.ToString());

            return AddNode(model, nodeGoo);
         }
      }

      /// <summary>
      /// Trims the names and builds a section whose separate tension material is requested only
      /// when the trimmed MaterialT is not empty.
      /// </summary>
      public static int AddSection(ModelGoo model, SectionGoo section)
      {
         Brinofen.Xml.Structure structure = model.Value.MxModel.Structure;
         var data = section.Value;

         if (model.Value.ObjectsAdded.Contains(section))
            return data.Id;

         string name = data.Name.Trim();
         string material = data.Material.Trim();
         string materialT = data.MaterialT.Trim();
         bool createTensionMaterial = !string.IsNullOrEmpty(materialT);

         Brinofen.Xml.Section mxSection = new(structure, name, material, createTensionMaterial, materialT, data.Angle, data.Tension, data.Compression);

         model.Value.ObjectsAdded.Add(section);
         data.Id = structure.AddSection(mxSection, data.Id);
         return data.Id;
      }

      /// <summary>
      /// Returns 0 without adding anything when the trimmed type or direction text is not a key of
      /// the Brinofen lookup tables. Loads are not recorded in ObjectsAdded, and the returned id is
      /// not written back to data.
      /// </summary>
      public static int AddLoad(ModelGoo model, LoadGoo loadGoo)
      {
         LoadData data = loadGoo.Value;

         if (!Brinofen.StructureDef.Loads.Type.TryGetValue(data.Type.Trim(), out var loadType))
            return 0;

         if (!Brinofen.StructureDef.Loads.Direction.TryGetValue(data.Direction.Trim(), out var direction))
            return 0;

         // Both values are multiplied by 1000 before formatting, so a ValueBegin of 2.5 is passed
         // as 2500.
         string begValue = Brinofen.Utils.ToStringIc(data.ValueBegin * 1000.0);
         string endValue = Brinofen.Utils.ToStringIc(data.ValueEnd * 1000.0);

         int baseObjId;
         // A node or member base is added on demand; any other value goes through TryParse, which
         // leaves baseObjId at 0 when the text is not a number.
         if (data.BaseObj is NodeGoo nodeGoo)
            baseObjId = AddNode(model, nodeGoo);
         else if (data.BaseObj is MemberGoo memberGoo)
            baseObjId = AddMember(model, memberGoo);
         else
            int.TryParse(data.BaseObj.ToString(), out baseObjId);

         // Unlike the base object, a non-wrapper load case is read with int.Parse, so non-numeric
         // text throws here instead of becoming 0.
         int lCaseId = data.LCase switch
         {
            LoadCaseGoo loadCase => AddLoadCase(model, loadCase),
            _ => int.Parse(data.LCase.ToString())
         };

         var mxLoad = new Brinofen.Xml.Load((long)loadType, begValue, endValue, data.DistBegin, data.DistEnd, (long)direction, baseObjId, lCaseId, data.Generated ? 1 : 0);

         return model.Value.MxModel.Structure.AddLoad(mxLoad, data.Id);
      }

      public static int AddLoadCase(ModelGoo model, LoadCaseGoo loadCaseGoo)
      {
         var data = loadCaseGoo.Value;

         if (model.Value.ObjectsAdded.Contains(loadCaseGoo))
            return data.Id;

         // The load case category is assigned after construction, then the structure's returned id
         // replaces data.Id.
         var lCase = new Brinofen.Xml.LoadCase(data.LcDescription, data.LcType.Trim(), data.FavUnfav.Trim(), "", data.Level, data.Field, data.ChangePsi, data.Psi0, data.Psi1, data.Psi2, Brinofen.Utils.ToStringIc(data.Cprob), data.Generated);
         lCase.lcat = data.LcCategory;
         data.Id = model.Value.MxModel.Structure.AddLCase(lCase, data.Id);

         model.Value.ObjectsAdded.Add(loadCaseGoo);
         return data.Id;
      }

      /// <summary>
      /// Works on the structure directly with no ObjectsAdded check, and adds nothing when the
      /// combination type is not found in mLCombSit.
      /// </summary>
      public static void AddLoadCombination(Brinofen.Xml.Structure structure, LoadCombGoo loadCombGoo)
      {
         var data = loadCombGoo.Value;

         if (!Brinofen.StructureDef.LoadCombinations.mLCombSit.TryGetValue(data.Type, out var type))
            return;

         string lCases = "";
         // Builds "index:coefficient" pairs, where the index is the position in LoadCasesCoef and
         // coefficients below 0.000001, including zero and negatives, are skipped: [1.35, 0, 1.5]
         // gives "0:1.35,2:1.5". Invariant formatting keeps the decimal point, so commas stay the
         // only separators.
         for (int i = 0; i < data.LoadCasesCoef.Count; i++)
         {
            var value = data.LoadCasesCoef[i];
            if (value < 0.000001)
               continue;

            var str = FormattableString.Invariant($"{i}:{value}");

            if (lCases.Length <= 0)
            {
               lCases = str;
            }
            else
            {
               lCases = lCases + ',' + str;
            }
         }

         var loadComb = new Brinofen.Xml.LoadComb("", (int)type, (int)Brinofen.Xml.LoadComb.EUsage.GeneralUse, lCases);
         structure.AddLComb(loadComb);
      }

      public static int AddSupport(ModelGoo model, SupportGoo suppGoo)
      {
         Brinofen.Xml.Structure structure = model.Value.MxModel.Structure;
         var data = suppGoo.Value;

         // The placement is a node or member label built from the id returned when adding that
         // object; any other value is used as its text.
         string placementObj = data.Object switch
         {
            NodeGoo nodeGoo => Brinofen.StructureDef.Labels.Node(AddNode(model, nodeGoo)),
            MemberGoo memberGoo => Brinofen.StructureDef.Labels.Member(AddMember(model, memberGoo)),
            _ => data.Object.ToString()
         };

         Brinofen.Xml.Support support = new(structure, data.X, data.Y, data.Z, data.Xr, data.Yr, data.Zr, data.AngleXr, data.AngleYr, data.AngleZr, placementObj, data.Distance, data.Description);
         // Returns 0 and adds nothing when the constructed support reports it is not valid;
         // supports are not recorded in ObjectsAdded.
         return support.IsValid ? (int)structure.AddSupport(support, data.Id) : 0;
      }

      public static int AddRelease(ModelGoo model, ReleaseGoo releaseGoo)
      {
         var data = releaseGoo.Value;
         if (model.Value.ObjectsAdded.Contains(releaseGoo))
            return data.Id;

         // Builds a release from its six flags; the id the structure returns replaces data.Id
         // before the wrapper is recorded.
         Brinofen.Xml.Release release = new(data.N, data.Vy, data.Vz, data.Mx, data.My, data.Mz);
         data.Id = model.Value.MxModel.Structure.AddRelease(release, data.Id);

         model.Value.ObjectsAdded.Add(releaseGoo);

         return data.Id;
      }
   }
}
