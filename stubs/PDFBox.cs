// Stand-in for the PDFBox library: only what ConvertirPDF calls, working through PDFsharp.
using System;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace org.pdfbox.exceptions
{
    public class SaveException : Exception
    {
        public SaveException(Exception cause) : base(cause.Message, cause) { }
    }
}

namespace org.pdfbox.pdmodel
{
    public class PDDocument
    {
        private readonly PdfDocument document;

        private PDDocument(PdfDocument document)
        {
            this.document = document;
        }

        public static PDDocument load(string fileName)
        {
            return new PDDocument(PdfReader.Open(fileName, PdfDocumentOpenMode.Modify));
        }

        public void save(string fileName)
        {
            try
            {
                document.Save(fileName);
            }
            catch (Exception e)
            {
                throw new org.pdfbox.exceptions.SaveException(e);
            }
        }

        public void close()
        {
            document.Close();
        }
    }
}
