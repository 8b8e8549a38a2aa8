// Stand-in for the COM runtime's connection points: there is no COM here, so each engine stand-in
// holds one of these for its event interface and fires its events through the sinks kept here.
// Compiled into both interop assemblies.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Connection point container and connection point for the one event interface T.
    /// </summary>
    internal sealed class ConnectionPoint<T> : UCOMIConnectionPointContainer, UCOMIConnectionPoint where T : class
    {
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        private readonly List<KeyValuePair<int, T>> m_Sinks = new List<KeyValuePair<int, T>>();
        private int m_LastCookie = 0;

        /// <summary>
        /// The sinks in the order they were advised; a copy, so a handler may add or remove
        /// handlers while an event is fired.
        /// </summary>
        public List<T> Sinks
        {
            get { lock (m_Sinks) return m_Sinks.ConvertAll(s => s.Value); }
        }

        public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
        {
            if (riid != typeof(T).GUID)
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            lock (m_Sinks)
            {
                pdwCookie = ++m_LastCookie;
                m_Sinks.Add(new KeyValuePair<int, T>(pdwCookie, (T)pUnkSink));
            }
        }

        public void Unadvise(int dwCookie)
        {
            lock (m_Sinks) m_Sinks.RemoveAll(s => s.Key == dwCookie);
        }

        public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out UCOMIEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }
    }
}
