// Stand-in for the SumatraPDF viewer control (a renderer, not rebuilt here): a plain Windows
// Forms control that keeps the opened file and the page shown, and raises PageChanged when the
// page changes. It draws nothing.
using System;
using System.Windows.Forms;

namespace SumatraPDF
{
    public class SumatraPDFControl : Control
    {
        public class PageChangedEventArgs : EventArgs
        {
            public int Page { get; }

            public PageChangedEventArgs(int page)
            {
                Page = page;
            }
        }

        private int _page;

        public event EventHandler<PageChangedEventArgs> PageChanged;

        public string FilePath { get; private set; }

        /// <summary>1-based page shown; 0 while no file is open.</summary>
        public int Page
        {
            get => _page;
            set
            {
                if (_page == value) return;
                _page = value;
                PageChanged?.Invoke(this, new PageChangedEventArgs(value));
            }
        }

        /// <summary>Opens the file on the given page, the first by default.</summary>
        public void LoadFile(string path, int page = 1)
        {
            FilePath = path;
            Page = page;
        }
    }
}
