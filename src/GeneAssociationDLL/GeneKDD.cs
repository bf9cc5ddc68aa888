/*
 * Builds gene co-occurrence statistics from text corpora using a name dictionary. The constructor
 * calls LoadGene, which fills the lowercased name set, the English-to-Chinese name map and the
 * longest name length. SegmentGenCorpus then finds dictionary names in a line by greedy longest
 * match. ProcessCorpus and ProcessDirCorpus keep only lines holding the header marker, map each
 * found name to its Chinese form where one is known, and accumulate per-name counts, distinct
 * lines and co-occurring names in htGeneArticle. The tables are never cleared, so results add up
 * across calls, and rereading a file raises Num_Gene again but not Num_Doc.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.IO;
using System.Diagnostics;

namespace GeneAssociationDLL
{
    public class GeneKDD
    {
        /// <summary>
        /// Length of the longest name read by LoadGene, used as the widest match window in
        /// SegmentGenCorpus.
        /// </summary>
        public int GenMaxLength = 0;
        /// <summary>
        /// Set of every lowercased dictionary name, English and Chinese; only the keys matter, and
        /// the values are null.
        /// </summary>
        public Hashtable htAllDict = new Hashtable();
        public Hashtable htCnName = new Hashtable();
        /// <summary>
        /// Maps each lowercased English name to its lowercased Chinese name, so the corpus methods
        /// count both spellings under the Chinese key.
        /// </summary>
        public Hashtable htEnName2CnName = new Hashtable();
        /// <summary>
        /// Canonical name to GeneInfo, filled by the corpus methods.
        /// </summary>
        public Hashtable htGeneArticle = new Hashtable();
        
        /// <summary>
        /// The dictionary loads at once, so a read error in LoadGene is rethrown out of the
        /// constructor.
        /// </summary>
        public GeneKDD(string strGeneFileName)
        {
            LoadGene(strGeneFileName);
        }

        /// <summary>
        /// Applies the ProcessCorpus line handling to each *.txt file directly in strDir, without
        /// searching subfolders. A failure in any file is rethrown and stops the loop, while counts
        /// from earlier files stay in htGeneArticle.
        /// </summary>
        public void ProcessDirCorpus(string strDir)
        {
            DirectoryInfo objDir = new DirectoryInfo(strDir);
            FileInfo[] arrFile = objDir.GetFiles("*.txt");
            foreach (FileInfo f in arrFile)
            {
                string strFileName = f.FullName;
                try
                {
                    using StreamReader objReader = new StreamReader(strFileName);
                    string strHead = "【摘要】:";
                    string text = null;
                    while ((text = objReader.ReadLine()) != null)
                    {
                        text = text.ToLower();
                        int nPos = text.IndexOf(strHead);
                        if (nPos < 0)
                            continue;
                        IList<string> listGen = SegmentGenCorpus(text);
                        for (int j = 0; j < listGen.Count; j++)
                        {
                            string geneFirstname = listGen[j];
                            if (htEnName2CnName.Contains(geneFirstname))
                            {
                                geneFirstname = htEnName2CnName[geneFirstname].ToString();
                            }
                            if (!htGeneArticle.Contains(geneFirstname))
                            {
                                GeneInfo objInfo = new GeneInfo();
                                objInfo.GeneSymbol = geneFirstname;
                                objInfo.Num_Doc = 1;
                                objInfo.Num_Gene = 1;
                                // Documents are identified by line text, so identical lines in
                                // different files count as one document.
                                objInfo.GeneInDocs.Add(text);
                                htGeneArticle.Add(geneFirstname, objInfo);
                            }
                            else
                            {
                                GeneInfo objInfo = (GeneInfo)htGeneArticle[geneFirstname];
                                objInfo.Num_Gene += 1;
                                if (!objInfo.GeneInDocs.Contains(text))
                                {
                                    objInfo.GeneInDocs.Add(text);
                                    objInfo.Num_Doc += 1;
                                }
                                htGeneArticle[geneFirstname] = objInfo;
                            }
                            for (int i = 0; i < listGen.Count; i++)
                            {
                                string geneOthername = htEnName2CnName.Contains(listGen[i]) ? htEnName2CnName[listGen[i]].ToString() : listGen[i];
                                if (geneOthername != geneFirstname)
                                {
                                    GeneInfo objInfo = (GeneInfo)htGeneArticle[geneFirstname];
                                    if (!objInfo.GeneAssociation.Contains(geneOthername))
                                    {
                                        objInfo.GeneAssociation.Add(geneOthername);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e.ToString());
                    throw;
                }
            }
        }

        public void ProcessCorpus(string fileName)
        {
            try
            {
                using StreamReader objReader = new StreamReader(fileName);
                string strHead = "【摘要】:";
                string text = null;
                while ((text = objReader.ReadLine()) != null)
                {
                    text = text.ToLower();
                    // The marker may sit anywhere in the line; lines without it are skipped
                    // entirely.
                    int nPos = text.IndexOf(strHead);
                    if (nPos < 0)
                        continue;
                    IList<string> listGen = SegmentGenCorpus(text);
                    // Example: if a line yields ["a","b","a"], then "a" is created with both
                    // counts at 1 and associations {b}, "b" is created with associations {a}, and
                    // the second "a" raises Num_Gene to 2 while Num_Doc stays 1.
                    for (int j = 0; j < listGen.Count; j++)
                    {
                        string geneFirstname = listGen[j];
                        // Names missing from the map, such as Chinese names, are kept as found.
                        if (htEnName2CnName.Contains(geneFirstname))
                        {
                            geneFirstname = htEnName2CnName[geneFirstname].ToString();
                        }
                        if (!htGeneArticle.Contains(geneFirstname))
                        {
                            GeneInfo objInfo = new GeneInfo();
                            objInfo.GeneSymbol=geneFirstname;
                            objInfo.Num_Doc=1;
                            objInfo.Num_Gene=1;
                            objInfo.GeneInDocs.Add(text);
                            htGeneArticle.Add(geneFirstname, objInfo);
                        }
                        else
                        {
                            GeneInfo objInfo=(GeneInfo) htGeneArticle[geneFirstname];
                            // Num_Gene counts every occurrence, including repeats on one line;
                            // Num_Doc rises only for a line text not yet listed for this name,
                            // found by a linear scan.
                            objInfo.Num_Gene += 1;
                            if (!objInfo.GeneInDocs.Contains(text))
                            {
                                objInfo.GeneInDocs.Add(text);
                                objInfo.Num_Doc += 1;
                            }
                            htGeneArticle[geneFirstname] = objInfo;
                        }
                        // Every other name on the same line, canonicalised the same way, is
                        // recorded once. A name never lists itself, even when its English and
                        // Chinese forms both appear. The cost is quadratic in the matches per
                        // line.
                        for (int i = 0; i < listGen.Count; i++)
                        {
                            string geneOthername = htEnName2CnName.Contains(listGen[i]) ? htEnName2CnName[listGen[i]].ToString() : listGen[i];
                            if (geneOthername != geneFirstname)
                            {
                                GeneInfo objInfo = (GeneInfo)htGeneArticle[geneFirstname];
                                if (!objInfo.GeneAssociation.Contains(geneOthername))
                                {
                                    objInfo.GeneAssociation.Add(geneOthername);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged to debug output, then rethrown with its original stack;
                // entries added before the failure remain.
                Debug.WriteLine(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Forward maximum matching: from the current position it tries the widest window first,
        /// shrinking by one character until a dictionary key matches. Callers pass lowercased text
        /// to match the lowercased keys.
        /// </summary>
        public IList<string> SegmentGenCorpus(string text)
        {
            IList<string> segGen = new List<string>();
            int numMaxLen = this.GenMaxLength;
            int numWordLength = numMaxLen;
            int start = 0;
            int end = text.Length;
            // end counts the characters left after start. Example with GenMaxLength 3, text
            // "xabc", dictionary {"ab"}: "xab", "xa" and "x" miss, so "x" is skipped; then "abc"
            // misses and "ab" matches, so start becomes 3 and end 1; "c" misses and is skipped;
            // the result is ["ab"].
            while (end > 0)
            {
                // Near the end of the text the window is cut to the characters left, so Substring
                // never reads past the end.
                if (end < numWordLength) numWordLength = end;
                string sub = text.Substring(start, numWordLength);
 
                if (htAllDict.Contains(sub))
                {
                    segGen.Add(sub);
                    start = start + numWordLength;
                    end = end - numWordLength;
                    numWordLength = numMaxLen;
                }
                else if (numWordLength <= 1)
                {
                    start++;
                    end--;
                    numWordLength = numMaxLen;
                }
                else
                {
                    numWordLength = numWordLength - 1;
                }
            }
            // Matches come back in text order, never overlap, and repeats are kept.
            return segGen;
        }
        public void LoadGene(string fileName)
        {
            try
            {
                using StreamReader sr = new StreamReader(fileName, Encoding.Default);
                string text = "";
                while ((text = sr.ReadLine()) != null)
                {
                    text = text.Trim();
                    // Each line must split into exactly two tab-separated fields, the English name
                    // first and the Chinese name second; any other line is ignored.
                    string[] arrText = text.Split('\t');
                    if (arrText.Length != 2)
                        continue;
                    string cnname = arrText[1].Trim();
                    string entname = arrText[0].Trim();

                    // The width is widened before the duplicate checks below, so skipped lines
                    // still count toward it.
                    if (this.GenMaxLength < entname.Length)
                        this.GenMaxLength = entname.Length;
                    if (this.GenMaxLength < cnname.Length)
                        this.GenMaxLength = cnname.Length;

                    if (cnname.Trim().ToLower() != entname.Trim().ToLower())
                    {
                        // An English name already present, whether from an earlier English or
                        // Chinese entry, skips the line, so the first mapping wins and the Add
                        // calls below never meet a duplicate key.
                        if (htAllDict.ContainsKey(entname.Trim().ToLower()))
                            continue;
                        // The indexer is used because several English names may share one Chinese
                        // name, which Add would reject.
                        htAllDict[cnname.ToLower()] = null;
                        htAllDict.Add(entname.ToLower(), null);
                    }
                    else
                    {
                        if (htAllDict.ContainsKey(entname.Trim().ToLower()))
                            continue;
                        htAllDict.Add(cnname.ToLower(), null);
                    }
                    htCnName[cnname.ToLower()] = null;
                    htEnName2CnName.Add(entname.ToLower(), cnname.ToLower());
                }
            }
            catch (Exception e)
            {
                // The exception is rethrown after logging; entries read before the failure stay
                // loaded.
                Debug.WriteLine(e.ToString());
                throw;
            }
        }
    }
}
