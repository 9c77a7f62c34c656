/*
 * Bundles the five kinds of result collections into one object, and each of them may be null.
 */
namespace Brinofen
{
    public class ResultsData
    {       
        public ResultsData()
        {
        }

        /// <summary>
        /// Copies the references only, so the new instance shares the same collections with data.
        /// </summary>
        public ResultsData(ResultsData data)
        {
            NodalDispl = data.NodalDispl;
            MemberDefl = data.MemberDefl;
            MemberForces = data.MemberForces;
            NodalForces = data.NodalForces;
            SuppReactions = data.SuppReactions;
        }

        public NodalDispl? NodalDispl;
        public MemberDefl? MemberDefl;
        public MemberForces? MemberForces;
        public NodalForces? NodalForces;
        public SuppReactions? SuppReactions;
    }
}
