using System;
using System.IO;
using System.Windows.Forms;
using AxSelviNix;
using Core.Events;
using Prism.Events;
using SumatraPDF;

namespace Core.UI.Pdf
{
    /// <summary>
    /// A PDF viewer control over the SumatraPDF control; pages are 1-based, 0 while no file is open.
    /// </summary>
    public class PdfBrowser : UserControl
    {
        public SumatraPDFControl sumatraPDFControl = new SumatraPDFControl { Dock = DockStyle.Fill };

        public PdfBrowser()
        {
            Controls.Add(sumatraPDFControl);
        }

        public int Page
        {
            get => sumatraPDFControl.Page;
            set => sumatraPDFControl.Page = value;
        }

        public void OpenFile(string file)
        {
            sumatraPDFControl.LoadFile(file);
        }

        /// <summary>Opens the file again, on its first page or on the page shown before.</summary>
        public void Reload(bool toFirstPage)
        {
            sumatraPDFControl.LoadFile(sumatraPDFControl.FilePath, toFirstPage ? 1 : Page);
        }
    }

    /// <summary>
    /// The browser that opens, seals and saves a PDF.
    /// </summary>
    public interface ISignBrowser
    {
        bool OpenFile(string path, bool needExternalSignBtn, bool needSaveBtn);
        bool CloseFile();
        bool NeedExternalSignBtn();
        bool NeedSaveBtn();
        void Sign();
        void SignAll();
        void Save();
        bool HasSign();
        int SignCount();
    }

    /// <summary>
    /// The sign browser in use; the start sets it.
    /// </summary>
    public static class SignBrowerLocator
    {
        public static ISignBrowser Current { get; set; }
    }

    /// <summary>
    /// The sign browser over the PDF reader/sealing control.
    /// </summary>
    public class PDFReaderSignBrowser : ISignBrowser
    {
        private readonly IEventAggregator _eventAggregator;
        private string _file;
        private bool _needExternalSignBtn;
        private bool _needSaveBtn;
        private bool _unsealedWhenOpened;

        public PDFReaderSignBrowser(AxWeltano_PDFReaderAX reader, IEventAggregator eventAggregator)
        {
            Reader = reader;
            _eventAggregator = eventAggregator;
        }

        public AxWeltano_PDFReaderAX Reader { get; }

        public bool OpenFile(string path, bool needExternalSignBtn, bool needSaveBtn)
        {
            _file = path;
            _needExternalSignBtn = needExternalSignBtn;
            _needSaveBtn = needSaveBtn;
            bool opened = Reader.OpenPDF(path);
            _unsealedWhenOpened = opened && Reader.GetSignatureCount() == 0;
            return opened;
        }

        public bool CloseFile()
        {
            _file = null;
            return Reader.ClosePDF();
        }

        public bool NeedExternalSignBtn() => _needExternalSignBtn;

        public bool NeedSaveBtn() => _needSaveBtn;

        /// <summary>Seals the page the reader shows.</summary>
        public void Sign()
        {
            SealPage(Reader.GetCurrentPageNumber());
        }

        /// <summary>Seals every page.</summary>
        public void SignAll()
        {
            int count = Reader.GetPageCount();
            for (int page = 1; page <= count; page++)
                SealPage(page);
        }

        private void SealPage(int page)
        {
            Reader.SealPosition("{\"page\":" + page + "}");
        }

        /// <summary>
        /// Writes the reader's document over the opened file and announces it as
        /// security://PdfSaved?path=&lt;escaped full path&gt;. A file opened with no seal is first
        /// kept as &lt;file&gt;bak, which setting bookmarks on the sealed file restores.
        /// </summary>
        public void Save()
        {
            if (_unsealedWhenOpened) File.Copy(_file, _file + "bak", true);
            File.WriteAllBytes(_file, (byte[])Reader.GetPDFBytes());
            _eventAggregator.GetEvent<SecurityEvent>().Publish("security://PdfSaved?path=" + Uri.EscapeDataString(Path.GetFullPath(_file)));
        }

        public bool HasSign() => SignCount() > 0;

        public int SignCount() => Reader.GetSignatureCount();
    }
}
