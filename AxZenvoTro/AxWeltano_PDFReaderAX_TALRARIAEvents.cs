namespace AxZenvoTro {
    /// <summary>
    ///Wrapper class for the event raised by the activex control.
    ///</summary>
    public class _DWeltano_PDFReaderAXEvents_SignEventEvent {
        
        /// <summary>
        /// Result text exactly as the control reported it; no parsing or validation is done here.
        /// </summary>
        public string res;
        
        public _DWeltano_PDFReaderAXEvents_SignEventEvent(string res) {
            this.res = res;
        }
    }
    
    /// <summary>
    ///Wrapper class for the event raised by the activex control.
    ///</summary>
    public class _DWeltano_PDFReaderAXEvents_VerifyEventEvent {
        
        public string res;
        
        public _DWeltano_PDFReaderAXEvents_VerifyEventEvent(string res) {
            this.res = res;
        }
    }
    
    /// <summary>
    ///Wrapper class for the event raised by the activex control.
    ///</summary>
    public class _DWeltano_PDFReaderAXEvents_UndoEventEvent {
        
        public string res;
        
        public _DWeltano_PDFReaderAXEvents_UndoEventEvent(string res) {
            this.res = res;
        }
    }
    
    /// <summary>
    ///Wrapper class for the event raised by the activex control.
    ///</summary>
    public class _DWeltano_PDFReaderAXEvents_MouseClickEventEvent {
        
        public string res;
        
        public _DWeltano_PDFReaderAXEvents_MouseClickEventEvent(string res) {
            this.res = res;
        }
    }
    
    /// <summary>
    ///Delegate for events raised by the activex control.
    ///</summary>
    public delegate void _DWeltano_PDFReaderAXEvents_SignEventEventHandler(object sender, _DWeltano_PDFReaderAXEvents_SignEventEvent e);
    
    /// <summary>
    ///Delegate for events raised by the activex control.
    ///</summary>
    public delegate void _DWeltano_PDFReaderAXEvents_VerifyEventEventHandler(object sender, _DWeltano_PDFReaderAXEvents_VerifyEventEvent e);
    
    /// <summary>
    ///Delegate for events raised by the activex control.
    ///</summary>
    public delegate void _DWeltano_PDFReaderAXEvents_UndoEventEventHandler(object sender, _DWeltano_PDFReaderAXEvents_UndoEventEvent e);
    
    /// <summary>
    ///Delegate for events raised by the activex control.
    ///</summary>
    public delegate void _DWeltano_PDFReaderAXEvents_MouseClickEventEventHandler(object sender, _DWeltano_PDFReaderAXEvents_MouseClickEventEvent e);

    /// <summary>
    /// COM sink for the control's event interface; ClassInterfaceType.None means COM sees only the
    /// implemented interface, so the method names here must match that interface for the control's
    /// callbacks to reach them.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxWeltano_PDFReaderAX_TALRARIAEventMulticaster : ZenvoTro._DWeltano_PDFReaderAXEvents {
    
        private AxWeltano_PDFReaderAX_TALRARIA parent;
        
        /// <summary>
        /// parent must not be null, since every event callback dereferences it without a check.
        /// </summary>
        public AxWeltano_PDFReaderAX_TALRARIAEventMulticaster(AxWeltano_PDFReaderAX_TALRARIA parent) {
            this.parent = parent;
        }

        /// <summary>
        /// Called by the control when a signing completes; res is forwarded unchanged, so it may be
        /// null or empty exactly as the control sent it.
        /// </summary>
        public virtual void SignEvent(string res) {
            _DWeltano_PDFReaderAXEvents_SignEventEvent e = new _DWeltano_PDFReaderAXEvents_SignEventEvent(res);

            // parent is passed as sender, so handlers see the wrapper control rather than this
            // multicaster; the same holds for the other three events.
            parent.RaiseOnSignEvent(parent, e);
        }

        /// <summary>
        /// Called by the control after a signature check; res carries the control's result text
        /// unchanged.
        /// </summary>
        public virtual void VerifyEvent(string res) {
            _DWeltano_PDFReaderAXEvents_VerifyEventEvent e = new _DWeltano_PDFReaderAXEvents_VerifyEventEvent(res);

            parent.RaiseOnVerifyEvent(parent, e);
        }

        public virtual void UndoEvent(string res) {
            _DWeltano_PDFReaderAXEvents_UndoEventEvent e = new _DWeltano_PDFReaderAXEvents_UndoEventEvent(res);

            parent.RaiseOnUndoEvent(parent, e);
        }

        public virtual void MouseClickEvent(string res) {
            _DWeltano_PDFReaderAXEvents_MouseClickEventEvent e = new _DWeltano_PDFReaderAXEvents_MouseClickEventEvent(res);

            parent.RaiseOnMouseClickEvent(parent, e);
        }
    }
}
