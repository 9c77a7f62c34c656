/*
 * Holds one member's inputs. The node and section fields are typed object, so they can hold a node
 * wrapper or another value such as an ID or text; Sections starts as an empty string.
 */
using System.Collections.Generic;

namespace MxFGrasshopper
{
    public class MemberData
    {
        public string Description = "";
        public object NodeBegin;
        public object NodeEnd;
        public object Sections = "";
        public List<object> Releases = new List<object>();
        public int Id;

        public MemberData()
        {
        }

        public MemberData(object nodeBegin, object nodeEnd, object sections, string description, List<object> releases, int id)
        {
            Description = description;
            NodeBegin = nodeBegin;
            NodeEnd = nodeEnd;
            Sections = sections;
            Releases = releases;
            Id = id;
        }
    }
}
