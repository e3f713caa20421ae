/*
 * Checks that the COM event provider opens one connection to the control's event interface for
 * each handler added. It must route each call only to the handler that connection belongs to, and
 * close exactly that connection when the handler is removed and the remaining ones on Dispose. A
 * fake control plays both the connection-point container and the connection point, giving out
 * cookies and keeping the advised sinks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using Xunit;
using ZenvoTro;

namespace Tests
{
    public class EventProviderTests
    {
        /// <summary>The control's side of the connection: a container with one connection point.</summary>
        class Control : IConnectionPointContainer, IConnectionPoint
        {
            /// <summary>
            /// The interface id the provider passed to FindConnectionPoint; the test compares it
            /// with the events interface's GUID.
            /// </summary>
            public Guid Asked;
            /// <summary>
            /// Keyed by cookie. Advise casts each sink to the events interface, so a sink that does
            /// not implement it fails there.
            /// </summary>
            public readonly Dictionary<int, _DWeltano_PDFReaderAXEvents> Sinks = new Dictionary<int, _DWeltano_PDFReaderAXEvents>();
            int next;
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { Asked = riid; ppCP = this; }
            /// <summary>
            /// Cookies start at 1 and rise by one, so four advises give 1, 2, 3 and 4.
            /// </summary>
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++next; Sinks[pdwCookie] = (_DWeltano_PDFReaderAXEvents)pUnkSink; }
            /// <summary>
            /// Asserts the cookie was live, so an unknown or repeated Unadvise fails the test.
            /// </summary>
            public void Unadvise(int dwCookie) { Assert.True(Sinks.Remove(dwCookie)); }
            /// <summary>
            /// Iterates over a copy, so a sink may unadvise while being called.
            /// </summary>
            public void Notify(Action<_DWeltano_PDFReaderAXEvents> call) { foreach (var s in Sinks.Values.ToList()) call(s); }
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();
            public void GetConnectionInterface(out Guid pIID) => throw new NotImplementedException();
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotImplementedException();
            public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
        }

        [Fact]
        public void EachHandlerHasItsOwnSinkUntilRemovedOrDisposed()
        {
            var control = new Control();
            var provider = new _DWeltano_PDFReaderAXEvents_EventProvider(control);
            var seen = new List<string>();
            _DWeltano_PDFReaderAXEvents_SignEventEventHandler first = r => seen.Add("first:" + r);
            _DWeltano_PDFReaderAXEvents_SignEventEventHandler second = r => seen.Add("second:" + r);
            provider.SignEvent += first;
            provider.SignEvent += second;
            provider.VerifyEvent += r => seen.Add("verify:" + r);
            provider.MouseClickEvent += r => seen.Add("click:" + r);
            Assert.Equal(typeof(_DWeltano_PDFReaderAXEvents).GUID, control.Asked);
            // Two handlers on the same event still get two sinks, so the four handlers give four
            // cookies.
            Assert.Equal(new[] { 1, 2, 3, 4 }, control.Sinks.Keys);

            control.Notify(s => s.SignEvent("a"));
            control.Notify(s => s.VerifyEvent("b"));
            // No UndoEvent handler was added, so this call must record nothing; only the three
            // entries below may appear.
            control.Notify(s => s.UndoEvent("c"));
            Assert.Equal(new[] { "first:a", "second:a", "verify:b" }, seen);

            seen.Clear();
            provider.SignEvent -= first;
            // Only cookie 1, the sink advised for the removed delegate, goes away.
            Assert.Equal(new[] { 2, 3, 4 }, control.Sinks.Keys);
            control.Notify(s => s.SignEvent("d"));
            Assert.Equal(new[] { "second:d" }, seen);

            provider.Dispose();
            // Dispose unadvises the three sinks still connected.
            Assert.Empty(control.Sinks);
        }
    }
}
