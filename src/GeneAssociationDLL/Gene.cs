/*
 * Plain data holder for a gene's Id, Symbol and Name; each property stores and returns its string
 * unchanged, with no validation.
 */
namespace GeneAssociationDLL
{
    public class Gene
    {
        private string geneId;
        public string Id
        {
            get { return geneId; }
            set { geneId = value; }
        }

        private string geneSymbol;
        public string Symbol
        {
            get { return geneSymbol; }
            set { geneSymbol = value; }
        }

        private string geneName;
        public string Name
        {
            get { return geneName; }
            set { geneName = value; }
        }

    }
}
