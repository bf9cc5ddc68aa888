/*
 * Exercises GeneKDD with xUnit. Each test writes its dictionary and corpus to temporary files,
 * builds a GeneKDD and checks segmentation results or the public hashtables and GeneInfo counts.
 * AssertSampleGenes holds the expected totals for the two sample abstracts, so single-file and
 * directory processing must produce identical results. AssertClosed confirms that input files are
 * released after each read.
 */
using System;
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

        /// <summary>
        /// Opening with FileShare.None throws if any handle to the file is still open, which proves
        /// that GeneKDD closed it.
        /// </summary>
        private static void AssertClosed(string fileName)
        {
            File.Open(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        /// <summary>
        /// p53 and tp53 share one Chinese primary name, and KRAS maps to itself, so its lowercased
        /// primary name is "kras".
        /// </summary>
        private const string Dictionary = "p53\t肿瘤蛋白p53\ntp53\t肿瘤蛋白p53\nEGFR\t表皮生长因子受体\nKRAS\tKRAS\n";
        private const string Abstract1 = "【摘要】:本研究发现p53与EGFR在肺癌中共同表达,tp53突变。\n";
        private const string Abstract2 = "【摘要】:表皮生长因子受体与KRAS相关。\n";

        /// <summary>
        /// Both arrays are sorted so that the order of GeneAssociation does not matter. Num_Doc
        /// must also match the number of stored abstracts.
        /// </summary>
        private static void AssertGene(GeneKDD objKDD, string name, int numGene, int numDoc, params string[] associations)
        {
            GeneInfo objInfo = (GeneInfo)objKDD.htGeneArticle[name];
            Assert.Equal(numGene, objInfo.Num_Gene);
            Assert.Equal(numDoc, objInfo.Num_Doc);
            Assert.Equal(numDoc, objInfo.GeneInDocs.Count);
            string[] actual = (string[])objInfo.GeneAssociation.ToArray(typeof(string));
            Array.Sort(actual);
            Array.Sort(associations);
            Assert.Equal(associations, actual);
        }

        private static void AssertSampleGenes(GeneKDD objKDD)
        {
            Assert.Equal(3, objKDD.htGeneArticle.Count);
            // Abstract1 holds p53 and tp53, giving 2 mentions in 1 abstract. EGFR appears in
            // Abstract1 and, by its Chinese name, in Abstract2, giving 2 mentions in 2 abstracts.
            AssertGene(objKDD, "肿瘤蛋白p53", 2, 1, "表皮生长因子受体");
            AssertGene(objKDD, "表皮生长因子受体", 2, 2, "肿瘤蛋白p53", "kras");
            AssertGene(objKDD, "kras", 1, 1, "表皮生长因子受体");
            // Stored abstract text is trimmed and lowercased.
            Assert.Equal(Abstract2.Trim().ToLower(), ((GeneInfo)objKDD.htGeneArticle["kras"]).GeneInDocs[0]);
        }

        [Fact]
        public void SegmentGenCorpusTakesLongestNameInTextOrder()
        {
            GeneKDD objKDD = new GeneKDD(WriteTemp("brca\tBRCA\nbrca1\tBRCA1\n"));

            // At "brca1" the longer entry wins over "brca", and matches come back in text order.
            Assert.Equal(new[] { "brca1", "brca" }, objKDD.SegmentGenCorpus("xbrca1与brca，"));
        }

        [Fact]
        public void LoadGeneKeepsRepeatedPrimaryNameOnceAndMatchesBothColumns()
        {
            // A line without a tab must be skipped without failing the load.
            string strDictionary = WriteTemp("no tab here\n" + Dictionary);
            GeneKDD objKDD = new GeneKDD(strDictionary);
            AssertClosed(strDictionary);

            // Six distinct names come from both columns, and the repeated primary name is counted
            // once.
            Assert.Equal(6, objKDD.htAllDict.Count);
            foreach (string name in new[] { "p53", "tp53", "肿瘤蛋白p53", "egfr", "表皮生长因子受体", "kras" })
                Assert.True(objKDD.htAllDict.Contains(name), name);
            Assert.Equal(4, objKDD.htEnName2CnName.Count);
            Assert.Equal("肿瘤蛋白p53", objKDD.htEnName2CnName["p53"]);
            Assert.Equal("肿瘤蛋白p53", objKDD.htEnName2CnName["tp53"]);
            Assert.Equal("表皮生长因子受体", objKDD.htEnName2CnName["egfr"]);
            Assert.Equal("kras", objKDD.htEnName2CnName["kras"]);
            // 8 is the character length of 表皮生长因子受体, the longest entry.
            Assert.Equal(8, objKDD.GenMaxLength);
            Assert.Equal(new[] { "p53", "表皮生长因子受体", "kras", "tp53" }, objKDD.SegmentGenCorpus("xp53表皮生长因子受体kras，tp53"));
        }

        [Fact]
        public void ProcessCorpusCountsMentionsAbstractsAndAssociationsByPrimaryName()
        {
            GeneKDD objKDD = new GeneKDD(WriteTemp(Dictionary));
            // The title line mentions p53, but the expected count of 2 shows that only 【摘要】 lines
            // are counted.
            string strCorpus = WriteTemp("【篇名】:p53研究\n" + Abstract1 + Abstract2);
            objKDD.ProcessCorpus(strCorpus);
            AssertClosed(strCorpus);

            AssertSampleGenes(objKDD);
        }

        [Fact]
        public void ProcessDirCorpusSumsTxtFilesOnly()
        {
            string strDir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(strDir, "a.txt"), Abstract1);
            File.WriteAllText(Path.Combine(strDir, "b.txt"), Abstract2);
            // The .csv file mentions kras and p53, yet the totals stay unchanged, so only .txt
            // files are read.
            File.WriteAllText(Path.Combine(strDir, "c.csv"), "【摘要】:kras与p53\n");
            GeneKDD objKDD = new GeneKDD(WriteTemp(Dictionary));
            objKDD.ProcessDirCorpus(strDir);
            AssertClosed(Path.Combine(strDir, "a.txt"));

            AssertSampleGenes(objKDD);
        }

        [Fact]
        public void EmptyDictionaryFindsNothingAndMissingFilesThrow()
        {
            GeneKDD objKDD = new GeneKDD(WriteTemp(""));
            objKDD.ProcessCorpus(WriteTemp(Abstract1));
            Assert.Empty(objKDD.htGeneArticle);

            Assert.Throws<FileNotFoundException>(() => new GeneKDD(Path.Combine(Path.GetTempPath(), "no-such-dictionary.txt")));
            Assert.Throws<FileNotFoundException>(() => objKDD.ProcessCorpus(Path.Combine(Path.GetTempPath(), "no-such-corpus.txt")));
        }
    }
}
