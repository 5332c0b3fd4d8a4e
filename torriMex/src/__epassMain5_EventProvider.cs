/*
 * Exposes the removal and insertion notifications of a COM object as two .NET events. The object
 * passed to the constructor is used as a connection point container, and the connection point for
 * the __epassMain5 interface is found on the first subscription. Each added handler gets its own
 * sink helper, advised separately, which keeps the delegate and the cookie Advise returns. Sinks
 * for both events share one list, so the connection point is released only when the last sink of
 * either event is removed, or on Dispose or finalization. All add, remove and cleanup paths lock
 * on the instance.
 */
namespace torriMex
{
    sealed internal class __epassMain5_EventProvider
        : __epassMain5_Event, System.IDisposable
    {
        /// <summary>
        /// Set only by the constructor and never cleared, so Init can find the connection point
        /// again after it has been released.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer
            m_ConnectionPointContainer = null;
        /// <summary>
        /// Runs only from an add accessor, under the lock, when no connection point is held.
        /// </summary>
        void Init()
        {
            System.Guid g = typeof(__epassMain5).GUID;

            // Asks the container for the connection point of the event interface __epassMain5.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out this.m_ConnectionPoint);

            // The list is built here because releasing the connection point also nulls the list,
            // and a later subscription needs a fresh one.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        /// <summary>
        /// Each add advises a new sink, so adding the same delegate twice yields two sinks and two
        /// cookies, and each remove detaches one of them.
        /// </summary>
        public event __epassMain5_RemoveuDiskEventHandler RemoveuDisk
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    Init();
                }
                __epassMain5_SinkHelper sink_helper
                    = new __epassMain5_SinkHelper();
                // The cookie written into the sink is what the remove accessor and Cleanup later
                // pass to Unadvise.
                this.m_ConnectionPoint.Advise(sink_helper, out sink_helper.m_dwCookie);
                sink_helper.m_RemoveuDiskDelegate = value;
                this.m_aEventSinkHelpers.Add(sink_helper);
            }
        }
        remove
        {
            lock (this)
            {
                // A null list means nothing is subscribed, so the removal does nothing.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        __epassMain5_SinkHelper sink_helper
                            = (__epassMain5_SinkHelper)this.m_aEventSinkHelpers[index];
                        // Only the first matching sink is removed. Sinks made for InsertuDisk have
                        // no delegate here and are skipped.
                        if ((sink_helper.m_RemoveuDiskDelegate != null) &&
                            sink_helper.m_RemoveuDiskDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sink_helper.m_dwCookie);
                            // count was read before RemoveAt. With two sinks, count is 2, so the
                            // connection point stays. Removing the last one sees count 1 and
                            // releases it.
                            if (count > 1)
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject
                                (this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        }
        /// <summary>
        /// Same scheme as RemoveuDisk, but the delegate is kept in the sink's InsertuDisk field.
        /// </summary>
        public event __epassMain5_InsertuDiskEventHandler InsertuDisk
        {
        add
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    Init();
                }
                __epassMain5_SinkHelper sink_helper
                    = new __epassMain5_SinkHelper();
                this.m_ConnectionPoint.Advise(sink_helper, out sink_helper.m_dwCookie);
                sink_helper.m_InsertuDiskDelegate = value;
                this.m_aEventSinkHelpers.Add(sink_helper);
            }
        }
        remove
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        __epassMain5_SinkHelper sink_helper
                            = (__epassMain5_SinkHelper)this.m_aEventSinkHelpers[index];
                        // Only sinks made by InsertuDisk carry this delegate, so RemoveuDisk sinks
                        // are skipped.
                        if ((sink_helper.m_InsertuDiskDelegate != null) &&
                            sink_helper.m_InsertuDiskDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sink_helper.m_dwCookie);
                            if (count > 1)
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject
                                (this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        }
        /// <summary>
        /// Null until the first subscription, and again once released.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IConnectionPoint
            m_ConnectionPoint = null;
        /// <summary>
        /// Holds the sinks of both events, in the order they were added.
        /// </summary>
        System.Collections.ArrayList m_aEventSinkHelpers = null;
        /// <summary>
        /// Only casts the object, with no COM call yet. The cast throws InvalidCastException if the
        /// object lacks the container interface.
        /// </summary>
        public __epassMain5_EventProvider(object container)
        {
            this.m_ConnectionPointContainer
                = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }
        /// <summary>
        /// If Dispose is never called, this still unadvises the sinks and releases the connection
        /// point.
        /// </summary>
        ~__epassMain5_EventProvider()
        {
            this.Cleanup();
        }
        /// <summary>
        /// Unadvises every sink still attached and releases the connection point. It also runs
        /// from the finalizer, which must not throw, so a failing call ends it quietly.
        /// </summary>
        void Cleanup()
        {
            lock (this)
            {
                try
                {
                    if (this.m_ConnectionPoint != null)
                    {
                        foreach (__epassMain5_SinkHelper sink_helper in this.m_aEventSinkHelpers)
                        {
                            this.m_ConnectionPoint.Unadvise(sink_helper.m_dwCookie);
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject
                            (this.m_ConnectionPoint);
                    }
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // These are reset even when Unadvise or the release throws, so the next add
                    // calls Init again.
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
        }
        #region IDisposable Members
        public void Dispose()
        {
            this.Cleanup();
            // Cleanup has already run, so the finalizer is skipped.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
