namespace DosManXN
{
   using System;

   /// <summary>
   /// The events of IXDosManEvents_Event, each forwarding to its add_X/remove_X method, and the
   /// finalizer that Dispose runs.
   /// </summary>
   internal sealed partial class IXDosManEvents_EventProvider
   {
      event IXDosManEvents_DosOutputEventHandler IXDosManEvents_Event.DosOutput
      {
         add { add_DosOutput(value); }
         remove { remove_DosOutput(value); }
      }

      event IXDosManEvents_DatOutputEventHandler IXDosManEvents_Event.DatOutput
      {
         add { add_DatOutput(value); }
         remove { remove_DatOutput(value); }
      }

      event IXDosManEvents_SimOutputEventHandler IXDosManEvents_Event.SimOutput
      {
         add { add_SimOutput(value); }
         remove { remove_SimOutput(value); }
      }

      /// <summary>
      /// Unadvises every sink still held, so the component stops calling them.
      /// </summary>
      ~IXDosManEvents_EventProvider()
      {
         lock (this)
         {
            if (null != m_ConnectionPoint)
            {
               foreach (IXDosManEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                  m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
               m_ConnectionPoint = null;
               m_aEventSinkHelpers = null;
            }
         }
      }
   }
}
