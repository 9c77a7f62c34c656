/*
 * Represents a structural member as XML attributes: begin and end node ids, a section string,
 * releases, rigid-link values and elastic foundation. Node and section objects are looked up by id
 * in a Structure on demand and cached in private fields. The constructors build the section,
 * release and elastic strings in the compact id:style notation that FormatPlacementString
 * produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brinofen.StructureDef;

namespace Brinofen.Xml;

public class Member
{
    private Node        _nodeBegin;
    private Node        _nodeEnd;
    private Section     _section;

    // attributes
    [System.Xml.Serialization.XmlAttribute("id")]
    public long id { get; set; }

    [System.Xml.Serialization.XmlAttribute("nb")]
    public long nb { get; set; }

    [System.Xml.Serialization.XmlAttribute("ne")]
    public long ne { get; set; }

    [System.Xml.Serialization.XmlAttribute("s")]
    public string s { get; set; } = "";

    [System.Xml.Serialization.XmlAttribute("r")]
    public string r { get; set; } = "";

    [System.Xml.Serialization.XmlAttribute("rlb")]
    public int rlb { get; set; }

    [System.Xml.Serialization.XmlAttribute("rle")]
    public int rle { get; set; }

    [System.Xml.Serialization.XmlAttribute("ef")]
    public string ef { get; set; } = "";

    [System.Xml.Serialization.XmlAttribute("descr")]
    public string descr { get; set; } = "";

    [System.Xml.Serialization.XmlAttribute("st")]
    public int st { get; set; } = 1;

    public Member()
    {
    }

    /// <summary>
    /// Caches the first node found, so later changes to nb or calls with another structure still
    /// return it. When no node matches, null is cached and the search runs again on the next call.
    /// </summary>
    public Node GetNodeBegin(Structure structure)
    {
        return _nodeBegin ?? (_nodeBegin = structure.ListNodes.Find(n => n.id == nb));
    }

    public Node GetNodeEnd(Structure structure)
    {
        return _nodeEnd ?? (_nodeEnd = structure.ListNodes.Find(n => n.id == ne));
    }

    public Section GetSection(Structure structure)
    {
        if (_section != null)
        {
            return _section;
        }

        // The section id is the number parsed from s, and a found section is cached the same way
        // as the nodes.
        Utils.Parse.Number(this.s, out int sectionId);

        _section = structure.ListSections.Find(s => s.id == sectionId);

        return _section;
    }

    /// <summary>
    /// A single entry whose style is empty or "L" is written as its id alone, so (7,"L") gives "7"
    /// and (7,"H") gives "7:H". Several entries always keep their styles, so (1,"0"),(2,"L") gives
    /// "1:0,2:L".
    /// </summary>
    public static string FormatPlacementString(List<(int id, string style)> lPlacement)
    {
        string sPlacement = "";
        if(lPlacement.Count < 0)
            return sPlacement;
        else if(1 == lPlacement.Count)
        {
            string sPlacementStyle = lPlacement[0].style;
            if (string.IsNullOrEmpty(sPlacementStyle) || Placement.MEMBER_LENGTH == sPlacementStyle)
                sPlacement = $"{lPlacement[0].id}";
            else
                sPlacement = $"{lPlacement[0].id}:{sPlacementStyle}";
        }
        else
            sPlacement = string.Join(",", lPlacement.Select(p => $"{p.id}:{p.style}"));
        return sPlacement;
    }

    /// <summary>
    /// The begin release gets position 0 and the end release position L. SetReleases(3, 5) gives
    /// "3:0,5:L" and SetReleases(0, 5) gives "5:L". When both are zero or negative, r keeps its
    /// previous value.
    /// </summary>
    public void SetReleases(long nRelBeg, long nRelEnd)
    {
        if(nRelBeg > 0)
        {
            if(nRelEnd > 0)
                r = $"{nRelBeg}:0,{nRelEnd}:L";
            else
                r = $"{nRelBeg}:0";
        }
        else if(nRelEnd > 0)
            r = $"{nRelEnd}:L";
    }

    public Member(long beginNodeID, long endNodeID, long sectionID, long begRel=0, long endRel=0,
        int nRLBeg=0, int nRLEnd=0, int nElastic=0)
    {
        nb = beginNodeID;
        ne = endNodeID;
        s = sectionID.ToString();
        SetReleases(begRel, endRel);

        rlb = nRLBeg;
        rle = nRLEnd;
        // Zero means no elastic foundation and leaves the attribute empty.
        ef = (nElastic == 0) ? "" : $"{nElastic}";
    }

    public Member(long nodeBeg, long nodeEnd, string section, string description, int rlinkBeg, int rlinkEnd,
        string releases, string elasticF, int nProjType)
    {
        // Add data to the class.
        nb = nodeBeg;
        ne = nodeEnd;
        descr = description;
        rlb = rlinkBeg;
        rle = rlinkEnd;

        // Format string for section positioning.
        var lPlacement = StructureUtils.ParsePlacementString(section);
        s = FormatPlacementString(lPlacement);

        // Format string for releases.
        var lRelPlacement = StructureUtils.ParsePlacementString(releases);
        r = FormatPlacementString(lRelPlacement);

        // Format string for elastic foundation.
        var lElasFoundPlacement = StructureUtils.ParsePlacementString(elasticF);
        ef = FormatPlacementString(lElasFoundPlacement);
    }

    public double GetLength(Xml.Structure structure)
    {
        List<Xml.Node> lNodes = structure.ListNodes;

        Xml.Node nB = lNodes.Find(n => n.id == this.nb);
        Xml.Node nE = lNodes.Find(n => n.id == this.ne);

        // Gives the straight-line distance between the two nodes, looked up fresh rather than from
        // the cache. Nodes at (0,0,0) and (3,4,0) give 5, and a missing node gives 0.
        return nB is not null && nE is not null ? Math.Sqrt(Math.Pow(nB.x - nE.x, 2) + Math.Pow(nB.y - nE.y, 2) + Math.Pow(nB.z - nE.z, 2)) : 0 ;
    }
}
