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

        [Fact]
        public void LoadGeneKeepsRepeatedPrimaryNameOnceAndMatchesBothColumns()
        {
            GeneKDD objKDD = new GeneKDD(WriteTemp("p53\t肿瘤蛋白p53\ntp53\t肿瘤蛋白p53\nno tab here\nEGFR\t表皮生长因子受体\nKRAS\tKRAS\n"));

            Assert.Equal(6, objKDD.htAllDict.Count);
            foreach (string name in new[] { "p53", "tp53", "肿瘤蛋白p53", "egfr", "表皮生长因子受体", "kras" })
                Assert.True(objKDD.htAllDict.Contains(name), name);
            Assert.Equal(4, objKDD.htEnName2CnName.Count);
            Assert.Equal("肿瘤蛋白p53", objKDD.htEnName2CnName["p53"]);
            Assert.Equal("肿瘤蛋白p53", objKDD.htEnName2CnName["tp53"]);
            Assert.Equal("表皮生长因子受体", objKDD.htEnName2CnName["egfr"]);
            Assert.Equal("kras", objKDD.htEnName2CnName["kras"]);
            Assert.Equal(8, objKDD.GenMaxLength);
            Assert.Equal(new[] { "p53", "表皮生长因子受体", "kras", "tp53" }, objKDD.SegmentGenCorpus("xp53表皮生长因子受体kras，tp53"));
        }

        [Fact]
        public void MissingDictionaryGivesEmptyDictionary()
        {
            GeneKDD objKDD = new GeneKDD(Path.Combine(Path.GetTempPath(), "no-such-dictionary.txt"));

            Assert.Empty(objKDD.htAllDict);
            Assert.Empty(objKDD.htEnName2CnName);
        }
    }
}
