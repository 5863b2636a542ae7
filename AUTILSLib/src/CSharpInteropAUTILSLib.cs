/*
 * Declares COM interop definitions for a logging object, a string-keyed map and an attribute/value
 * container, all imported by GUID, plus severity codes and sink classes that pass COM event
 * callbacks on to .NET delegates. Callers pass severities to IALog as plain ints, so the enums are
 * the matching constants. Each sink helper holds one public delegate field per event plus an int
 * m_dwCookie that its constructor sets to zero and that nothing here reads or changes.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
namespace AUTILSLib
{
    /// <summary>
    /// Severity is a single value from 0 to 5, given as the int Severity argument of LogError and
    /// returned by GetLastError.
    /// </summary>
    public enum ErrorSeverityConstants : int
    {
        aeSEV_ERROR = 0,
        aeSEV_WARNING = 1,
        aeSEV_INFORMATIONAL = 2,
        aeSEV_SUMMARY = 3,
        aeSEV_INTERNAL_ERROR = 4,
        aeSEV_TRACE = 5
    }

    /// <summary>
    /// Each flag equals 1 shifted left by the matching severity, so aeSEV_SUMMARY (3) maps to
    /// aeFLAG_SUMMARY (8), and flags can be ORed into one mask: error plus warning is 1 | 2 = 3.
    /// </summary>
    public enum ErrorSeverityFilterConstants : int
    {
        aeFLAG_ERROR = 1,
        aeFLAG_WARNING = 2,
        aeFLAG_INFORMATIONAL = 4,
        aeFLAG_SUMMARY = 8,
        aeFLAG_INTERNAL_ERROR = 16,
        aeFLAG_TRACE_MSG = 32
    }

    [TypeLibType(4160)]
    [Guid("E1996930-9A75-42B2-A049-20D3F6A8F376")]
    [ComImport]
    public interface IALog
    {
        [DispId(1)]
        void LogError([In] [MarshalAs(UnmanagedType.BStr)] string System, [In] [MarshalAs(UnmanagedType.BStr)] string Source, [In] int Severity, [In] int Error, [In] [MarshalAs(UnmanagedType.BStr)] string Description);
        
        [DispId(2)]
        void GetLastError([MarshalAs(UnmanagedType.BStr)] out string System, [MarshalAs(UnmanagedType.BStr)] out string Source, out int Severity, out int Error, [MarshalAs(UnmanagedType.BStr)] out string Description);
        
        /// <summary>
        /// The three Tag accessors share dispatch ID 11, making them the get, put-by-value and
        /// put-by-reference forms of one Tag property.
        /// </summary>
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Tag();
        
        [DispId(11)]
        void let_Tag([In] [MarshalAs(UnmanagedType.Struct)] object pVal);
        
        [DispId(11)]
        void set_Tag([In] [MarshalAs(UnmanagedType.Struct)] ref object pVal);
        
        /// <summary>
        /// If bDelSrcFile is omitted it is true.
        /// </summary>
        [DispId(14)]
        bool LogCat([In] [MarshalAs(UnmanagedType.BStr)] string strSrcFile, [In] bool bDelSrcFile = true);
        
        [DispId(15)]
        bool LogStr([In] [MarshalAs(UnmanagedType.BStr)] string strStr);
    }

    /// <summary>
    /// Item has dispatch ID 0 and is the default member, so COM clients and indexers read and write
    /// entries by string name.
    /// </summary>
    [TypeLibType(4160)]
    [Guid("D0B3FAB7-F27D-411A-B828-404AE038683A")]
    [DefaultMember("Item")]
    [ComImport]
    public interface IAStrMap : System.Collections.IEnumerable
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Item([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(0)]
        void let_Item([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.Struct)] object pVal);
        
        [DispId(0)]
        void set_Item([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.Struct)] ref object pVal);
        
        /// <summary>
        /// Dispatch ID -4 is the standard COM new-enum ID, and the EnumeratorToEnumVariantMarshaler
        /// wraps the returned COM enumerator as an IEnumerator, which is what lets foreach walk the
        /// map.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        
        [DispId(1)]
        void Remove([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(2)]
        void Clear();
        
        [DispId(3)]
        void AddFrom([In] [MarshalAs(UnmanagedType.IDispatch)] object StringMap);
        
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Clone();
    }

    [TypeLibType(4160)]
    [Guid("4EA0B266-9378-47E2-A567-AF46B85BF240")]
    [ComImport]
    public interface IaeAdso
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Value([In] int AttributeIndex, [In] int ValueIndex = 0);
        
        /// <summary>
        /// C# default values can only follow required parameters, and pVal comes after ValueIndex,
        /// so the optional 0 is declared through attributes instead.
        /// </summary>
        [DispId(0)]
        void let_Value([In] int AttributeIndex, [In] [Optional] [DefaultParameterValue(0)] int ValueIndex, [In] [MarshalAs(UnmanagedType.Struct)] object pVal);
        
        [DispId(0)]
        void set_Value([In] int AttributeIndex, [In] [Optional] [DefaultParameterValue(0)] int ValueIndex, [In] [MarshalAs(UnmanagedType.Struct)] ref object pVal);
        
        [DispId(7)]
        int AttributeIndex([In] [MarshalAs(UnmanagedType.BStr)] string AttributeName);
        
        [DispId(9)]
        void RemoveAttribute([In] int Index);
        
        [DispId(10)]
        bool Load([In] [MarshalAs(UnmanagedType.BStr)] string Data);
        
        /// <summary>
        /// Save hands back the serialized data through the out string and returns a success flag,
        /// which pairs it with Load taking a string.
        /// </summary>
        [DispId(11)]
        bool Save([MarshalAs(UnmanagedType.BStr)] out string Data);
        
        [DispId(12)]
        int get_AttributeControlCode([In] int Index);
        
        [DispId(12)]
        void set_AttributeControlCode([In] int Index, [In] int pVal);
        
        [DispId(13)]
        int get_Values([In] int Index);
        
        [DispId(13)]
        void set_Values([In] int Index, [In] int pVal);
        
        /// <summary>
        /// If no AdsType is given, the attribute is added as a case-ignore string.
        /// </summary>
        [DispId(14)]
        int AddAttribute([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] aeADSTYPEENUM AdsType = aeADSTYPEENUM.aeADSTYPE_CASE_IGNORE_STRING);
        
        [DispId(15)]
        void RemoveValue([In] int AttributeIndex, [In] int ValueIndex);
        
        [DispId(17)]
        void Clear();
        
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AttributeName([In] int AttributeIndex);
        
        [DispId(19)]
        void set_AttributeName([In] int AttributeIndex, [In] [MarshalAs(UnmanagedType.BStr)] string pVal);
        
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ValueBin([In] int AttributeIndex, [In] int ValueIndex = 0);
        
        [DispId(20)]
        void set_ValueBin([In] int AttributeIndex, [In] [Optional] [DefaultParameterValue(0)] int ValueIndex, [In] [MarshalAs(UnmanagedType.BStr)] string pVal);
    }

    /// <summary>
    /// Receives the collection's COM events and calls whichever delegate is set. When a delegate is
    /// null, the event is ignored and any out value is set to null.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IaeEventCollectionEvents_SinkHelper : _IaeEventCollectionEvents
    {
        public _IaeEventCollectionEvents_OnCloneEventHandler m_OnCloneDelegate;
        public _IaeEventCollectionEvents_OnSkipEventHandler m_OnSkipDelegate;
        public _IaeEventCollectionEvents_OnResetEventHandler m_OnResetDelegate;
        public _IaeEventCollectionEvents_OnNextEventHandler m_OnNextDelegate;
        public int m_dwCookie;
        
        public void OnClone(out object a)
        {
            // C# requires every out parameter to be assigned before returning, so the no-handler
            // path returns null.
            if (m_OnCloneDelegate != null) {m_OnCloneDelegate(out a); return;}
            a = null;
            
        }
        
        public void OnSkip(int a)
        {
            // With no handler attached, OnSkip does nothing.
            if (m_OnSkipDelegate != null) {m_OnSkipDelegate(a); return;}
            
        }
        
        public void OnReset()
        {
            if (m_OnResetDelegate != null) {m_OnResetDelegate(); return;}
            
        }
        
        public void OnNext(int a, out object b)
        {
            if (m_OnNextDelegate != null) {m_OnNextDelegate(a, out b); return;}
            b = null;
            
        }
        
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink; every
        /// delegate starts null and m_dwCookie starts at 0.
        /// </summary>
        internal _IaeEventCollectionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnCloneDelegate = null;
            this.m_OnSkipDelegate = null;
            this.m_OnResetDelegate = null;
            this.m_OnNextDelegate = null;
        }
    }

    /// <summary>
    /// Same pattern as the collection sink, for the single OnError event of the log object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IALogEvents_SinkHelper : _IALogEvents
    {
        public _IALogEvents_OnErrorEventHandler m_OnErrorDelegate;
        public int m_dwCookie;
        
        /// <summary>
        /// The five arguments follow the order of LogError's parameters, and the handler gets them
        /// unchanged.
        /// </summary>
        public void OnError(string a, string b, int c, int d, string e)
        {
            if (m_OnErrorDelegate != null) {m_OnErrorDelegate(a, b, c, d, e); return;}
            
        }
        
        internal _IALogEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnErrorDelegate = null;
        }
    }
}
