/*
 * Connects COM connection-point events to .NET delegates for two event interfaces. Each provider
 * wraps the connection-point container passed to its constructor and looks up one connection point
 * on the first subscription. It then advises a separate sink helper for every added handler and
 * keeps the returned cookie so that handler can later be unadvised. Removing a handler unadvises
 * the first helper that holds an equal delegate, and removing the last helper releases the
 * connection point so the next add starts over through Init. All add and remove calls lock on the
 * provider instance, so they serialize against each other.
 */
namespace AUTILSLib
{
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

internal sealed partial class _IALogEvents_EventProvider : _IALogEvents_Event, IDisposable
{
    /// <summary>
    /// Set by the constructor and read only by Init, to find the connection point.
    /// </summary>
    private UCOMIConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Holds one sink helper per successful add. It is null before the first add and again after
    /// the last helper is removed, which is what remove checks first.
    /// </summary>
    private ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// Null until the first add, and reset to null when the last subscription goes away; add treats
    /// that null as its signal to call Init.
    /// </summary>
    private UCOMIConnectionPoint m_ConnectionPoint;

    /// <summary>
    /// Finds the connection point for the interface ID built below and starts an empty helper list.
    /// Callers already hold the lock, and after a full teardown it runs again, replacing both
    /// fields.
    /// </summary>
    private void Init()
    {
        UCOMIConnectionPoint ptr = null;
        Guid riid = new Guid(new byte[] { 0x15, 0x25, 100, 0x7a, 0x86, 0xf3, 0xd6, 0x45, 180, 0xcd, 0x21, 0x6a, 0x77, 0x8a, 0x41, 60 });
        this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ptr);
        this.m_ConnectionPoint = ptr;
        this.m_aEventSinkHelpers = new ArrayList();
    }

    /// <summary>
    /// Each call gets its own helper and its own Advise cookie, so adding the same handler twice
    /// creates two independent connections that need two removes.
    /// </summary>
    public void add_OnError(_IALogEvents_OnErrorEventHandler handler)
    {
        Monitor.Enter(this);
        try
        {
            if (this.m_ConnectionPoint == null)
            {
                this.Init();
            }
            _IALogEvents_SinkHelper helper = new _IALogEvents_SinkHelper();
            int pdwCookie = 0;
            this.m_ConnectionPoint.Advise(helper, out pdwCookie);
            // Stored on the helper because Unadvise in the remove path needs exactly this cookie.
            helper.m_dwCookie = pdwCookie;
            helper.m_OnErrorDelegate = handler;
            // The helper is listed only after Advise returns, so if Advise throws, nothing is
            // recorded.
            this.m_aEventSinkHelpers.Add(helper);
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Removes at most one helper per call: the first whose delegate equals the handler by
    /// Delegate.Equals, meaning the same target and method. A handler that was never added is
    /// ignored without error.
    /// </summary>
    public void remove_OnError(_IALogEvents_OnErrorEventHandler handler)
    {
        Monitor.Enter(this);
        try
        {
            if (this.m_aEventSinkHelpers == null)
            {
                return;
            }
            // count is read before any removal, so count <= 1 below means the list held only the
            // helper being removed. Example: with two helpers, removing one leaves the connection
            // point live, and removing the other then sees count 1 and tears it down.
            int count = this.m_aEventSinkHelpers.Count;
            int index = 0;
            if (count > 0)
            {
                do
                {
                    _IALogEvents_SinkHelper helper = (_IALogEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                    if ((helper.m_OnErrorDelegate != null) && helper.m_OnErrorDelegate.Equals(handler))
                    {
                        // The loop breaks right after RemoveAt, so the shift of later indices
                        // never affects the scan.
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count <= 1)
                        {
                            // Releasing the connection point and nulling both fields returns the
                            // provider to its state before any subscription, so a later add runs
                            // Init again.
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    index++;
                }
                while (index < count);
            }
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// The argument must implement the connection-point container interface or the cast throws
    /// InvalidCastException. No connection point is looked up here.
    /// </summary>
    public _IALogEvents_EventProvider(object pCPC)
    {
        this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer) pCPC;
    }

    /// <summary>
    /// Calls Release on this provider, then tells the GC not to run this object's finalizer.
    /// </summary>
    public void Dispose()
    {
        this.Release();
        GC.SuppressFinalize(this);
    }
}
}
namespace AUTILSLib
{
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

internal sealed partial class _IaeEventCollectionEvents_EventProvider : _IaeEventCollectionEvents_Event, IDisposable
{
    /// <summary>
    /// Set by the constructor and read only by Init.
    /// </summary>
    private UCOMIConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// One helper per add across all four event kinds; it becomes null once the last of them is
    /// removed.
    /// </summary>
    private ArrayList m_aEventSinkHelpers;
    private UCOMIConnectionPoint m_ConnectionPoint;

    /// <summary>
    /// Same lazy lookup as the other provider but with a different interface ID. All four event
    /// kinds of this provider share this one connection point and helper list.
    /// </summary>
    private void Init()
    {
        UCOMIConnectionPoint ptr = null;
        Guid riid = new Guid(new byte[] { 0x3a, 0x31, 0x86, 0x1d, 0x25, 0x98, 0xe9, 0x47, 0x97, 0x71, 0xcc, 0x88, 0xe0, 9, 0x43, 0x6f });
        this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ptr);
        this.m_ConnectionPoint = ptr;
        this.m_aEventSinkHelpers = new ArrayList();
    }

    /// <summary>
    /// Each of the four add methods assigns only its own delegate field on the new helper. A helper
    /// therefore serves one event kind, even though it is advised on the shared connection point.
    /// </summary>
    public void add_OnClone(_IaeEventCollectionEvents_OnCloneEventHandler handler)
    {
        Monitor.Enter(this);
        try
        {
            if (this.m_ConnectionPoint == null)
            {
                this.Init();
            }
            _IaeEventCollectionEvents_SinkHelper helper = new _IaeEventCollectionEvents_SinkHelper();
            int pdwCookie = 0;
            this.m_ConnectionPoint.Advise(helper, out pdwCookie);
            helper.m_dwCookie = pdwCookie;
            helper.m_OnCloneDelegate = handler;
            this.m_aEventSinkHelpers.Add(helper);
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// The null check skips helpers created by the other add methods, which leave this field
    /// unassigned here.
    /// </summary>
    public void remove_OnClone(_IaeEventCollectionEvents_OnCloneEventHandler handler)
    {
        Monitor.Enter(this);
        try
        {
            if (this.m_aEventSinkHelpers == null)
            {
                return;
            }
            int count = this.m_aEventSinkHelpers.Count;
            int index = 0;
            if (count > 0)
            {
                do
                {
                    _IaeEventCollectionEvents_SinkHelper helper = (_IaeEventCollectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                    if ((helper.m_OnCloneDelegate != null) && helper.m_OnCloneDelegate.Equals(handler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // count covers helpers of every event kind, so the shared connection point
                        // is released only when the last subscription of any kind is removed.
                        // Removing the last OnClone handler while an OnNext handler remains keeps
                        // it alive.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    index++;
                }
                while (index < count);
            }
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Same pattern as add_OnClone, but it fills the OnSkip field and has its own cookie.
    /// </summary>
    public void add_OnSkip(_IaeEventCollectionEvents_OnSkipEventHandler handler)
    {
        Monitor.Enter(this);
        try
        {
            if (this.m_ConnectionPoint == null)
            {
                this.Init();
            }
            _IaeEventCollectionEvents_SinkHelper helper = new _IaeEventCollectionEvents_SinkHelper();
            int pdwCookie = 0;
            this.m_ConnectionPoint.Advise(helper, out pdwCookie);
            helper.m_dwCookie = pdwCookie;
            helper.m_OnSkipDelegate = handler;
            this.m_aEventSinkHelpers.Add(helper);
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Matches only on the OnSkip field, removes the first equal handler, and tears down only when
    /// this was the last helper of any kind.
    /// </summary>
    public void remove_OnSkip(_IaeEventCollectionEvents_OnSkipEventHandler handler)
    {
        Monitor.Enter(this);
        try
        {
            if (this.m_aEventSinkHelpers == null)
            {
                return;
            }
            int count = this.m_aEventSinkHelpers.Count;
            int index = 0;
            if (count > 0)
            {
                do
                {
                    _IaeEventCollectionEvents_SinkHelper helper = (_IaeEventCollectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                    if ((helper.m_OnSkipDelegate != null) && helper.m_OnSkipDelegate.Equals(handler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    index++;
                }
                while (index < count);
            }
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Adds a helper whose only assigned delegate here is OnReset, triggering Init if no
    /// subscription currently exists.
    /// </summary>
    public void add_OnReset(_IaeEventCollectionEvents_OnResetEventHandler handler)
    {
        Monitor.Enter(this);
        try
        {
            if (this.m_ConnectionPoint == null)
            {
                this.Init();
            }
            _IaeEventCollectionEvents_SinkHelper helper = new _IaeEventCollectionEvents_SinkHelper();
            int pdwCookie = 0;
            this.m_ConnectionPoint.Advise(helper, out pdwCookie);
            helper.m_dwCookie = pdwCookie;
            helper.m_OnResetDelegate = handler;
            this.m_aEventSinkHelpers.Add(helper);
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Same search and teardown rules as the other removes, keyed on the OnReset field.
    /// </summary>
    public void remove_OnReset(_IaeEventCollectionEvents_OnResetEventHandler handler)
    {
        Monitor.Enter(this);
        try
        {
            if (this.m_aEventSinkHelpers == null)
            {
                return;
            }
            int count = this.m_aEventSinkHelpers.Count;
            int index = 0;
            if (count > 0)
            {
                do
                {
                    _IaeEventCollectionEvents_SinkHelper helper = (_IaeEventCollectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                    if ((helper.m_OnResetDelegate != null) && helper.m_OnResetDelegate.Equals(handler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    index++;
                }
                while (index < count);
            }
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Adds a helper carrying the OnNext delegate; repeated adds of one handler produce separate
    /// helpers.
    /// </summary>
    public void add_OnNext(_IaeEventCollectionEvents_OnNextEventHandler handler)
    {
        Monitor.Enter(this);
        try
        {
            if (this.m_ConnectionPoint == null)
            {
                this.Init();
            }
            _IaeEventCollectionEvents_SinkHelper helper = new _IaeEventCollectionEvents_SinkHelper();
            int pdwCookie = 0;
            this.m_ConnectionPoint.Advise(helper, out pdwCookie);
            helper.m_dwCookie = pdwCookie;
            helper.m_OnNextDelegate = handler;
            this.m_aEventSinkHelpers.Add(helper);
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Removes one OnNext subscription per call. Once the helper list is null, the method returns
    /// immediately.
    /// </summary>
    public void remove_OnNext(_IaeEventCollectionEvents_OnNextEventHandler handler)
    {
        Monitor.Enter(this);
        try
        {
            if (this.m_aEventSinkHelpers == null)
            {
                return;
            }
            int count = this.m_aEventSinkHelpers.Count;
            int index = 0;
            if (count > 0)
            {
                do
                {
                    _IaeEventCollectionEvents_SinkHelper helper = (_IaeEventCollectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                    if ((helper.m_OnNextDelegate != null) && helper.m_OnNextDelegate.Equals(handler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    index++;
                }
                while (index < count);
            }
        }
        finally
        {
            Monitor.Exit(this);
        }
    }

    /// <summary>
    /// Stores the container only; Init runs on the first add of any of the four events.
    /// </summary>
    public _IaeEventCollectionEvents_EventProvider(object pCPC)
    {
        this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer) pCPC;
    }

    /// <summary>
    /// Calls Release, then suppresses finalization for this object.
    /// </summary>
    public void Dispose()
    {
        this.Release();
        GC.SuppressFinalize(this);
    }
}
}
