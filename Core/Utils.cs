using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Core.Utils
{
    /// <summary>
    /// Appends errors to error.log beside the program.
    /// </summary>
    public static class Log
    {
        public static string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "error.log");

        public static void Error(string message, Exception exception)
        {
            File.AppendAllText(FilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} ERROR {message} {exception}{Environment.NewLine}");
        }
    }

    /// <summary>
    /// Bookmarks (outlines) of a PDF file, grouped under a top-level parent outline; pages are 1-based.
    /// </summary>
    public static class PdfUtil
    {
        /// <summary>Adds a bookmark to the page under the parent outline, which is made when missing.</summary>
        public static void AddBookMark(string file, string parent, string title, int page)
        {
            using (var doc = PdfReader.Open(file, PdfDocumentOpenMode.Modify))
            {
                var target = doc.Pages[page - 1];
                var root = doc.Outlines.FirstOrDefault(o => o.Title == parent) ?? doc.Outlines.Add(parent, target);
                root.Outlines.Add(title, target);
                doc.Save(file);
            }
        }

        /// <summary>Removes the bookmarks under the parent outline that point at the page.</summary>
        public static void RemoveBookMark(string file, string parent, int page)
        {
            using (var doc = PdfReader.Open(file, PdfDocumentOpenMode.Modify))
            {
                var root = doc.Outlines.FirstOrDefault(o => o.Title == parent);
                if (root == null) return;
                foreach (var outline in root.Outlines.Where(o => PageOf(doc, o) == page).ToList())
                    root.Outlines.Remove(outline);
                doc.Save(file);
            }
        }

        /// <summary>The 1-based page an outline points at, -1 when none.</summary>
        public static int PageOf(PdfDocument doc, PdfOutline outline)
        {
            for (int i = 0; i < doc.PageCount; i++)
                if (outline.DestinationPage != null && doc.Pages[i].Reference == outline.DestinationPage.Reference)
                    return i + 1;
            return -1;
        }
    }

    /// <summary>
    /// Reads key=value lines of an ini file.
    /// </summary>
    public static class IniUtil
    {
        public static string Get(string file, string key, string defaultValue)
        {
            if (!File.Exists(file)) return defaultValue;
            foreach (var line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && line.Substring(0, eq).Trim() == key)
                    return line.Substring(eq + 1).Trim();
            }
            return defaultValue;
        }
    }

    /// <summary>
    /// The program's own URLs, such as security://PdfSaved?path=...
    /// </summary>
    public static class UrlUtil
    {
        /// <summary>The unescaped query parameters of the URL.</summary>
        public static NameValueCollection ParseQueryString(string url)
        {
            var result = new NameValueCollection();
            int q = url.IndexOf('?');
            if (q < 0) return result;
            foreach (var pair in url.Substring(q + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                var name = eq < 0 ? pair : pair.Substring(0, eq);
                result[Uri.UnescapeDataString(name)] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return result;
        }

        /// <summary>True when the URL has the scheme and the name, before any query.</summary>
        public static bool IsUrlMatching(string url, string scheme, string name)
        {
            if (url == null || !url.StartsWith(scheme, StringComparison.OrdinalIgnoreCase)) return false;
            var rest = url.Substring(scheme.Length);
            int q = rest.IndexOf('?');
            return string.Equals(q < 0 ? rest : rest.Substring(0, q), name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
