/*
 * Describes a migration agent as a COM-visible interface: its identity, type and migration type,
 * the service account it runs under, the Quest.SharePoint server it works against, and an IsSource
 * flag.
 */
namespace Quest.PinaColada
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The fixed Guid keeps the COM interface ID stable for registered clients, and InterfaceIsDual
    /// allows both vtable and IDispatch binding.
    /// </summary>
    [
    Guid("310CC679-297F-460a-8659-FB607B5A84B4"),
    InterfaceType(ComInterfaceType.InterfaceIsDual),
    ]
    public interface IAgent
    {
        // @ ID
        string ID { get; set; }

        // @ Name
        string Name { get; set; }

        // @ TypeID
        string TypeID { get; set;}

        // @ ServiceAccount
        string ServiceAccount { get; set;}

        // @ ServicePassword
        string ServicePassword { get; set;}

        // @ MigrationTypeID
        string MigrationTypeID { get; set; }
        
        // @ IsSource
        bool IsSource { get; set;}
        
        // @ Server
        Quest.SharePoint.Server Server { get; set;}
    }
}
