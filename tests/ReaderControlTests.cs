/*
 * Checks the two ActiveX wrappers. Their event multicasters turn calls on the COM events interface
 * into .NET events, with the wrapper as sender and the string passed through as res. A wrapper
 * whose control was never created throws InvalidActiveXStateException naming the member and the
 * kind of access.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using AxSelviNix;
using AxZenvoTro;
using Xunit;

namespace Tests
{
    public class ReaderControlTests
    {
        [Fact]
        public void ReaderEventsReachHandlersWithTheWrapperAsSender()
        {
            var ax = new AxWeltano_PDFReaderAX();
            var seen = new List<string>();
            // Each handler asserts the sender is the wrapper itself.
            ax.SignEvent += (s, e) => { Assert.Same(ax, s); seen.Add("sign:" + e.res); };
            ax.VerifyEvent += (s, e) => { Assert.Same(ax, s); seen.Add("verify:" + e.res); };
            ax.UndoEvent += (s, e) => { Assert.Same(ax, s); seen.Add("undo:" + e.res); };
            ax.MouseClickEvent += (s, e) => { Assert.Same(ax, s); seen.Add("click:" + e.res); };
            // Called through the events interface, the way the control would call it.
            ZenvoTro._DWeltano_PDFReaderAXEvents sink = new AxWeltano_PDFReaderAXEventMulticaster(ax);
            sink.SignEvent("{\"code\":1}");
            sink.VerifyEvent("ok");
            // A null res concatenates to "undo:", so this checks delivery, not null against empty.
            sink.UndoEvent(null);
            sink.MouseClickEvent("1,20,30");
            Assert.Equal(new[] { "sign:{\"code\":1}", "verify:ok", "undo:", "click:1,20,30" }, seen);
            // A wrapper with no handlers: the call must simply not throw.
            new AxWeltano_PDFReaderAXEventMulticaster(new AxWeltano_PDFReaderAX()).SignEvent("dropped");
        }

        [Fact]
        public void TalrariaEventsReachHandlersWithTheWrapperAsSender()
        {
            var ax = new AxWeltano_PDFReaderAX_TALRARIA();
            var seen = new List<string>();
            ax.SignEvent += (s, e) => { Assert.Same(ax, s); seen.Add("sign:" + e.res); };
            ax.VerifyEvent += (s, e) => { Assert.Same(ax, s); seen.Add("verify:" + e.res); };
            ax.UndoEvent += (s, e) => { Assert.Same(ax, s); seen.Add("undo:" + e.res); };
            ax.MouseClickEvent += (s, e) => { Assert.Same(ax, s); seen.Add("click:" + e.res); };
            ZenvoTro._DWeltano_PDFReaderAXEvents sink = new AxWeltano_PDFReaderAX_TALRARIAEventMulticaster(ax);
            sink.SignEvent("s");
            sink.VerifyEvent("v");
            sink.UndoEvent("u");
            sink.MouseClickEvent("m");
            Assert.Equal(new[] { "sign:s", "verify:v", "undo:u", "click:m" }, seen);
            // The same check for the second wrapper, through MouseClickEvent.
            new AxWeltano_PDFReaderAX_TALRARIAEventMulticaster(new AxWeltano_PDFReaderAX_TALRARIA()).MouseClickEvent("dropped");
        }

        [Fact]
        public void MembersWithoutAnActiveXInstanceNameTheMemberAndAccess()
        {
            var ax = new AxWeltano_PDFReaderAX();
            // A getter, a setter and a method each fail because no control instance exists.
            var get = Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.PDFSavePath);
            var set = Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.PDFUploadPath = "x");
            var call = Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.OpenPDF("a.pdf"));
            // The exception text names the member and whether it was a property get, a property
            // set or a method invoke.
            Assert.Contains("PDFSavePath", get.ToString());
            Assert.Contains("Get", get.ToString());
            Assert.Contains("PDFUploadPath", set.ToString());
            Assert.Contains("Set", set.ToString());
            Assert.Contains("OpenPDF", call.ToString());
            Assert.Contains("Invoke", call.ToString());
        }
    }
}
