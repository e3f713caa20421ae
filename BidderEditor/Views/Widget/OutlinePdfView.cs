using Core.UI.Pdf;

namespace BidderEditor.Views.Widget
{
    /// <summary>
    /// The PDF viewer of the outline-marking view.
    /// </summary>
    public class OutlinePdfView : PdfBrowser
    {
    }
}
