/*
 * Extends any WCF communication object with a close step that acts only when its state is Opened;
 * in every other state the call does nothing. A graceful Close is tried first, and any failure
 * from it forces Abort so the channel is not left half-open.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using AttributesCodeInjector.AttsException;

namespace SolveDor
{
    public static class WcfExtensions
    {
        [CatchAllExceptionHandling]
        public static void CloseConnection(this ICommunicationObject myServiceClient)
        {
            switch (myServiceClient.State)
            {
                case CommunicationState.Opened:
                    try
                    {
                        myServiceClient.Close();
                    }
                    catch (CommunicationException ce)
                    {
                        Debug.Print(ce.ToString());
                        myServiceClient.Abort();
                    }
                    catch (TimeoutException te)
                    {
                        Debug.Print(te.ToString());
                        myServiceClient.Abort();
                    }
                    catch (Exception e)
                    {
                        // Communication and timeout failures stop above after the abort, while any
                        // other exception is aborted too and then passed on to the caller.
                        Debug.Print(e.ToString());
                        myServiceClient.Abort();
                        throw;
                    }
                    break;
            }
        }
    }
}
