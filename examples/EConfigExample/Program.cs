/*
 * Writes each key=value argument into the config file named first, then prints everything the file
 * holds. New keys are added inside one BeginInit/EndInit block, and keys already present are
 * changed with EditValue after that block.
 */
using MeldeVex.EConfig;
using System;
using System.Collections.Generic;

namespace EConfigExample
{
    /// <summary>
    /// Usage: EConfigExample.exe FILE [key=value ...]. Stores the pairs in FILE and prints all it holds.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            ConfigStream config = new ConfigStream(args[0]);
            List<string[]> edits = new List<string[]>();
            config.BeginInit();
            for (int i = 1; i < args.Length; i++)
            {
                // The split is done at most once, so "url=a=b" gives key "url" and value "a=b".
                string[] pair = args[i].Split(new[] { '=' }, 2);
                // Keys already in the file are held back here and changed after EndInit, while new
                // keys are added inside the init block.
                if (config.ContainKey(pair[0])) edits.Add(pair);
                else config.Add(pair[0], pair[1]);
            }
            config.EndInit();
            foreach (string[] pair in edits) config.EditValue(pair[0], pair[1]);

            foreach (KeyValuePair<string, object> entry in config.GetContent())
                Console.WriteLine(entry.Key + "=" + entry.Value);
        }
    }
}
