/*
 * Connects a COM connection point on the container object to .NET delegates for four
 * string-argument events. The provider keeps the container from its constructor, and the first
 * handler added to any event runs Init, which finds the connection point by interface GUID and
 * starts a helper list. Each add creates its own sink helper, registers it with Advise to get a
 * cookie, sets that helper's one matching delegate and records it; the COM source then calls the
 * helper, which forwards the string to that delegate. Each remove finds the first helper holding
 * an equal delegate and unregisters it with Unadvise; when the list empties, the connection point
 * is released so the next add runs Init again. Every add and remove body runs under a lock on the
 * provider instance.
 */
namespace ZenvoTro {
    using Microsoft.Win32;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    
    
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM reaches the helper only
    /// through the events interface it implements.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _DWeltano_PDFReaderAXEvents_SinkHelper : _DWeltano_PDFReaderAXEvents {
        
        /// <summary>
        /// The provider's add accessor sets exactly one of the four delegate fields on each helper
        /// and leaves the other three null, so a helper forwards just the event it was created for.
        /// </summary>
        public _DWeltano_PDFReaderAXEvents_SignEventEventHandler m_SignEventDelegate;
        
        public _DWeltano_PDFReaderAXEvents_VerifyEventEventHandler m_VerifyEventDelegate;
        
        public _DWeltano_PDFReaderAXEvents_UndoEventEventHandler m_UndoEventDelegate;
        
        public _DWeltano_PDFReaderAXEvents_MouseClickEventEventHandler m_MouseClickEventDelegate;
        
        /// <summary>
        /// The cookie returned by Advise for this helper; the provider passes it back to Unadvise
        /// when the matching handler is removed.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The COM source calls this through the events interface; a null delegate drops the call,
        /// and any exception from the handler propagates back to the caller.
        /// </summary>
        public void SignEvent(string a) {
            if ((this.m_SignEventDelegate != null)) {
                this.m_SignEventDelegate(a);
            }
        }
        
        /// <summary>
        /// Same forwarding pattern as SignEvent, for the verify delegate.
        /// </summary>
        public void VerifyEvent(string a) {
            if ((this.m_VerifyEventDelegate != null)) {
                this.m_VerifyEventDelegate(a);
            }
        }
        
        /// <summary>
        /// Same forwarding pattern, for the undo delegate.
        /// </summary>
        public void UndoEvent(string a) {
            if ((this.m_UndoEventDelegate != null)) {
                this.m_UndoEventDelegate(a);
            }
        }
        
        /// <summary>
        /// Same forwarding pattern, for the mouse click delegate.
        /// </summary>
        public void MouseClickEvent(string a) {
            if ((this.m_MouseClickEventDelegate != null)) {
                this.m_MouseClickEventDelegate(a);
            }
        }
        
        /// <summary>
        /// Only code in this assembly can create helpers; each starts with no cookie and no
        /// delegate until the provider's add accessor fills them in.
        /// </summary>
        internal _DWeltano_PDFReaderAXEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_SignEventDelegate = null;
            this.m_VerifyEventDelegate = null;
            this.m_UndoEventDelegate = null;
            this.m_MouseClickEventDelegate = null;
        }
    }
    
    internal sealed partial class _DWeltano_PDFReaderAXEvents_EventProvider : _DWeltano_PDFReaderAXEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Cast from the constructor argument, so an object that does not implement
        /// IConnectionPointContainer throws InvalidCastException at construction.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Helpers currently advised, in the order they were added, shared by all four events; it
        /// is null before the first add and again after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not connected; each add checks it to decide whether Init must run first.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Runs under the caller's lock from an add accessor, and only while m_ConnectionPoint is
        /// null.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP;
            System.Guid g;
            // The GUID of the outgoing events interface, built from its 16 raw bytes.
            g = new System.Guid(new byte[] {
                    210,
                    27,
                    146,
                    49,
                    136,
                    196,
                    4,
                    70,
                    156,
                    171,
                    76,
                    108,
                    70,
                    84,
                    182,
                    115});
            // FindConnectionPoint reports failure as an exception, so m_ConnectionPoint stays null
            // and the next add tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            this.m_ConnectionPoint = pCP;
            // A new empty list replaces any earlier one; the previous list was already set to null
            // when the last helper was removed.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each add makes its own COM subscription rather than combining delegates, so the COM
        /// source calls each helper separately.
        /// </summary>
        public event _DWeltano_PDFReaderAXEvents_SignEventEventHandler SignEvent {
            add {
                _DWeltano_PDFReaderAXEvents_SinkHelper helper;
                int cookie;
                lock (this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    // Adding the same delegate twice gives two helpers and two cookies, so the
                    // handler runs twice per event and needs two removes.
                    helper = new _DWeltano_PDFReaderAXEvents_SinkHelper();
                    cookie = 0;
                    // Advise comes before the list update; if it throws, the helper is never
                    // recorded and nothing needs undoing.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_SignEventDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
            }
            // A linear scan that removes only the first matching helper; an unknown delegate, an
            // empty list or a null list leaves everything unchanged.
            remove {
                lock (this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount;
                        int index = 0;
                        helperCount = this.m_aEventSinkHelpers.Count;
                        if ((0 < helperCount)) {
                            _DWeltano_PDFReaderAXEvents_SinkHelper helper;
                            // Find the helper for the correct handler.
                            do  {
                                helper = ((_DWeltano_PDFReaderAXEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                // Delegate equality compares target and method, so removal needs a
                                // delegate equal to the one added, not the same instance.
                                if (((helper.m_SignEventDelegate != null) 
                                            && helper.m_SignEventDelegate.Equals(value))) {
                                    // The helper leaves the list before Unadvise; if Unadvise
                                    // throws, the helper is already gone from the list.
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Release the connection point if the ArrayList is empty.
                                    if ((helperCount == 1)) {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        // A null list turns later removes into no-ops, and the
                                        // null connection point makes the next add run Init.
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    // Stops after the first match, so the index never goes past
                                    // the shrunken list.
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < helperCount));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same add and remove logic as SignEvent, matching on the verify delegate field.
        /// </summary>
        public event _DWeltano_PDFReaderAXEvents_VerifyEventEventHandler VerifyEvent {
            add {
                _DWeltano_PDFReaderAXEvents_SinkHelper helper;
                int cookie;
                lock (this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    helper = new _DWeltano_PDFReaderAXEvents_SinkHelper();
                    cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_VerifyEventDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
            }
            remove {
                lock (this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount;
                        int index = 0;
                        helperCount = this.m_aEventSinkHelpers.Count;
                        if ((0 < helperCount)) {
                            _DWeltano_PDFReaderAXEvents_SinkHelper helper;
                            // Find the helper for the correct handler.
                            do  {
                                helper = ((_DWeltano_PDFReaderAXEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                if (((helper.m_VerifyEventDelegate != null) 
                                            && helper.m_VerifyEventDelegate.Equals(value))) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Release the connection point if the ArrayList is empty.
                                    if ((helperCount == 1)) {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < helperCount));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same add and remove logic, matching on the undo delegate field.
        /// </summary>
        public event _DWeltano_PDFReaderAXEvents_UndoEventEventHandler UndoEvent {
            add {
                _DWeltano_PDFReaderAXEvents_SinkHelper helper;
                int cookie;
                lock (this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    helper = new _DWeltano_PDFReaderAXEvents_SinkHelper();
                    cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_UndoEventDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
            }
            remove {
                lock (this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount;
                        int index = 0;
                        helperCount = this.m_aEventSinkHelpers.Count;
                        if ((0 < helperCount)) {
                            _DWeltano_PDFReaderAXEvents_SinkHelper helper;
                            // Find the helper for the correct handler.
                            do  {
                                helper = ((_DWeltano_PDFReaderAXEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                if (((helper.m_UndoEventDelegate != null) 
                                            && helper.m_UndoEventDelegate.Equals(value))) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Release the connection point if the ArrayList is empty.
                                    if ((helperCount == 1)) {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < helperCount));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same add and remove logic, matching on the mouse click delegate field.
        /// </summary>
        public event _DWeltano_PDFReaderAXEvents_MouseClickEventEventHandler MouseClickEvent {
            add {
                _DWeltano_PDFReaderAXEvents_SinkHelper helper;
                int cookie;
                lock (this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    helper = new _DWeltano_PDFReaderAXEvents_SinkHelper();
                    cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MouseClickEventDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
            }
            remove {
                lock (this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount;
                        int index = 0;
                        helperCount = this.m_aEventSinkHelpers.Count;
                        if ((0 < helperCount)) {
                            _DWeltano_PDFReaderAXEvents_SinkHelper helper;
                            // Find the helper for the correct handler.
                            do  {
                                helper = ((_DWeltano_PDFReaderAXEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                if (((helper.m_MouseClickEventDelegate != null) 
                                            && helper.m_MouseClickEventDelegate.Equals(value))) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Release the connection point if the ArrayList is empty.
                                    if ((helperCount == 1)) {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < helperCount));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Only stores the container; nothing is advised until a handler is added.
        /// </summary>
        public _DWeltano_PDFReaderAXEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs the finalizer logic directly, then stops the garbage collector from running it a
        /// second time.
        /// </summary>
        public void Dispose() {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
