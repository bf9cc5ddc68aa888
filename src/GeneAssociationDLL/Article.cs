/*
 * Plain data holder for an article record, with an integer Id and string Journal, Authors, Source
 * and Other fields, each exposed through a property that stores and returns the value unchanged.
 * It is declared in the GeneAssociation namespace, not GeneAssociationDLL like the other types
 * here.
 */
namespace GeneAssociation
{
    public class Article
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string journal;
        public string Journal
        {
            get { return journal; }
            set { journal = value; }
        }

        private string authors;
        public string Authors
        {
            get { return authors; }
            set { authors = value; }
        }

        private string source;
        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        private string other;
        public string Other
        {
            get { return other; }
            set { other = value; }
        }

    }
}
