/*
 * Exposes a COM component's classes and events to .NET code. Each coclass interface joins a
 * default interface, and for aeEventCollection and aeLog an event interface, under a CoClass
 * attribute, so `new aeLog()` creates the component. ComEventInterface sends each event's add and
 * remove to its named provider, and the provider passes them on to its own add_ and remove_
 * methods. When a provider is finalized, it unadvises every sink helper it still holds and
 * releases its connection point, under a lock on itself.
 */
namespace AUTILSLib
{
using System;
using System.Runtime.InteropServices;
using System.Threading;

    // The coclass interfaces: each stands for its coclass, on the coclass's default interface
    // (and its event interface, where it raises events).

    [ComImport, Guid("4EA0B266-9378-47E2-A567-AF46B85BF240"), CoClass(typeof(aeAdsoClass))]
    public interface aeAdso : IaeAdso
    {
    }

    [ComImport, Guid("FE10BB41-C7E5-4874-8757-99C0526E8E13"), CoClass(typeof(aeAttributeClass))]
    public interface aeAttribute : IaeAttribute
    {
    }

    [ComImport, Guid("4062DE77-2E78-40DD-A663-38E7F7793B6D"), CoClass(typeof(aeDataConvertorClass))]
    public interface aeDataConvertor : IaeDataConvertor
    {
    }

    [ComImport, Guid("6049E7DF-750D-4F39-9A2A-70D623E3BBE0"), CoClass(typeof(aeEntryClass))]
    public interface aeEntry : IaeEntry
    {
    }

    /// <summary>
    /// The event interface lets callers subscribe to OnNext, OnReset, OnSkip and OnClone directly
    /// on this type.
    /// </summary>
    [ComImport, Guid("DFB2A26B-828A-4C34-BAF8-6EF2789824B7"), CoClass(typeof(aeEventCollectionClass))]
    public interface aeEventCollection : IaeEventCollection, _IaeEventCollectionEvents_Event
    {
    }

    /// <summary>
    /// Like aeEventCollection, this adds an event interface, so OnError can be subscribed on an
    /// aeLog.
    /// </summary>
    [ComImport, Guid("E1996930-9A75-42B2-A049-20D3F6A8F376"), CoClass(typeof(aeLogClass))]
    public interface aeLog : IALog, _IALogEvents_Event
    {
    }

    [ComImport, Guid("D0B3FAB7-F27D-411A-B828-404AE038683A"), CoClass(typeof(aeStrMapClass))]
    public interface aeStrMap : IAStrMap
    {
    }

    /// <summary>
    /// The events of _IALogEvents as .NET events; the provider connects them to the component.
    /// </summary>
    [ComEventInterface(typeof(_IALogEvents), typeof(_IALogEvents_EventProvider))]
    [ComVisible(false)]
    public interface _IALogEvents_Event
    {
        /// <summary>
        /// Subscribing reaches _IALogEvents_EventProvider's explicit accessor, which calls
        /// add_OnError.
        /// </summary>
        event _IALogEvents_OnErrorEventHandler OnError;
    }

    [ComEventInterface(typeof(_IaeEventCollectionEvents), typeof(_IaeEventCollectionEvents_EventProvider))]
    [ComVisible(false)]
    public interface _IaeEventCollectionEvents_Event
    {
        event _IaeEventCollectionEvents_OnNextEventHandler OnNext;
        event _IaeEventCollectionEvents_OnResetEventHandler OnReset;
        event _IaeEventCollectionEvents_OnSkipEventHandler OnSkip;
        event _IaeEventCollectionEvents_OnCloneEventHandler OnClone;
    }

internal sealed partial class _IALogEvents_EventProvider
{
    /// <summary>
    /// Explicit accessors: the interface's add and remove go to add_OnError and remove_OnError on
    /// this provider.
    /// </summary>
    event _IALogEvents_OnErrorEventHandler _IALogEvents_Event.OnError
    {
        add { this.add_OnError(value); }
        remove { this.remove_OnError(value); }
    }

    /// <summary>
    /// The finalizer runs on the finalizer thread, so Release takes the provider's lock itself.
    /// </summary>
    ~_IALogEvents_EventProvider()
    {
        this.Release();
    }

    /// <summary>
    /// Disconnects every sink still advised and releases the connection point.
    /// </summary>
    private void Release()
    {
        // Locking on the provider keeps Release from walking the sink list while other code
        // holding the same lock changes it.
        Monitor.Enter(this);
        try
        {
            // Release sets the connection point to null below, so a null here makes a repeated
            // call do nothing.
            if (this.m_ConnectionPoint == null)
            {
                return;
            }
            foreach (_IALogEvents_SinkHelper helper in this.m_aEventSinkHelpers)
            {
                // The cookie is the one Advise returned for this sink, and passing it to Unadvise
                // stops the component from calling that sink.
                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
            }
            // This drops the wrapper's reference to the connection point now, not when the wrapper
            // is collected; nulling the field afterwards stops later use.
            Marshal.ReleaseComObject(this.m_ConnectionPoint);
            this.m_ConnectionPoint = null;
            this.m_aEventSinkHelpers = null;
        }
        finally
        {
            // Exit runs in finally, so the lock is freed even if an Unadvise call throws.
            Monitor.Exit(this);
        }
    }
}

internal sealed partial class _IaeEventCollectionEvents_EventProvider
{
    /// <summary>
    /// Each of the four events forwards to its matching add_ or remove_ method, in the same way as
    /// _IALogEvents_EventProvider.
    /// </summary>
    event _IaeEventCollectionEvents_OnNextEventHandler _IaeEventCollectionEvents_Event.OnNext
    {
        add { this.add_OnNext(value); }
        remove { this.remove_OnNext(value); }
    }

    event _IaeEventCollectionEvents_OnResetEventHandler _IaeEventCollectionEvents_Event.OnReset
    {
        add { this.add_OnReset(value); }
        remove { this.remove_OnReset(value); }
    }

    event _IaeEventCollectionEvents_OnSkipEventHandler _IaeEventCollectionEvents_Event.OnSkip
    {
        add { this.add_OnSkip(value); }
        remove { this.remove_OnSkip(value); }
    }

    event _IaeEventCollectionEvents_OnCloneEventHandler _IaeEventCollectionEvents_Event.OnClone
    {
        add { this.add_OnClone(value); }
        remove { this.remove_OnClone(value); }
    }

    ~_IaeEventCollectionEvents_EventProvider()
    {
        this.Release();
    }

    /// <summary>
    /// Disconnects every sink still advised and releases the connection point.
    /// </summary>
    private void Release()
    {
        // The same steps as _IALogEvents_EventProvider.Release, done under a lock on this
        // provider.
        Monitor.Enter(this);
        try
        {
            if (this.m_ConnectionPoint == null)
            {
                return;
            }
            foreach (_IaeEventCollectionEvents_SinkHelper helper in this.m_aEventSinkHelpers)
            {
                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
            }
            Marshal.ReleaseComObject(this.m_ConnectionPoint);
            this.m_ConnectionPoint = null;
            this.m_aEventSinkHelpers = null;
        }
        finally
        {
            Monitor.Exit(this);
        }
    }
}
}
