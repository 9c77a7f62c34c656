/*
 * Adds nodes and members to the structure and folds duplicates. A node that matches an existing
 * node's coordinates is not stored; instead its requested id is recorded in _mergedNodes against
 * the kept node. Before storing a member, AddMember rewrites its end-node ids, section ids and
 * release ids through the merge maps. So nodes, sections and releases must be added before the
 * members that refer to them.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Brinofen.Xml
{
    public partial class Structure
    {
        #region Nodes

        /// <summary>
        /// Add the node to the structure
        /// </summary>
        /// <param name="node">Structure node</param>
        /// <param name="nID">Global node number</param>
        /// <returns>The ID ot the node (new or the existing same one)</returns>
        public long AddNode(Node node, long nID = 0L)
        {
            // Coordinates are compared with AlmostEquals, so nearly coincident points count as the
            // same node.
            var foundNode = ListNodes.Find(a => a.x.AlmostEquals(node.x) && a.y.AlmostEquals(node.y) && a.z.AlmostEquals(node.z));
            if (foundNode != null)
            {
                // A nonzero requested id is remembered so that members citing that id can be
                // redirected to the kept node.
                if (0L != nID)
                    _mergedNodes.AddIfKeyUnique(nID, foundNode.id);

                return foundNode.id;
            }

            // If a stored node already holds the requested id but has other coordinates, it is
            // moved to the new position instead of a second node being added, and its id is
            // returned.
            var foundNodeSameID = ListNodes.Find(a => a.id == nID);
            if (foundNodeSameID != null)
                foundNodeSameID.Initialize(node.x, node.y, node.z);
            else
            {
                ListNodes.Add(node);
                // Without a positive id, the node's id is the new list count; for example, the
                // third stored node gets 3.
                node.id = nID <= 0L ? ListNodes.Count : nID;
            }

            return foundNodeSameID?.id ?? node.id;
        }
        #endregion

        #region Members
        /// <summary>
        /// Add the member to the structure
        /// </summary>
        /// <param name="member">Structure member</param>
        /// <param name="nID">Global member number</param>
        /// <returns>The ID ot the member (new or the existing same one)</returns>
        public long AddMember(Member member, long nID = 0L)
        {
            // Both ends are redirected to kept nodes first, so the duplicate check below compares
            // final ids.
            if (_mergedNodes.TryGetValue(member.nb, out var nMerged))
                member.nb = nMerged;

            if (_mergedNodes.TryGetValue(member.ne, out nMerged))
                member.ne = nMerged;

            // Only members running the same way match: a member from node 5 to node 3 is not found
            // by one from 3 to 5.
            var foundMember = ListMembers.Find(x => x.nb.Equals(member.nb) && x.ne.Equals(member.ne));
            if (null != foundMember) return foundMember.id;

            var bDone = false;
            // Each placement entry's section id is swapped for the id of the section it was merged
            // into, and the string is rebuilt only if some entry changed.
            var listSecs = StructureUtils.ParsePlacementString(member.s);
            for (var i = 0; i < listSecs.Count; i++)
            {
                if (!_mergedSections.TryGetValue(listSecs[i].id, out var nNew))
                    continue;

                listSecs[i] = (nNew, listSecs[i].val);
                bDone = true;
            }
            if (bDone)
			{
                member.s = Member.FormatPlacementString(listSecs);
			}

            bDone = false;
            // Release ids get the same treatment through _mergedReleases.
            var listRels = StructureUtils.ParsePlacementString(member.r);
            for (var i = 0; i < listRels.Count; i++)
            {
                if (!_mergedReleases.TryGetValue(listRels[i].id, out var nNew))
                    continue;

                listRels[i] = (nNew, listRels[i].val);
                bDone = true;
            }
            if (bDone)
            {
                member.r = Member.FormatPlacementString(listRels);
            }

            ListMembers.Add(member);
            member.id = nID <= 0L ? ListMembers.Count : nID;

            return member.id;
        }
        #endregion
    }
}
