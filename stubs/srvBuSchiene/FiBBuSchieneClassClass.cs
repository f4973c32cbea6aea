// Stand-in for the booking-line COM server srvBuSchiene (its FiBBuSchieneClass component), which
// cannot be had here: a managed connection point container with the connection point for the
// source interface __FiBBuSchieneClass. Clients advise sinks there through the event provider;
// Fire calls one event on every advised sink, as the component does when it raises an event.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Interop.srvBuSchiene
{
    public class FiBBuSchieneClassClass : IConnectionPointContainer
    {
        const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        const int CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);

        readonly ConnectionPoint events;

        public FiBBuSchieneClassClass()
        {
            events = new ConnectionPoint(typeof(__FiBBuSchieneClass).GUID);
        }

        // Calls the event on each advised sink in the order they were advised. The arguments are
        // the caller's: what a sink writes to a ref argument the next sink sees, and the caller
        // gets back what the last one left.
        public void Fire(Action<__FiBBuSchieneClass> raise)
        {
            foreach (var sink in events.Sinks())
                raise(sink);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != events.Iid)
                throw new COMException("no connection point for " + riid, CONNECT_E_NOCONNECTION);
            ppCP = events;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        class ConnectionPoint : IConnectionPoint
        {
            readonly SortedDictionary<int, __FiBBuSchieneClass> sinks = new SortedDictionary<int, __FiBBuSchieneClass>();
            int lastCookie;
            public readonly Guid Iid;

            public ConnectionPoint(Guid iid)
            {
                Iid = iid;
            }

            public __FiBBuSchieneClass[] Sinks()
            {
                lock (sinks)
                    return new List<__FiBBuSchieneClass>(sinks.Values).ToArray();
            }

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                var sink = pUnkSink as __FiBBuSchieneClass;
                if (sink == null)
                    throw new COMException("the sink does not implement the source interface", CONNECT_E_CANNOTCONNECT);
                lock (sinks)
                {
                    pdwCookie = ++lastCookie;
                    sinks.Add(pdwCookie, sink);
                }
            }

            public void Unadvise(int dwCookie)
            {
                lock (sinks)
                    if (!sinks.Remove(dwCookie))
                        throw new COMException("no connection with cookie " + dwCookie, CONNECT_E_NOCONNECTION);
            }

            public void GetConnectionInterface(out Guid pIID)
            {
                throw new NotImplementedException();
            }

            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
            {
                throw new NotImplementedException();
            }

            public void EnumConnections(out IEnumConnections ppEnum)
            {
                throw new NotImplementedException();
            }
        }
    }
}
