/*
 * Turns the four notifications of the ZenvoTro._DWeltano_PDFReaderAXEvents interface into calls on
 * an AxWeltano_PDFReaderAX control. Each method on the multicaster wraps its string in the
 * matching argument class and hands it to the parent's Raise method. The delegates give handlers
 * the signature for those events. The parent's Raise methods are not shown.
 */
namespace AxSelviNix {
    
    /// <summary>
    /// Every argument class holds only the string passed to the interface method, stored without
    /// change in a public field.
    /// </summary>
    public class _DWeltano_PDFReaderAXEvents_SignEventEvent {
        
        public string res;
        
        public _DWeltano_PDFReaderAXEvents_SignEventEvent(string res) {
            this.res = res;
        }
    }
    
    public class _DWeltano_PDFReaderAXEvents_VerifyEventEvent {
        
        public string res;
        
        public _DWeltano_PDFReaderAXEvents_VerifyEventEvent(string res) {
            this.res = res;
        }
    }
    
    public class _DWeltano_PDFReaderAXEvents_UndoEventEvent {
        
        public string res;
        
        public _DWeltano_PDFReaderAXEvents_UndoEventEvent(string res) {
            this.res = res;
        }
    }
    
    public class _DWeltano_PDFReaderAXEvents_MouseClickEventEvent {
        
        public string res;
        
        public _DWeltano_PDFReaderAXEvents_MouseClickEventEvent(string res) {
            this.res = res;
        }
    }
    
    /// <summary>
    /// With ClassInterfaceType.None, COM gets no class interface for this type, so COM clients
    /// reach it only through the interface it implements.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxWeltano_PDFReaderAXEventMulticaster : ZenvoTro._DWeltano_PDFReaderAXEvents {
        
        /// <summary>
        /// Set once by the constructor and used by every event method, so a null parent makes the
        /// first event throw NullReferenceException.
        /// </summary>
        private AxWeltano_PDFReaderAX parent;
        
        public AxWeltano_PDFReaderAXEventMulticaster(AxWeltano_PDFReaderAX parent) {
            this.parent = parent;
        }
        
        /// <summary>
        /// A new argument object is made for each call, and the parent is passed as the sender, so
        /// handlers see the control rather than the multicaster.
        /// </summary>
        public virtual void SignEvent(string res) {
            _DWeltano_PDFReaderAXEvents_SignEventEvent e = new _DWeltano_PDFReaderAXEvents_SignEventEvent(res);
            this.parent.RaiseOnSignEvent(parent, e);
        }
        
        public virtual void VerifyEvent(string res) {
            _DWeltano_PDFReaderAXEvents_VerifyEventEvent e = new _DWeltano_PDFReaderAXEvents_VerifyEventEvent(res);
            this.parent.RaiseOnVerifyEvent(parent, e);
        }
        
        public virtual void UndoEvent(string res) {
            _DWeltano_PDFReaderAXEvents_UndoEventEvent e = new _DWeltano_PDFReaderAXEvents_UndoEventEvent(res);
            this.parent.RaiseOnUndoEvent(parent, e);
        }
        
        public virtual void MouseClickEvent(string res) {
            _DWeltano_PDFReaderAXEvents_MouseClickEventEvent e = new _DWeltano_PDFReaderAXEvents_MouseClickEventEvent(res);
            this.parent.RaiseOnMouseClickEvent(parent, e);
        }
    }
    
    /// <summary>
    /// Handlers receive the parent control as sender and read the event string from e.res.
    /// </summary>
    public delegate void _DWeltano_PDFReaderAXEvents_MouseClickEventEventHandler(object sender, _DWeltano_PDFReaderAXEvents_MouseClickEventEvent e);
    
    public delegate void _DWeltano_PDFReaderAXEvents_SignEventEventHandler(object sender, _DWeltano_PDFReaderAXEvents_SignEventEvent e);
    
    public delegate void _DWeltano_PDFReaderAXEvents_UndoEventEventHandler(object sender, _DWeltano_PDFReaderAXEvents_UndoEventEvent e);
    
    public delegate void _DWeltano_PDFReaderAXEvents_VerifyEventEventHandler(object sender, _DWeltano_PDFReaderAXEvents_VerifyEventEvent e);
}
