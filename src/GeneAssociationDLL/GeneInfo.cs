/*
 * Holds the per-name statistics that GeneKDD builds: the name, its occurrence count (Num_Gene),
 * the number of distinct lines it appeared on (Num_Doc), those line texts, and the other names
 * found on the same lines.
 */
using System.Collections;

namespace GeneAssociationDLL
{
    public class GeneInfo
    {
        private string geneSymbol;
        private int frequency;
        private int numDoc;
        private ArrayList arrDocs;
        private ArrayList arrNeig;

        /// <summary>
        /// Both lists start empty so the corpus code can Add to them without null checks.
        /// </summary>
        public GeneInfo()
        {
            GeneInDocs = new ArrayList();
            GeneAssociation = new ArrayList();
        }

        public string GeneSymbol
        {
            get { return geneSymbol; }
            set { geneSymbol = value; }
        }

        public int Num_Gene
        {
            get { return frequency; }
            set { frequency = value; }
        }

        public int Num_Doc
        {
            get { return numDoc; }
            set { numDoc = value; }
        }

        public ArrayList GeneInDocs
        {
            get { return arrDocs; }
            set { arrDocs = value; }
        }

        public ArrayList GeneAssociation
        {
            get { return arrNeig; }
            set { arrNeig = value; }
        }
    }
}
