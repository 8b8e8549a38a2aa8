namespace DosManXN
{
   using System;
   using System.Runtime.InteropServices;
   using System.Reflection;
   using System.Collections;

   /// <summary>
   /// Provider class which implements the 'Event' interface and provides the means
   /// to add and remove event methods to be fired.
   /// </summary>
   internal sealed partial class IXDosManEvents_EventProvider : IXDosManEvents_Event, IDisposable
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="container">
      /// The connection point container owning the connection point to be
      /// used to fire events.
      /// </param>
      public IXDosManEvents_EventProvider(Object container)
      {
         // The cast throws if the container does not implement UCOMIConnectionPointContainer. The
         // connection point itself is not looked up until the first handler is added.
         m_ConnectionPointContainer = (UCOMIConnectionPointContainer)container;
      }

      /// <summary>
      /// Runs on the first add and again after the last sink is removed, since both leave
      /// m_ConnectionPoint null. Each run replaces the sink list with a new empty one.
      /// </summary>
      private void Init()
      {
		// The 16 bytes form the interface ID of the outgoing interface whose connection point is
		// looked up. The Guid(byte[]) constructor requires exactly 16 bytes.
		Guid IID_IXDosManEvents = new Guid(new byte[]{0xb7,0x39,0x95,0xd2,0x5f,0xc4,0x2f,0x4d,0x93,0x54,0xf2,0x72,0x8d,0x4e,0x98,0x7a});
         m_ConnectionPointContainer.FindConnectionPoint(ref IID_IXDosManEvents, out m_ConnectionPoint);
         m_aEventSinkHelpers = new ArrayList();
      }

      /// <summary>
      /// Adds a new event method.
      /// </summary>
      /// <remarks>
      /// Locking is used to ensure thread safety.
      /// </remarks>
      /// <param name="handler">Target method turned into an event.</param>
      public void add_DosOutput(IXDosManEvents_DosOutputEventHandler handler)
      {
         // All three events share one sink list and one connection point, so every add and remove
         // serialises on the same lock.
         lock (this)
         {
            // Create and initialize connection point.
            if (null == m_ConnectionPoint)
               Init();
            // Create a new sink.
            IXDosManEvents_SinkHelper sinkHelper = new IXDosManEvents_SinkHelper();
            // Start listening for events.
            int cookie;
            // Advise runs before anything is recorded, so if it throws, no sink is added to the
            // list. The cookie it returns is what Unadvise needs later.
            m_ConnectionPoint.Advise(sinkHelper, out cookie);
            sinkHelper.m_dwCookie = cookie;
            // Each handler gets its own sink, so adding the same handler twice creates two sinks
            // and needs two removals.
            sinkHelper.m_DosOutputDelegate = handler;
            // Add the sink to a list of sinks.
            m_aEventSinkHelpers.Add(sinkHelper);
         }
      }

      /// <summary>
      /// Removes an existing event method.
      /// </summary>
      /// <remarks>
      /// Locking is used to ensure thread safety.
      /// </remarks>
      /// <param name="handler">Event method to remove.</param>
      public void remove_DosOutput(IXDosManEvents_DosOutputEventHandler handler)
      {
         lock (this)
         {
            // The list is null before any add and after the last sink is removed, so removing then
            // does nothing.
            if (null == m_aEventSinkHelpers)
               return;
            // Walk the list of sinks and find the one with the matching handler.
            int numSinks = m_aEventSinkHelpers.Count;
            // numSinks is read before RemoveAt, which is only valid because the loop breaks right
            // after a removal. Only the first matching sink is removed.
            for ( int i = 0; i < numSinks; ++i)
            {
               // Retrieve the next sink in the list.
               IXDosManEvents_SinkHelper sinkHelper = (IXDosManEvents_SinkHelper)(m_aEventSinkHelpers[i]);
               // Is this the one we are looking for?
               if ( null != sinkHelper.m_DosOutputDelegate && sinkHelper.m_DosOutputDelegate.Equals(handler))
               {
                  // Yes. Stop listening for events.
                  m_aEventSinkHelpers.RemoveAt(i);
                  // The sink leaves the list before Unadvise, so if Unadvise throws, the sink is
                  // already gone from the list.
                  m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                  // If it was the last sink then do some cleanup.
                  if ( 1 == numSinks)
                  {
                     // numSinks counts sinks of all three events, so this runs only when no
                     // handler of any kind remains. Clearing the point makes the next add call
                     // Init again.
                     m_ConnectionPoint = null;
                     m_aEventSinkHelpers = null;
                  }
                  break;
               }
            }
         }
      }

      /// <summary>
      /// Adds a new event method.
      /// </summary>
      /// <remarks>
      /// Locking is used to ensure thread safety.
      /// </remarks>
      /// <param name="handler">Target method turned into an event.</param>
      public void add_DatOutput(IXDosManEvents_DatOutputEventHandler handler)
      {
         lock (this)
         {
            // Create and initialize connection point.
            if (null == m_ConnectionPoint)
               Init();
            // Create a new sink.
            IXDosManEvents_SinkHelper sinkHelper = new IXDosManEvents_SinkHelper();
            // Start listening for events.
            int cookie;
            // Same ordering as add_DosOutput: Advise first, cookie and handler stored after.
            m_ConnectionPoint.Advise(sinkHelper, out cookie);
            sinkHelper.m_dwCookie = cookie;
            sinkHelper.m_DatOutputDelegate = handler;
            // Add the sink to a list of sinks.
            m_aEventSinkHelpers.Add(sinkHelper);
         }
      }

      /// <summary>
      /// Removes an existing event method.
      /// </summary>
      /// <remarks>
      /// Locking is used to ensure thread safety.
      /// </remarks>
      /// <param name="handler">Event method to remove.</param>
      public void remove_DatOutput(IXDosManEvents_DatOutputEventHandler handler)
      {
         lock (this)
         {
            if (null == m_aEventSinkHelpers)
               return;
            // Walk the list of sinks and find the one with the matching handler.
            int numSinks = m_aEventSinkHelpers.Count;
            for ( int i = 0; i < numSinks; ++i)
            {
               // Retrieve the next sink in the list.
               IXDosManEvents_SinkHelper sinkHelper = (IXDosManEvents_SinkHelper)(m_aEventSinkHelpers[i]);
               // Is this the one we are looking for?
               if ( null != sinkHelper.m_DatOutputDelegate && sinkHelper.m_DatOutputDelegate.Equals(handler))
               {
                  // Yes. Stop listening for events.
                  m_aEventSinkHelpers.RemoveAt(i);
                  // Same teardown as remove_DosOutput; the shared count covers all event kinds.
                  m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                  // If it was the last sink then do some cleanup.
                  if ( 1 == numSinks)
                  {
                     m_ConnectionPoint = null;
                     m_aEventSinkHelpers = null;
                  }
                  break;
               }
            }
         }
      }

      /// <summary>
      /// Adds a new event method.
      /// </summary>
      /// <remarks>
      /// Locking is used to ensure thread safety.
      /// </remarks>
      /// <param name="handler">Target method turned into an event.</param>
      public void add_SimOutput(IXDosManEvents_SimOutputEventHandler handler)
      {
         lock (this)
         {
            // Create and initialize connection point.
            if (null == m_ConnectionPoint)
               Init();
            // Create a new sink.
            IXDosManEvents_SinkHelper sinkHelper = new IXDosManEvents_SinkHelper();
            // Start listening for events.
            int cookie;
            // Same ordering as add_DosOutput: Advise first, cookie and handler stored after.
            m_ConnectionPoint.Advise(sinkHelper, out cookie);
            sinkHelper.m_dwCookie = cookie;
            sinkHelper.m_SimOutputDelegate = handler;
            // Add the sink to a list of sinks.
            m_aEventSinkHelpers.Add(sinkHelper);
         }
      }

      /// <summary>
      /// Removes an existing event method.
      /// </summary>
      /// <remarks>
      /// Locking is used to ensure thread safety.
      /// </remarks>
      /// <param name="handler">Event method to remove.</param>
      public void remove_SimOutput(IXDosManEvents_SimOutputEventHandler handler)
      {
         lock (this)
         {
            if (null == m_aEventSinkHelpers)
               return;
            // Walk the list of sinks and find the one with the matching handler.
            int numSinks = m_aEventSinkHelpers.Count;
            for ( int i = 0; i < numSinks; ++i)
            {
               // Retrieve the next sink in the list.
               IXDosManEvents_SinkHelper sinkHelper = (IXDosManEvents_SinkHelper)(m_aEventSinkHelpers[i]);
               // Is this the one we are looking for?
               if ( null != sinkHelper.m_SimOutputDelegate && sinkHelper.m_SimOutputDelegate.Equals(handler))
               {
                  // Yes. Stop listening for events.
                  m_aEventSinkHelpers.RemoveAt(i);
                  // Same teardown as remove_DosOutput; the shared count covers all event kinds.
                  m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                  // If it was the last sink then do some cleanup.
                  if ( 1 == numSinks)
                  {
                     m_ConnectionPoint = null;
                     m_aEventSinkHelpers = null;
                  }
                  break;
               }
            }
         }
      }

      public void Dispose()
      {
         // Runs this type's Finalize method directly through reflection, so cleanup happens on
         // demand.
         GetType().GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
         // Keeps the finalizer from running a second time after Dispose has already run it.
         System.GC.SuppressFinalize(this);
      }



      /// <summary>
      /// Connection point container owning the connection point we use to fire events.
      /// </summary>
      UCOMIConnectionPointContainer m_ConnectionPointContainer;
      /// <summary>
      /// List of registered event sinks.
      /// </summary>
      ArrayList m_aEventSinkHelpers;
      /// <summary>
      /// Connection point we use to fire events.
      /// </summary>
      UCOMIConnectionPoint m_ConnectionPoint;

   }
}
