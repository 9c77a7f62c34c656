/*
 * Stores a member release as one pipe-joined string of six values and adds releases to the
 * structure, reusing any stored release with the same text. When a release is reused, the caller's
 * id is recorded in _mergedReleases so that AddMember can redirect member references.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Brinofen.Xml
{
	public class Release
    {
        [XmlAttribute] public int id { get; set; }
        [XmlAttribute] public string ffs { get; set; } = string.Empty;

        public Release() { }
        public Release(string ffs) => this.ffs = ffs;

		public Release(string sN, string sVy, string sVz, string sMx, string sMy, string sMz)
		{
			// The order is N, Vy, Vz, Mx, My, Mz, and an empty input becomes F, so six empty
			// inputs give F|F|F|F|F|F.
			ffs = Ffs(sN) + '|' + Ffs(sVy) + '|' + Ffs(sVz) + '|' + Ffs(sMx) + '|' + Ffs(sMy) + '|' + Ffs(sMz);

			string Ffs(string val)
			{
				return string.IsNullOrEmpty(val) ? "F" : StructureUtils.SpringValToInternal(val);
			}
		}

		/// <summary>
		/// True when at least one pipe-separated entry is anything other than "0".
		/// </summary>
		public bool IsValid => ffs.Split('|').Any(x => x != "0");
    }

    public partial class Structure
	{
		#region Releases
		/// <summary>
		/// Add the release to the structure
		/// </summary>
		/// <param name="nID">Global release number</param>
		/// <param name="release">Structure release</param>
		/// <returns>The ID ot the release (new or the existing same one)</returns>
		public int AddRelease(Release release, int nID = 0)
        {
            // Matching is exact and case-sensitive on the whole string.
            var foundRelease = ListReleases.Find(a => a.ffs.Equals(release.ffs));
            if (foundRelease != null)
            {
                if (0 != nID)
                    _mergedReleases.AddIfKeyUnique(nID, foundRelease.id);

                return foundRelease.id;
            }
            
            ListReleases.Add(release);
            release.id = nID <= 0 ? ListReleases.Count : nID;
            return release.id;
        }
        #endregion
    }
}
