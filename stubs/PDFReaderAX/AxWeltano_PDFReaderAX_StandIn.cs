// Stand-in for the PDF reader/sealing ActiveX control, which needs COM and so can't run here: a
// subclass of its Windows Forms host that overrides only the members the sign browser calls and
// does plain work on the opened file. It keeps the file's bytes, shows page 1, counts one
// signature per seal placed (nothing is drawn or signed into the PDF) and, like the control,
// reports each finished seal as SignEvent through the host's event multicaster.
using System.IO;
using PdfSharp.Pdf.IO;

namespace AxSelviNix
{
    public class AxWeltano_PDFReaderAX_StandIn : AxWeltano_PDFReaderAX
    {
        private byte[] _bytes;
        private int _pageCount;
        private int _signatureCount;

        public override bool OpenPDF(string strFilePath)
        {
            ClosePDF();
            if (!File.Exists(strFilePath)) return false;
            _bytes = File.ReadAllBytes(strFilePath);
            using (var doc = PdfReader.Open(new MemoryStream(_bytes), PdfDocumentOpenMode.Import))
                _pageCount = doc.PageCount;
            return true;
        }

        public override bool ClosePDF()
        {
            bool wasOpen = _bytes != null;
            _bytes = null;
            _pageCount = 0;
            _signatureCount = 0;
            return wasOpen;
        }

        public override object GetPDFBytes() => _bytes;

        public override int GetPageCount() => _pageCount;

        public override int GetCurrentPageNumber() => _bytes == null ? 0 : 1;

        public override int GetSignatureCount() => _signatureCount;

        /// <summary>Places a seal as the parameter says, e.g. {"page":2}, on an open file.</summary>
        public override bool SealPosition(string param)
        {
            if (_bytes == null) return false;
            _signatureCount++;
            new AxWeltano_PDFReaderAXEventMulticaster(this).SignEvent(param);
            return true;
        }
    }
}
