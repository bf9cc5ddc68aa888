/*
 * Loads a gene dictionary from the first argument and processes the corpus named by the second,
 * either a directory or a single file. It then prints one tab-separated line per gene: symbol,
 * mention count, document count and comma-joined associated names.
 */
using System;
using System.IO;
using GeneAssociationDLL;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            // Exactly two arguments are required; otherwise only the usage line is printed.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: dotnet run --project example -- DICTIONARY CORPUS");
                return;
            }
            GeneKDD objKDD = new GeneKDD(args[0]);
            if (Directory.Exists(args[1]))
                objKDD.ProcessDirCorpus(args[1]);
            else
                objKDD.ProcessCorpus(args[1]);
            foreach (GeneInfo objInfo in objKDD.htGeneArticle.Values)
            {
                Console.WriteLine(objInfo.GeneSymbol + "\t" + objInfo.Num_Gene + "\t" + objInfo.Num_Doc + "\t" + string.Join(",", objInfo.GeneAssociation.ToArray()));
            }
        }
    }
}
