/*
 * Hosts an ActiveX PDF reader control inside a Windows Forms AxHost so managed code can set its
 * paths, call its methods and handle its events. AxHost creates the native control from the CLSID.
 * AttachInterfaces casts it to the _DWeltano_PDFReaderAX interface and keeps it in ocx, and
 * CreateSink advises an event multicaster on the control's event connection point. Every public
 * property and method first checks that ocx is set, throwing InvalidActiveXStateException if not,
 * and otherwise passes its arguments through unchanged and returns the control's own result.
 * Control events come back through the multicaster into the internal Raise methods, which fire the
 * public events, and DetachSink disconnects that connection.
 */
using System;
using System.ComponentModel;
namespace AxSelviNix {
    
    
    /// <summary>
    /// DesignTimeVisible(true) lets the Windows Forms designer show this wrapper as a placeable
    /// control; the ClsidAttribute on the next line carries the same CLSID string that the
    /// constructor hands to AxHost.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{16650c25-f55e-40e7-9786-cff7727509d8}")]
    public class AxWeltano_PDFReaderAX : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Typed interface to the native control. It stays null until AttachInterfaces succeeds,
        /// and it is the only gate every forwarding member checks, so any call made before the
        /// handle exists, or after a failed attach, throws instead of reaching COM.
        /// </summary>
        private ZenvoTro._DWeltano_PDFReaderAX ocx;
        
        /// <summary>
        /// Built in CreateSink with a reference to this wrapper and held here for as long as the
        /// connection point is advised, so incoming control events have a target that can call back
        /// into the Raise methods below.
        /// </summary>
        private AxWeltano_PDFReaderAXEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Set by CreateSink and used only by DetachSink; it stays null if creating the connection
        /// failed, and in that case no public event is ever raised.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// AxHost creates the ActiveX object from this CLSID string when the control's handle is
        /// created, not here, so ocx is still null when this constructor returns.
        /// </summary>
        public AxWeltano_PDFReaderAX() : 
                base("16650c25-f55e-40e7-9786-cff7727509d8") {
            // Registering AboutBox lets AxHost offer the control's About dialog at design time;
            // the dialog still needs ocx, so it throws if the control has not been created yet.
            SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(AboutBox));
        }
        
        /// <summary>
        /// The DispId values 1001 to 1003 identify these three properties on the control's dispatch
        /// interface. Serialization is hidden, so the designer writes no code for them and any
        /// value must be set at run time, once the control exists.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1001)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string PDFSavePath {
            get {
                // Each accessor repeats this guard: a null ocx means the ActiveX instance is not
                // available, and the exception records the member name together with whether a
                // get, a set or a method call was attempted.
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PDFSavePath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // The string comes straight from the control; this wrapper applies no default,
                // trimming or validation.
                return this.ocx.PDFSavePath;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PDFSavePath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The value is stored by the control itself, so it is lost if the native control
                // is recreated and ocx is reattached.
                this.ocx.PDFSavePath = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1002)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string PDFUploadPath {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PDFUploadPath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PDFUploadPath;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PDFUploadPath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PDFUploadPath = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1003)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string PDFPrintPath {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PDFPrintPath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PDFPrintPath;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PDFPrintPath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PDFPrintPath = value;
            }
        }
        
        /// <summary>
        /// These four events fire only through the matching internal Raise methods, which are
        /// reached from the multicaster once CreateSink has connected it to the control.
        /// </summary>
        public event _DWeltano_PDFReaderAXEvents_SignEventEventHandler SignEvent;
        
        public event _DWeltano_PDFReaderAXEvents_VerifyEventEventHandler VerifyEvent;
        
        public event _DWeltano_PDFReaderAXEvents_UndoEventEventHandler UndoEvent;
        
        public event _DWeltano_PDFReaderAXEvents_MouseClickEventEventHandler MouseClickEvent;
        
        /// <summary>
        /// AboutBox is also the delegate passed to AxHost in the constructor, so the designer's
        /// About action ends up here.
        /// </summary>
        public virtual void AboutBox() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        
        /// <summary>
        /// Declared virtual without override or new, so it hides Control.Refresh: a call through a
        /// variable typed as Control or AxHost runs the base Refresh, and only a call through this
        /// type reaches the control's own Refresh.
        /// </summary>
        public virtual void Refresh() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Refresh", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Refresh();
        }
        
        /// <summary>
        /// The version strings, the settings text and the device information are all produced by
        /// the control and returned unchanged, with no parsing in this wrapper.
        /// </summary>
        public virtual string GetVersion() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetVersion", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetVersion();
            return returnValue;
        }
        
        public virtual string GetSealClientVersion() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSealClientVersion", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetSealClientVersion();
            return returnValue;
        }
        
        public virtual string ReadAppSettingsInfo() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReadAppSettingsInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.ReadAppSettingsInfo();
            return returnValue;
        }
        
        public virtual string GetDeviceInfo() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDeviceInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetDeviceInfo();
            return returnValue;
        }
        
        /// <summary>
        /// Returns the control's error text as it stands; the wrapper keeps no error state, so the
        /// value reflects whatever the control last recorded.
        /// </summary>
        public virtual string GetErrMsg() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetErrMsg", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetErrMsg();
            return returnValue;
        }
        
        /// <summary>
        /// The path goes to the control unchanged, and the bool is the control's own result; this
        /// method neither checks that the file exists nor throws when the open fails.
        /// </summary>
        public virtual bool OpenPDF(string strFilePath) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OpenPDF", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.OpenPDF(strFilePath);
            return returnValue;
        }
        
        /// <summary>
        /// A separate entry point on the control for the same path input. The bool is still
        /// whatever the control returns, and this wrapper adds no waiting, completion tracking or
        /// notification.
        /// </summary>
        public virtual bool AsyncOpenPDF(string strFilePath) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AsyncOpenPDF", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.AsyncOpenPDF(strFilePath);
            return returnValue;
        }
        
        /// <summary>
        /// The url string is forwarded as given; fetching the document is done entirely by the
        /// control.
        /// </summary>
        public virtual bool OpenPDFUrl(string url) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OpenPDFUrl", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.OpenPDFUrl(url);
            return returnValue;
        }
        
        public virtual bool AsyncOpenPDFUrl(string url) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AsyncOpenPDFUrl", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.AsyncOpenPDFUrl(url);
            return returnValue;
        }
        
        /// <summary>
        /// The data is typed as object and forwarded without any conversion or check here; which
        /// array types the control accepts is the control's own rule.
        /// </summary>
        public virtual bool OpenPDFBytes(object fileArray) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OpenPDFBytes", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.OpenPDFBytes(fileArray);
            return returnValue;
        }
        
        /// <summary>
        /// Takes the same object input as OpenPDFBytes, but reaches the control's asynchronous
        /// entry point instead of the synchronous one.
        /// </summary>
        public virtual bool AsyncOpenPDFBytes(object fileArray) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AsyncOpenPDFBytes", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.AsyncOpenPDFBytes(fileArray);
            return returnValue;
        }
        
        /// <summary>
        /// Takes no argument, so what gets printed is decided by the control's current state rather
        /// than by anything passed in.
        /// </summary>
        public virtual bool PrintPDF() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPDF", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.PrintPDF();
            return returnValue;
        }
        
        /// <summary>
        /// Prints from a file path given by the caller instead of from the control's current state;
        /// the path is not checked here.
        /// </summary>
        public virtual bool PrintPDFPath(string strFilePath) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPDFPath", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.PrintPDFPath(strFilePath);
            return returnValue;
        }
        
        /// <summary>
        /// The object is forwarded unchanged, as in OpenPDFBytes.
        /// </summary>
        public virtual bool PrintPDFBytes(object fileArray) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPDFBytes", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.PrintPDFBytes(fileArray);
            return returnValue;
        }
        
        /// <summary>
        /// The bool result comes from the control; the wrapper clears nothing itself, and ocx
        /// remains set afterwards.
        /// </summary>
        public virtual bool ClosePDF() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClosePDF", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.ClosePDF();
            return returnValue;
        }
        
        /// <summary>
        /// Inside this method cookie names the string parameter, which hides the
        /// ConnectionPointCookie field of the same name, so any change here that needs the field
        /// has to write this.cookie.
        /// </summary>
        public virtual bool OpenPDFUrlWithCookie(string url, string cookie) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OpenPDFUrlWithCookie", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.OpenPDFUrlWithCookie(url, cookie);
            return returnValue;
        }
        
        /// <summary>
        /// The same naming rule applies: the string parameter cookie shadows the event connection
        /// field within this method.
        /// </summary>
        public virtual bool AsyncOpenPDFUrlWithCookie(string url, string cookie) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AsyncOpenPDFUrlWithCookie", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.AsyncOpenPDFUrlWithCookie(url, cookie);
            return returnValue;
        }
        
        /// <summary>
        /// Returns the control's current path string, which may differ from the three path
        /// properties above.
        /// </summary>
        public virtual string GetPDFPath() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPDFPath", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetPDFPath();
            return returnValue;
        }
        
        /// <summary>
        /// The document data comes back as an untyped object that the caller has to cast to the
        /// array type the control actually produces.
        /// </summary>
        public virtual object GetPDFBytes() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPDFBytes", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object returnValue = this.ocx.GetPDFBytes();
            return returnValue;
        }
        
        /// <summary>
        /// Page counts, page sizes and the current page number are all returned as the control
        /// reports them, with no caching in this wrapper.
        /// </summary>
        public virtual int GetPageCount() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPageCount", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetPageCount();
            return returnValue;
        }
        
        /// <summary>
        /// pageNum is not range-checked here, and whether page numbering starts at zero or one is
        /// decided by the control; GetPageHeight below follows the same rule.
        /// </summary>
        public virtual int GetPageWidth(int pageNum) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPageWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetPageWidth(pageNum);
            return returnValue;
        }
        
        public virtual int GetPageHeight(int pageNum) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPageHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetPageHeight(pageNum);
            return returnValue;
        }
        
        public virtual int GetCurrentPageNumber() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurrentPageNumber", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetCurrentPageNumber();
            return returnValue;
        }
        
        /// <summary>
        /// The count and the Base64 signature data both come straight from the control; this
        /// wrapper does not decode the Base64 string.
        /// </summary>
        public virtual int GetSignatureCount() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSignatureCount", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetSignatureCount();
            return returnValue;
        }
        
        public virtual string GetSignatureDataBase64() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSignatureDataBase64", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetSignatureDataBase64();
            return returnValue;
        }
        
        /// <summary>
        /// The image is forwarded as an untyped object; format and size checks, if any, happen
        /// inside the control.
        /// </summary>
        public virtual bool SetSealImageBytes(object imgArray) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSealImageBytes", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetSealImageBytes(imgArray);
            return returnValue;
        }
        
        /// <summary>
        /// id, showUI and attr are forwarded as a group; what the id values mean is defined by the
        /// control, not by this wrapper.
        /// </summary>
        public virtual bool SetIndividuationUI(int id, bool showUI, string attr) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetIndividuationUI", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetIndividuationUI(id, showUI, attr);
            return returnValue;
        }
        
        /// <summary>
        /// The three strings are passed through unchanged; their allowed names and values are the
        /// control's own.
        /// </summary>
        public virtual bool SetIndividuationUIAttribute(string uiName, string uiAttr, string uiAttrValue) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetIndividuationUIAttribute", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetIndividuationUIAttribute(uiName, uiAttr, uiAttrValue);
            return returnValue;
        }
        
        /// <summary>
        /// This method and the four setters that follow configure the seal background text one
        /// setting at a time; each returns the control's own bool and none of them validates its
        /// input here.
        /// </summary>
        public virtual bool SetSealBackGroundText(string sealBackGroundText) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSealBackGroundText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetSealBackGroundText(sealBackGroundText);
            return returnValue;
        }
        
        /// <summary>
        /// The font size is a short, a 16-bit value, so a caller holding an int has to convert it
        /// first and values above 32767 cannot be passed.
        /// </summary>
        public virtual bool SetSealBackGroundTextFontSize(short backGroundTextFontSize) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSealBackGroundTextFontSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetSealBackGroundTextFontSize(backGroundTextFontSize);
            return returnValue;
        }
        
        /// <summary>
        /// Takes a float percentage; the wrapper applies no range check, so out-of-range values
        /// reach the control unchanged.
        /// </summary>
        public virtual bool SetSealBackGroundTextHeightPercentage(float sealBackGroundTextHeightPercentage) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSealBackGroundTextHeightPercentage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetSealBackGroundTextHeightPercentage(sealBackGroundTextHeightPercentage);
            return returnValue;
        }
        
        public virtual bool SetSealBackGroundTextWidthPercentage(float sealBackGroundTextWidthPercentage) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSealBackGroundTextWidthPercentage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetSealBackGroundTextWidthPercentage(sealBackGroundTextWidthPercentage);
            return returnValue;
        }
        
        public virtual bool SetSealBackGroundTextFontName(string sealBackGroundTextFontName) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSealBackGroundTextFontName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetSealBackGroundTextFontName(sealBackGroundTextFontName);
            return returnValue;
        }
        
        /// <summary>
        /// pageNum is passed as is, with no check against GetPageCount in this wrapper.
        /// </summary>
        public virtual bool GotoPageNumber(int pageNum) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GotoPageNumber", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.GotoPageNumber(pageNum);
            return returnValue;
        }
        
        /// <summary>
        /// Looks up a bookmark by its title string; a match, or no match, is decided by the control
        /// and reported only through the bool.
        /// </summary>
        public virtual bool GotoBookMarkUI(string title) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GotoBookMarkUI", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.GotoBookMarkUI(title);
            return returnValue;
        }
        
        /// <summary>
        /// Returns an int result from the control; the value is passed back without interpretation.
        /// </summary>
        public virtual int UIDisplaySelectSealSigntureInfo(string param) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UIDisplaySelectSealSigntureInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.UIDisplaySelectSealSigntureInfo(param);
            return returnValue;
        }
        
        /// <summary>
        /// This getter and the others down to GetSelectSealSigntureInfo read back values kept
        /// inside the control; the wrapper stores none of them itself.
        /// </summary>
        public virtual string GetSelectSealSignatureInfoCert() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSelectSealSignatureInfoCert", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetSelectSealSignatureInfoCert();
            return returnValue;
        }
        
        public virtual int GetSelectSealSignatureInfoType() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSelectSealSignatureInfoType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetSelectSealSignatureInfoType();
            return returnValue;
        }
        
        /// <summary>
        /// The image data is an untyped object, with its width and height available from the two
        /// getters that follow.
        /// </summary>
        public virtual object GetSelectSealSignatureInfoImgBytes() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSelectSealSignatureInfoImgBytes", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object returnValue = this.ocx.GetSelectSealSignatureInfoImgBytes();
            return returnValue;
        }
        
        public virtual int GetSelectSealSignatureInfoImgWidth() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSelectSealSignatureInfoImgWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetSelectSealSignatureInfoImgWidth();
            return returnValue;
        }
        
        public virtual int GetSelectSealSignatureInfoImgHeight() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSelectSealSignatureInfoImgHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetSelectSealSignatureInfoImgHeight();
            return returnValue;
        }
        
        public virtual string GetSelectSealSigntureInfo() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSelectSealSigntureInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetSelectSealSigntureInfo();
            return returnValue;
        }
        
        /// <summary>
        /// The callback object is forwarded to the control as is. This is a separate path from the
        /// SignEvent event on this wrapper, which arrives through the connection point instead.
        /// </summary>
        public virtual bool SetSignCallback(object callBack) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSignCallback", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetSignCallback(callBack);
            return returnValue;
        }
        
        /// <summary>
        /// Passes a verify callback object to the control, in the same way as SetSignCallback.
        /// </summary>
        public virtual bool SetVerifyCallback(object callBack) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetVerifyCallback", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetVerifyCallback(callBack);
            return returnValue;
        }
        
        /// <summary>
        /// Passes an undo callback object to the control, in the same way as SetSignCallback.
        /// </summary>
        public virtual bool SetUndoCallback(object callBack) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetUndoCallback", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetUndoCallback(callBack);
            return returnValue;
        }
        
        /// <summary>
        /// Input and result are both strings forwarded without change; the format of the result is
        /// decided by the control.
        /// </summary>
        public virtual string GenerateQrCode(string qrCode) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GenerateQrCode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GenerateQrCode(qrCode);
            return returnValue;
        }
        
        /// <summary>
        /// The four strings, including the user name and password, are passed straight to the
        /// control; this wrapper neither stores nor transforms them.
        /// </summary>
        public virtual bool UploadFTP(string remote_file_path, string local_file_path, string user_name, string password) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UploadFTP", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.UploadFTP(remote_file_path, local_file_path, user_name, password);
            return returnValue;
        }
        
        /// <summary>
        /// The configuration string is forwarded unchanged, and its format is the control's own.
        /// </summary>
        public virtual bool SetMountCloudKeyConfig(string config) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMountCloudKeyConfig", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetMountCloudKeyConfig(config);
            return returnValue;
        }
        
        /// <summary>
        /// The url, the file path and the header string are handed to the control, and its response
        /// string is returned as is.
        /// </summary>
        public virtual string HttpPost(string url, string file_path, string headers) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HttpPost", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.HttpPost(url, file_path, headers);
            return returnValue;
        }
        
        /// <summary>
        /// A single location string is forwarded to the control, and the control's bool result is
        /// returned.
        /// </summary>
        public virtual bool SetSignerLocation(string location) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSignerLocation", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetSignerLocation(location);
            return returnValue;
        }
        
        /// <summary>
        /// bPath is forwarded next to mergeFIle and is not interpreted here, so what it changes
        /// about mergeFIle is decided by the control.
        /// </summary>
        public virtual bool UseMergeSealModel(string mergeFIle, bool bPath) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UseMergeSealModel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.UseMergeSealModel(mergeFIle, bPath);
            return returnValue;
        }
        
        /// <summary>
        /// This count and the indexed getter below both read from the control. index is not checked
        /// against the count in this wrapper.
        /// </summary>
        public virtual int GetMergeSealIncrementInfoCount() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMergeSealIncrementInfoCount", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetMergeSealIncrementInfoCount();
            return returnValue;
        }
        
        public virtual string GetMergeSealIncrementInfo(int index) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMergeSealIncrementInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetMergeSealIncrementInfo(index);
            return returnValue;
        }
        
        /// <summary>
        /// Returns the control's string form of the same data, unchanged.
        /// </summary>
        public virtual string GetMergeSealIncrementSerializableInfo() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMergeSealIncrementSerializableInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetMergeSealIncrementSerializableInfo();
            return returnValue;
        }
        
        /// <summary>
        /// The mode flag lives in the control; this wrapper keeps no state about it.
        /// </summary>
        public virtual bool CloseMergeSealMode() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CloseMergeSealMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.CloseMergeSealMode();
            return returnValue;
        }
        
        /// <summary>
        /// Returns the control's int value without interpretation.
        /// </summary>
        public virtual int GetCurrentSealModel() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurrentSealModel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetCurrentSealModel();
            return returnValue;
        }
        
        /// <summary>
        /// Forwarded as is; the control decides what gets cleared.
        /// </summary>
        public virtual bool ClearMergeSealIncrementInfo() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClearMergeSealIncrementInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.ClearMergeSealIncrementInfo();
            return returnValue;
        }
        
        /// <summary>
        /// Takes no argument and returns the control's bool result.
        /// </summary>
        public virtual bool UIDisplaySetting() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UIDisplaySetting", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.UIDisplaySetting();
            return returnValue;
        }
        
        /// <summary>
        /// Passes a mouse callback object to the control; this is separate from the MouseClickEvent
        /// event on this wrapper.
        /// </summary>
        public virtual bool SetMouseClickCallback(object callBack) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMouseClickCallback", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetMouseClickCallback(callBack);
            return returnValue;
        }
        
        /// <summary>
        /// The param string is forwarded unchanged, and its format is defined by the control.
        /// </summary>
        public virtual bool SetSignInfo(string param) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSignInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetSignInfo(param);
            return returnValue;
        }
        
        /// <summary>
        /// index is an int chosen by the caller and is not checked here.
        /// </summary>
        public virtual bool SetVerifyLevel(int index) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetVerifyLevel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetVerifyLevel(index);
            return returnValue;
        }
        
        /// <summary>
        /// The style string is forwarded unchanged, like the other seal background text setters.
        /// </summary>
        public virtual bool SetSealBackGroundTextStyle(string style) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSealBackGroundTextStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SetSealBackGroundTextStyle(style);
            return returnValue;
        }
        
        /// <summary>
        /// Like SealKeyWord below, this takes one string param that is forwarded unchanged, and
        /// only the control's bool result comes back.
        /// </summary>
        public virtual bool SealPosition(string param) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SealPosition", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SealPosition(param);
            return returnValue;
        }
        
        public virtual bool SealKeyWord(string param) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SealKeyWord", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.SealKeyWord(param);
            return returnValue;
        }
        
        /// <summary>
        /// AxHost calls this after AttachInterfaces, so ocx is already set or still null. The
        /// multicaster is given this wrapper so that events coming from the control can be raised
        /// on it. The cookie advises the connection point for _DWeltano_PDFReaderAXEvents, and
        /// only events of that source interface reach the multicaster.
        /// </summary>
        protected override void CreateSink() {
            // If creating the multicaster or the connection point throws, for example because ocx
            // is still null, the catch leaves cookie null. The control still works for method
            // calls, but none of the four public events will fire.
            try {
                this.eventMulticaster = new AxWeltano_PDFReaderAXEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(ZenvoTro._DWeltano_PDFReaderAXEvents));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// AxHost calls this when it tears down the control's event connection, which is the
        /// reverse of CreateSink.
        /// </summary>
        protected override void DetachSink() {
            try {
                // When CreateSink failed, cookie is null, so this call throws a
                // NullReferenceException; the surrounding catch absorbs it and teardown continues.
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Runs once AxHost has created the native object, and fills the ocx field that every
        /// forwarding member checks.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                // GetOcx returns the native object, and the explicit cast throws if that object
                // does not implement the interface. The catch then leaves ocx null, so every later
                // call throws InvalidActiveXStateException rather than an interop error.
                this.ocx = ((ZenvoTro._DWeltano_PDFReaderAX)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Called by the multicaster when the control reports a sign event. With no subscribers the
        /// event is dropped without error, and sender and e are passed on exactly as received.
        /// </summary>
        internal void RaiseOnSignEvent(object sender, _DWeltano_PDFReaderAXEvents_SignEventEvent e) {
            if ((this.SignEvent != null)) {
                this.SignEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Works like RaiseOnSignEvent, for the control's verify event.
        /// </summary>
        internal void RaiseOnVerifyEvent(object sender, _DWeltano_PDFReaderAXEvents_VerifyEventEvent e) {
            if ((this.VerifyEvent != null)) {
                this.VerifyEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Works like RaiseOnSignEvent, for the control's undo event.
        /// </summary>
        internal void RaiseOnUndoEvent(object sender, _DWeltano_PDFReaderAXEvents_UndoEventEvent e) {
            if ((this.UndoEvent != null)) {
                this.UndoEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Works like RaiseOnSignEvent, for the control's mouse click event; the event arguments
        /// are not inspected here.
        /// </summary>
        internal void RaiseOnMouseClickEvent(object sender, _DWeltano_PDFReaderAXEvents_MouseClickEventEvent e) {
            if ((this.MouseClickEvent != null)) {
                this.MouseClickEvent(sender, e);
            }
        }
    }
}
