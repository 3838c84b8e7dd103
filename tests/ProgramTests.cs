/*
 * Runs the built ConvertirPDF.dll as a separate dotnet process against PDFs made in fresh
 * temporary folders, then checks the exact text it prints to standard output and, for single
 * files, that the file was rewritten with its pages intact.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// Only standard output is redirected, and it is read fully before WaitForExit so a full output
    /// buffer cannot block the child process.
    /// </summary>
    static string Run(params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ConvertirPDF.dll"));
        foreach (var arg in args) start.ArgumentList.Add(arg);
        using var process = Process.Start(start)!;
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    /// <summary>
    /// Each call creates a new empty temporary subdirectory, so tests never see each other's files.
    /// </summary>
    static string Folder() => Directory.CreateTempSubdirectory().FullName;

    static string MakePdf(string folder, string name, int pages = 1)
    {
        var document = new PdfDocument();
        for (int i = 0; i < pages; i++) document.AddPage();
        string path = Path.Combine(folder, name);
        document.Save(path);
        return path;
    }

    /// <summary>
    /// Covers no arguments at all and an unrecognised switch with a value.
    /// </summary>
    [Theory]
    [InlineData]
    [InlineData("/X", "value")]
    public void PrintsHelpWithoutAFileOrFolder(params string[] args)
    {
        Assert.StartsWith("Convertir des fichiers PDF", Run(args));
    }

    [Fact]
    public void RewritesOneFile()
    {
        string path = MakePdf(Folder(), "two.pdf", 2);
        byte[] before = File.ReadAllBytes(path);
        // Single-file mode echoes the full path and separates it from OK with a double arrow.
        Assert.Equal($"Traitment --> {path} --> OK\n", Run("/F", path));
        // Changed bytes show the file was saved again, while the next check shows both pages
        // survived.
        Assert.NotEqual(before, File.ReadAllBytes(path));
        Assert.Equal(2, PdfReader.Open(path, PdfDocumentOpenMode.Import).PageCount);
    }

    [Fact]
    public void ReportsAFileThatIsNotAPdf()
    {
        string path = Path.Combine(Folder(), "notes.txt");
        File.WriteAllText(path, "text");
        Assert.StartsWith($"Traitment --> {path} --> ERROR: ", Run("/F", path));
    }

    [Fact]
    public void RewritesTheTopLevelPdfsOfAFolder()
    {
        string folder = Folder();
        MakePdf(folder, "a.pdf");
        MakePdf(folder, "b.pdf");
        File.WriteAllText(Path.Combine(folder, "notes.txt"), "text");
        MakePdf(Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName, "c.pdf");

        // Folder mode prints bare file names with a single arrow and only top-level .pdf files, so
        // notes.txt and sub/c.pdf give no line; sorting is needed because listing order is not
        // fixed.
        string[] lines = Run("/D", folder).Split('\n', StringSplitOptions.RemoveEmptyEntries);

        Assert.Equal(new[] { "Traitment --> a.pdf -> OK", "Traitment --> b.pdf -> OK" }, lines.Order());
    }

    [Fact]
    public void ReportsABrokenPdfInAFolder()
    {
        string folder = Folder();
        File.WriteAllText(Path.Combine(folder, "broken.pdf"), "%PDF-1.4");
        // A header alone makes a broken PDF, and in folder mode the name runs straight into ERROR.
        Assert.StartsWith("Traitment --> broken.pdfERROR: ", Run("/D", folder));
    }
}
