using System.IO;
using GeneAssociationDLL;
using Xunit;

namespace GeneAssociationDLL.Tests
{
    public class GeneKDDTests
    {
        private static string WriteTemp(string text)
        {
            string fileName = Path.GetTempFileName();
            File.WriteAllText(fileName, text);
            return fileName;
        }

        [Fact]
        public void SegmentGenCorpusTakesLongestNameInTextOrder()
        {
            GeneKDD objKDD = new GeneKDD(WriteTemp("brca\tBRCA\nbrca1\tBRCA1\n"));

            Assert.Equal(new[] { "brca1", "brca" }, objKDD.SegmentGenCorpus("xbrca1与brca，"));
        }
    }
}
