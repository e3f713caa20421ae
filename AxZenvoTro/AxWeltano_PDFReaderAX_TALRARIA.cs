/*
 * Hosts the reader's ActiveX control in Windows Forms and passes its four events on to .NET
 * handlers. AttachInterfaces stores the control's dispatch interface in ocx. CreateSink then
 * connects a multicaster built over this host to that interface's connection point, and DetachSink
 * disconnects it. Each internal RaiseOn method fires the matching public event, and only when a
 * handler is attached.
 */
namespace AxZenvoTro {
    
    
    /// <summary>
    /// Windows Forms host of the reader control for the cloud-key (TALRARIA) build: it carries the
    /// control's events to .NET through AxWeltano_PDFReaderAX_TALRARIAEventMulticaster. The CLSID
    /// is the reader's, in ClsidAttribute and in the base constructor string alike.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{16650c25-f55e-40e7-9786-cff7727509d8}")]
    public class AxWeltano_PDFReaderAX_TALRARIA : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Set by AttachInterfaces from GetOcx. CreateSink uses it as the connection-point source,
        /// so it has to be set before the sink is created.
        /// </summary>
        private ZenvoTro._DWeltano_PDFReaderAX ocx;
        
        /// <summary>
        /// Built with this host, so an event call made on it reaches this host's handlers.
        /// </summary>
        private AxWeltano_PDFReaderAX_TALRARIAEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Holds the connection made in CreateSink; DetachSink disconnects through it.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        public AxWeltano_PDFReaderAX_TALRARIA() : 
                base("16650c25-f55e-40e7-9786-cff7727509d8") {
        }
        
        public event _DWeltano_PDFReaderAXEvents_SignEventEventHandler SignEvent;
        
        public event _DWeltano_PDFReaderAXEvents_VerifyEventEventHandler VerifyEvent;
        
        public event _DWeltano_PDFReaderAXEvents_UndoEventEventHandler UndoEvent;
        
        public event _DWeltano_PDFReaderAXEvents_MouseClickEventEventHandler MouseClickEvent;
        
        /// <summary>
        /// Advises the multicaster on ocx for the _DWeltano_PDFReaderAXEvents interface. If either
        /// step throws, the exception is swallowed and no events arrive.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxWeltano_PDFReaderAX_TALRARIAEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(ZenvoTro._DWeltano_PDFReaderAXEvents));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Ends event delivery. A throw, such as when CreateSink never set the cookie, is
        /// swallowed.
        /// </summary>
        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// If the cast throws, ocx stays null and CreateSink has no source to connect to.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                this.ocx = ((ZenvoTro._DWeltano_PDFReaderAX)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// The null check skips the call when no handler is attached; the sender and event object
        /// are passed on unchanged.
        /// </summary>
        internal void RaiseOnSignEvent(object sender, _DWeltano_PDFReaderAXEvents_SignEventEvent e) {
            if ((this.SignEvent != null)) {
                this.SignEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Same pattern as RaiseOnSignEvent, for verification results.
        /// </summary>
        internal void RaiseOnVerifyEvent(object sender, _DWeltano_PDFReaderAXEvents_VerifyEventEvent e) {
            if ((this.VerifyEvent != null)) {
                this.VerifyEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Same pattern, for undo notices.
        /// </summary>
        internal void RaiseOnUndoEvent(object sender, _DWeltano_PDFReaderAXEvents_UndoEventEvent e) {
            if ((this.UndoEvent != null)) {
                this.UndoEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Same pattern, for mouse clicks on the control.
        /// </summary>
        internal void RaiseOnMouseClickEvent(object sender, _DWeltano_PDFReaderAXEvents_MouseClickEventEvent e) {
            if ((this.MouseClickEvent != null)) {
                this.MouseClickEvent(sender, e);
            }
        }
    }
}
