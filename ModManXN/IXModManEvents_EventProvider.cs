/*
 * Connects a COM object's connection-point events to five .NET events. The constructor stores a
 * connection-point container, and the first handler added to any event looks up the one connection
 * point that all five events share. Each added handler gets its own sink helper, which is
 * registered with Advise and kept, with its cookie and delegate, in one list shared by every
 * event. Removing a handler unregisters the first matching helper, and removing the last one drops
 * the connection point and list so that the next add looks them up again. Dispose and the
 * finalizer unadvise the helpers that remain.
 */
namespace ModManXN
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;

    internal sealed class IXModManEvents_EventProvider : IXModManEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor; only Init reads it, to look up the connection point.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer = null;
        /// <summary>
        /// Null until the first add and again after the last remove; each add accessor tests it to
        /// decide whether Init must run.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint = null;
        /// <summary>
        /// One entry per successful add across all five events, in the order added; each helper has
        /// a cookie and one non-null delegate field. It is created and cleared together with
        /// m_ConnectionPoint.
        /// </summary>
        private ArrayList m_aEventSinkHelpers = null;
        private void Init()
        {
            // Interface identifier of the event interface that the container is asked for.
            Guid IID_IXModManEvents = new Guid(new byte[] {0xab, 0xb9, 0x75, 0x0, 0x77, 0xac, 0x4b, 0x4e, 0x85, 0x75, 0xa9, 0xd6, 0xf8, 0xef, 0x8b, 0x18});
            m_ConnectionPointContainer.FindConnectionPoint(ref IID_IXModManEvents, out m_ConnectionPoint);
            // A fresh list is made on every Init, so helpers from before a full reset are never
            // reused.
            m_aEventSinkHelpers = new ArrayList();
        }
        public event IXModManEvents_McsOutputEventHandler McsOutput
        {
            add
            {
                // The same instance lock guards every accessor and the finalizer, so the
                // connection point and list are only changed together.
                lock(this)
                {
                    // Only the connection point is tested, and Init recreates the list together
                    // with it.
                    if (m_ConnectionPoint == null) Init();
                    IXModManEvents_SinkHelper sinkHelper = new IXModManEvents_SinkHelper();
                    int cookie = 0;
                    // Every add makes a new helper and a new COM registration, so adding the same
                    // handler twice gives two helpers with different cookies, and each remove
                    // takes out one of them.
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    // The cookie is the only handle later needed to undo this registration with
                    // Unadvise.
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_McsOutputDelegate = value;
                    // The helper is stored only after Advise returns; if Advise throws, nothing is
                    // added to the list.
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }

            /*
             * The following is called by the event consumer when it's done handling our events
             */
            remove
            {
                lock(this)
                {
                    // A null list means nothing is advised, so removing a handler is then a no-op.
                    if (m_aEventSinkHelpers == null) return;
                    // Search for the matching delegate
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    // The bound is the count taken before the loop; the break after a removal
                    // stops the loop before the shorter list is indexed again.
                    for (int i = 0; i < eventSinkCount; i++)
                    {
                        IXModManEvents_SinkHelper sinkHelper = (IXModManEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Only helpers made by this event's add have this field set, so handlers
                        // of other events never match here. A handler that was never added matches
                        // nothing, and the list is left as it was.
                        if (null != sinkHelper.m_McsOutputDelegate && sinkHelper.m_McsOutputDelegate.Equals(value))
                        {
                            // Found it: now remove it from the our ArrayList of sinks
                            m_aEventSinkHelpers.RemoveAt(i);
                            // The helper leaves the list before its cookie is unadvised.
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // eventSinkCount is the size before removal, so 1 means the list is
                            // now empty. With two helpers, the first remove sees 2 and keeps the
                            // connection point; the second sees 1 and resets.
                            if (eventSinkCount == 1)
                            {
                                // Clearing both makes the next add run Init again and query the
                                // container anew.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works exactly as McsOutput, but stores and matches the delegate in the FitControl field
        /// of its helper.
        /// </summary>
        public event IXModManEvents_FitControlEventHandler FitControl
        {
            add
            {
                lock(this)
                {
                    if (m_ConnectionPoint == null) Init();
                    IXModManEvents_SinkHelper sinkHelper = new IXModManEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_FitControlDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }

            /*
             * The following is called by the event consumer when it's done handling our events
             */
            remove
            {
                lock(this)
                {
                    // The removal steps are the same as in McsOutput, checked against the
                    // FitControl field.
                    if (m_aEventSinkHelpers == null) return;
                    // Search for the matching delegate
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < eventSinkCount; i++)
                    {
                        IXModManEvents_SinkHelper sinkHelper = (IXModManEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != sinkHelper.m_FitControlDelegate && sinkHelper.m_FitControlDelegate.Equals(value))
                        {
                            // Found it: now remove it from the our ArrayList of sinks
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (eventSinkCount == 1)
                            {
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works exactly as McsOutput, using the PreFitOutput field of the helper.
        /// </summary>
        public event IXModManEvents_PreFitOutputEventHandler PreFitOutput
        {
            add
            {
                lock(this)
                {
                    if (m_ConnectionPoint == null) Init();
                    IXModManEvents_SinkHelper sinkHelper = new IXModManEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_PreFitOutputDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }

            /*
             * The following is called by the event consumer when it's done handling our events
             */
            remove
            {
                lock(this)
                {
                    // The removal steps are the same as in McsOutput, checked against the
                    // PreFitOutput field.
                    if (m_aEventSinkHelpers == null) return;
                    // Search for the matching delegate
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < eventSinkCount; i++)
                    {
                        IXModManEvents_SinkHelper sinkHelper = (IXModManEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != sinkHelper.m_PreFitOutputDelegate && sinkHelper.m_PreFitOutputDelegate.Equals(value))
                        {
                            // Found it: now remove it from the our ArrayList of sinks
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (eventSinkCount == 1)
                            {
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works exactly as McsOutput, using the FitOutput field of the helper.
        /// </summary>
        public event IXModManEvents_FitOutputEventHandler FitOutput
        {
            add
            {
                lock(this)
                {
                    if (m_ConnectionPoint == null) Init();
                    IXModManEvents_SinkHelper sinkHelper = new IXModManEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_FitOutputDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }

            /*
             * The following is called by the event consumer when it's done handling our events
             */
            remove
            {
                lock(this)
                {
                    // The removal steps are the same as in McsOutput, checked against the
                    // FitOutput field.
                    if (m_aEventSinkHelpers == null) return;
                    // Search for the matching delegate
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < eventSinkCount; i++)
                    {
                        IXModManEvents_SinkHelper sinkHelper = (IXModManEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != sinkHelper.m_FitOutputDelegate && sinkHelper.m_FitOutputDelegate.Equals(value))
                        {
                            // Found it: now remove it from the our ArrayList of sinks
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (eventSinkCount == 1)
                            {
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works exactly as McsOutput, using the SimOutput field of the helper.
        /// </summary>
        public event IXModManEvents_SimOutputEventHandler SimOutput
        {
            add
            {
                lock(this)
                {
                    if (m_ConnectionPoint == null) Init();
                    IXModManEvents_SinkHelper sinkHelper = new IXModManEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_SimOutputDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }

            /*
             * The following is called by the event consumer when it's done handling our events
             */
            remove
            {
                lock(this)
                {
                    // The removal steps are the same as in McsOutput, checked against the
                    // SimOutput field.
                    if (m_aEventSinkHelpers == null) return;
                    // Search for the matching delegate
                    int eventSinkCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < eventSinkCount; i++)
                    {
                        IXModManEvents_SinkHelper sinkHelper = (IXModManEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != sinkHelper.m_SimOutputDelegate && sinkHelper.m_SimOutputDelegate.Equals(value))
                        {
                            // Found it: now remove it from the our ArrayList of sinks
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (eventSinkCount == 1)
                            {
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The argument is cast at once, so an object that lacks the container interface fails here
        /// with InvalidCastException. No COM call is made until the first handler is added.
        /// </summary>
        public IXModManEvents_EventProvider(object pCPC)
        {
            m_ConnectionPointContainer = (UCOMIConnectionPointContainer)pCPC;
        }
        public void Dispose()
        {
            // Runs the finalizer body by reflection, through the non-public instance Finalize
            // method, and then suppresses finalization so the garbage collector does not unadvise
            // a second time.
            GetType().GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Unadvises every sink still held, so the engine stops calling them.
        /// </summary>
        ~IXModManEvents_EventProvider()
        {
            lock(this)
            {
                // A null connection point means every handler was removed or none was added, so
                // there is nothing to unadvise.
                if (m_ConnectionPoint != null)
                {
                    // Each remaining helper is unadvised by its own cookie, whichever event it
                    // belongs to.
                    foreach (IXModManEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    // Clearing both fields makes any later run of this body do nothing. A later
                    // add would look up the connection point again.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
