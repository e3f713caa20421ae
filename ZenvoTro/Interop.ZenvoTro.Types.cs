/*
 * Declares the COM types of the reader control and wires its events to .NET. The dispatch
 * interface carries the methods that the hosts call through their ocx. The source interface
 * declares four events, each with one string, and a delegate matches each of them. The .NET event
 * interface links the source interface to the provider class named in its attribute. When a
 * handler is added on a COM object, the runtime creates that provider, which keeps sink helpers on
 * the control's connection point. Its Finalize unadvises each helper by cookie and then releases
 * the connection point.
 */
namespace ZenvoTro {
    using System.Runtime.InteropServices;

    /// <summary>
    /// The control's dispatch interface, with every member that AxSelviNix.AxWeltano_PDFReaderAX
    /// forwards to its ocx.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _DWeltano_PDFReaderAX {
        /// <summary>
        /// Only the three path properties carry fixed dispatch IDs, 1001 to 1003.
        /// </summary>
        [DispId(1001)]
        string PDFSavePath { get; set; }
        [DispId(1002)]
        string PDFUploadPath { get; set; }
        [DispId(1003)]
        string PDFPrintPath { get; set; }
        void AboutBox();
        void Refresh();
        string GetVersion();
        string GetSealClientVersion();
        string ReadAppSettingsInfo();
        string GetDeviceInfo();
        string GetErrMsg();
        /// <summary>
        /// Returns whether the file opened. PDFReaderSignBrowser reads GetSignatureCount right
        /// after a successful open, to note a file that had no seal.
        /// </summary>
        bool OpenPDF(string strFilePath);
        bool AsyncOpenPDF(string strFilePath);
        bool OpenPDFUrl(string url);
        bool AsyncOpenPDFUrl(string url);
        bool OpenPDFBytes(object fileArray);
        bool AsyncOpenPDFBytes(object fileArray);
        bool PrintPDF();
        bool PrintPDFPath(string strFilePath);
        bool PrintPDFBytes(object fileArray);
        bool ClosePDF();
        bool OpenPDFUrlWithCookie(string url, string cookie);
        bool AsyncOpenPDFUrlWithCookie(string url, string cookie);
        string GetPDFPath();
        /// <summary>
        /// Returned as object; PDFReaderSignBrowser.Save casts it to byte[] before writing it over
        /// the opened file.
        /// </summary>
        object GetPDFBytes();
        /// <summary>
        /// Pages are 1-based: SignAll seals pages 1 through this count.
        /// </summary>
        int GetPageCount();
        int GetPageWidth(int pageNum);
        int GetPageHeight(int pageNum);
        /// <summary>
        /// Sign seals the page that this returns.
        /// </summary>
        int GetCurrentPageNumber();
        /// <summary>
        /// Backs SignCount; HasSign is true when this count is above 0.
        /// </summary>
        int GetSignatureCount();
        string GetSignatureDataBase64();
        bool SetSealImageBytes(object imgArray);
        bool SetIndividuationUI(int id, bool showUI, string attr);
        bool SetIndividuationUIAttribute(string uiName, string uiAttr, string uiAttrValue);
        bool SetSealBackGroundText(string sealBackGroundText);
        bool SetSealBackGroundTextFontSize(short backGroundTextFontSize);
        bool SetSealBackGroundTextHeightPercentage(float sealBackGroundTextHeightPercentage);
        bool SetSealBackGroundTextWidthPercentage(float sealBackGroundTextWidthPercentage);
        bool SetSealBackGroundTextFontName(string sealBackGroundTextFontName);
        bool GotoPageNumber(int pageNum);
        bool GotoBookMarkUI(string title);
        int UIDisplaySelectSealSigntureInfo(string param);
        string GetSelectSealSignatureInfoCert();
        int GetSelectSealSignatureInfoType();
        object GetSelectSealSignatureInfoImgBytes();
        int GetSelectSealSignatureInfoImgWidth();
        int GetSelectSealSignatureInfoImgHeight();
        string GetSelectSealSigntureInfo();
        /// <summary>
        /// The sign, verify and undo callbacks, together with the mouse-click callback further
        /// down, cover the same four kinds that the event interface reports.
        /// </summary>
        bool SetSignCallback(object callBack);
        bool SetVerifyCallback(object callBack);
        bool SetUndoCallback(object callBack);
        string GenerateQrCode(string qrCode);
        bool UploadFTP(string remote_file_path, string local_file_path, string user_name, string password);
        bool SetMountCloudKeyConfig(string config);
        string HttpPost(string url, string file_path, string headers);
        bool SetSignerLocation(string location);
        bool UseMergeSealModel(string mergeFIle, bool bPath);
        int GetMergeSealIncrementInfoCount();
        string GetMergeSealIncrementInfo(int index);
        string GetMergeSealIncrementSerializableInfo();
        bool CloseMergeSealMode();
        int GetCurrentSealModel();
        bool ClearMergeSealIncrementInfo();
        bool UIDisplaySetting();
        bool SetMouseClickCallback(object callBack);
        bool SetSignInfo(string param);
        bool SetVerifyLevel(int index);
        bool SetSealBackGroundTextStyle(string style);
        /// <summary>
        /// Takes a JSON parameter. PDFReaderSignBrowser passes {"page":N}, so sealing page 3 sends
        /// {"page":3}.
        /// </summary>
        bool SealPosition(string param);
        bool SealKeyWord(string param);
    }

    /// <summary>
    /// The control's source (event) interface; its IID is the one the event provider's Init asks
    /// the connection-point container for.
    /// </summary>
    [Guid("31921bd2-c488-4604-9cab-4c6c4654b673")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _DWeltano_PDFReaderAXEvents {
        /// <summary>
        /// Each event carries one string, res, which the hosts' handlers read as e.res.
        /// </summary>
        void SignEvent(string res);
        void VerifyEvent(string res);
        void UndoEvent(string res);
        void MouseClickEvent(string res);
    }

    /// <summary>
    /// ComVisible(false) hides this delegate from COM. Its single string parameter matches
    /// SignEvent in the source interface, and the three delegates below match the other three
    /// events in the same way.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DWeltano_PDFReaderAXEvents_SignEventEventHandler(string res);

    [ComVisible(false)]
    public delegate void _DWeltano_PDFReaderAXEvents_VerifyEventEventHandler(string res);

    [ComVisible(false)]
    public delegate void _DWeltano_PDFReaderAXEvents_UndoEventEventHandler(string res);

    [ComVisible(false)]
    public delegate void _DWeltano_PDFReaderAXEvents_MouseClickEventEventHandler(string res);

    /// <summary>
    /// The .NET face of the event interface; the attribute names the provider that the runtime
    /// creates over a COM object's connection points when a handler is added.
    /// </summary>
    [ComEventInterface(typeof(_DWeltano_PDFReaderAXEvents), typeof(_DWeltano_PDFReaderAXEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DWeltano_PDFReaderAXEvents_Event {
        /// <summary>
        /// Adding a handler to any of these events on a COM object goes through the provider named
        /// in the attribute above.
        /// </summary>
        event _DWeltano_PDFReaderAXEvents_SignEventEventHandler SignEvent;
        event _DWeltano_PDFReaderAXEvents_VerifyEventEventHandler VerifyEvent;
        event _DWeltano_PDFReaderAXEvents_UndoEventEventHandler UndoEvent;
        event _DWeltano_PDFReaderAXEvents_MouseClickEventEventHandler MouseClickEvent;
    }

    internal sealed partial class _DWeltano_PDFReaderAXEvents_EventProvider {

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point; called by
        /// Dispose. Any failure is swallowed, so teardown never throws.
        /// </summary>
#pragma warning disable CS0465
        public void Finalize() {
#pragma warning restore CS0465
            // Locking the provider makes Finalize wait for any other code that holds the same
            // lock, so they never run at the same time.
            lock (this) {
                try {
                    // With no connection point there is nothing to unadvise or release, so the
                    // method ends here.
                    if ((this.m_ConnectionPoint != null)) {
                        // Each helper's m_dwCookie identifies its connection, and Unadvise uses it
                        // to disconnect that sink.
                        foreach (_DWeltano_PDFReaderAXEvents_SinkHelper helper in this.m_aEventSinkHelpers) {
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        }
                        // Released only after the loop, so every Unadvise goes through a
                        // connection point that is still held. A throw from an Unadvise goes to
                        // the empty catch, which skips the remaining helpers and this release.
                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    }
                }
                catch (System.Exception) {
                }
            }
        }
    }
}
