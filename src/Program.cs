/*
 * Rewrites PDF files in place by loading each one with PDFBox and saving it back to the same path.
 * The /F option handles one file, and /D handles every .pdf in one folder. When both are given, /F
 * wins and the folder is never read.
 */
using System;
using org.pdfbox.pdmodel;
using org.pdfbox.exceptions;
using System.IO;

namespace ConvertirPDF
{
    class Program
    {
        static void Main(string[] args)
        {
            // Help is shown when there are no arguments or the first one is "/?".
            if (!(args.Length > 0 && !args[0].Equals("/?")))
            {
                PrintHelp();
                System.Environment.Exit(0);
            }

            String sDirectory = null;
            String sFilename = null;

            // The loop stops one short of the end, so args[++i] always has a value to read. A
            // trailing flag with no value is ignored. Flags match in any case, and a repeated flag
            // keeps its last value.
            for (int i = 0; i < args.Length - 1; i++)
            {
                switch (args[i].ToUpper())
                {
                    case "/D":
                        sDirectory = args[++i];
                        break;
                    case "/F":
                        sFilename = args[++i];
                        break;
                }
            }

            // A file given with /F is handled alone, and the method returns after it.
            if (!String.IsNullOrEmpty(sFilename))
            {
                try
                {
                    Console.Write("Traitment --> {0} --> ", sFilename);
                    PDDocument doc = PDDocument.load(sFilename);
                    doc.save(sFilename);
                    doc.close();
                    Console.WriteLine("OK");
                }
                catch (Exception ERR)
                {
                    Console.WriteLine("ERROR: {0}", ERR.Message);
                }
                return;
            }

            // With neither option set, help is shown again.
            if (String.IsNullOrEmpty(sDirectory))
            {
                PrintHelp();
                System.Environment.Exit(0);
            }

            // A file that fails to load or save is reported and the remaining files are still processed.
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(sDirectory);

                // A folder that does not exist is skipped without any message.
                if (dInfo.Exists)
                {
                    // Only the folder's own files are listed, not its subfolders.
                    FileInfo[] fInfo = dInfo.GetFiles("*.pdf");
                    PDDocument doc = null;

                    foreach (FileInfo fileInfo in fInfo)
                    {
                        try
                        {
                            Console.Write("Traitment --> {0}", fileInfo.Name);
                            doc = PDDocument.load(fileInfo.FullName);
                            doc.save(fileInfo.FullName);
                            doc.close();
                            Console.WriteLine(" -> OK");
                        }
                        catch (Exception ERR)
                        {
                            Console.WriteLine("ERROR: {0}", ERR.Message);
                        }
                    }
                }


            }
            catch (Exception ERR)
            {
                Console.WriteLine("ERROR: {0}", ERR.Message);
                return;
            }
        }

        private static void PrintHelp()
        {
            Console.Write("Convertir des fichiers PDF dans un repertoire pour etre lisible par Website VO.");            
            // Index 0 of GetCommandLineArgs holds the program's own path, which is shown as the
            // command name.
            Console.WriteLine("{0} [/D path_to_folder] [/F path_to_a_file]\n", Environment.GetCommandLineArgs()[0]);
        }
    }
}
