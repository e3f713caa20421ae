using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Pdf;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>What a test does in the user's place: answering dialogs, making files.</summary>
    static class User
    {
        /// <summary>
        /// Runs the action and answers each message box it shows, in turn, with the given results;
        /// returns how many were shown.
        /// </summary>
        public static int Answering(Action action, params DialogResult[] answers)
        {
            int shown = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    box.DialogResult = answers[Math.Min(shown++, answers.Length - 1)];
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }

        public static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string NewPdf(string path, int pages)
        {
            var doc = new PdfDocument();
            for (int i = 0; i < pages; i++)
                doc.AddPage();
            doc.Save(path);
            return path;
        }
    }
}
