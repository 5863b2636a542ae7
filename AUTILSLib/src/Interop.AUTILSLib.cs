/*
 * Declares the .NET-side views of a COM library. It covers an entry that holds named attributes,
 * an attribute that holds indexed values, a data convertor, an enumerable event collection, two
 * dispatch-only event interfaces with matching delegates, two enums, and the creatable class
 * aeAdsoClass. Nothing here carries logic: the extern and interface members have no body, and the
 * runtime forwards each call to the underlying COM object. Each DispId is the dispatch identifier
 * a late-bound caller uses. A get_/set_ (or let_) pair sharing one DispId forms a single COM
 * property. The MarshalAs attributes decide how data crosses the boundary: strings go as BSTR,
 * objects as VARIANT or IDispatch, and arrays as SAFEARRAYs of VARIANT.
 */
namespace AUTILSLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// IaeEntry интерфейс
    /// </summary>
    [ComImport()]
    [Guid("6049E7DF-750D-4F39-9A2A-70D623E3BBE0")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IaeEntry : System.Collections.IEnumerable {
        
        /// <summary>
        /// DispId -4 is the standard COM new-enumerator identifier. The custom marshaler wraps the
        /// object's IEnumVARIANT as a managed IEnumerator, so foreach works over the entry. The new
        /// modifier hides IEnumerable.GetEnumerator so that these marshaling attributes apply.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7" +
            "f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Removes an attribute by position. The index crosses as a 32-bit signed integer, as every
        /// I4 parameter in this file does.
        /// </summary>
        [DispId(1)]
        void Remove([In()] [MarshalAs(UnmanagedType.I4)] int Index);
        
        [DispId(2)]
        void Clear();
        
        /// <summary>
        /// Adds an attribute by name and returns it as a bare IDispatch object, which the caller
        /// must cast. AttributeName is passed by ref but marked In, so only the inbound value
        /// matters. ValuesCount is optional, so add(ref name) sends 1.
        /// </summary>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object add([In()] [MarshalAs(UnmanagedType.BStr)] ref string AttributeName, [In()] [MarshalAs(UnmanagedType.I4)] [Optional()] [DefaultParameterValue(1)] int ValuesCount);
        
        /// <summary>
        /// Removes an attribute by name; Remove does the same by position.
        /// </summary>
        [DispId(5)]
        void removeA([In()] [MarshalAs(UnmanagedType.BStr)] ref string AttributeName);
        
        /// <summary>
        /// get_Name and set_Name share DispId 6 and together form the COM property Name. The
        /// importer exposes them as two methods rather than a C# property, so callers use them
        /// directly.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string get_Name();
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Name([In()] [MarshalAs(UnmanagedType.BStr)] ref string pVal);
        
        /// <summary>
        /// An indexed COM property keyed by attribute name rather than by position. Both getter and
        /// setter use DispId 8, and the attribute object travels as IDispatch.
        /// </summary>
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object get_AttributeA([In()] [MarshalAs(UnmanagedType.BStr)] ref string AttributeName);
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_AttributeA([In()] [MarshalAs(UnmanagedType.BStr)] ref string AttributeName, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pVal);
        
        /// <summary>
        /// The Data property, read and written as a BSTR through DispId 9.
        /// </summary>
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string get_Data();
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Data([In()] [MarshalAs(UnmanagedType.BStr)] ref string pVal);
        
        /// <summary>
        /// Looks up an attribute by name and returns an int. Together with get_AttributeName this
        /// maps between names and positions.
        /// </summary>
        [DispId(10)]
        int findAttribute([In()] [MarshalAs(UnmanagedType.BStr)] ref string AttributeName);
        
        /// <summary>
        /// Returns the name of the attribute at a given position; pass the same kind of index that
        /// Remove takes.
        /// </summary>
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AttributeName([In()] [MarshalAs(UnmanagedType.I4)] int Index);
        
        /// <summary>
        /// Adds an already-built attribute object, passed as IDispatch, and reports the outcome as
        /// a bool.
        /// </summary>
        [DispId(12)]
        bool AddSetAttribute([In()] [MarshalAs(UnmanagedType.IDispatch)] object pAttribute);
    }
    
    /// <summary>
    /// IaeAttribute интерфейс
    /// </summary>
    [ComImport()]
    [Guid("FE10BB41-C7E5-4874-8757-99C0526E8E13")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IaeAttribute : System.Collections.IEnumerable {
        
        /// <summary>
        /// DispId 0 marks Value as the default member, so late-bound callers can index the
        /// attribute object directly. The value crosses as a VARIANT because object is marshaled
        /// with UnmanagedType.Struct.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object get_Value([In()] int Index);
        
        /// <summary>
        /// Writes one value; pVal is a VARIANT passed by reference.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Value([In()] int Index, [In()] [MarshalAs(UnmanagedType.Struct)] ref object pVal);
        
        /// <summary>
        /// Same new-enumerator pattern as on the entry: foreach over an attribute walks its values
        /// through the wrapped IEnumVARIANT.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7" +
            "f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Removes one value by position.
        /// </summary>
        [DispId(1)]
        void Remove([In()] [MarshalAs(UnmanagedType.I4)] int Index);
        
        [DispId(2)]
        void Clear();
        
        /// <summary>
        /// Appends a value. It crosses as a VARIANT by reference, so any type a VARIANT can hold is
        /// accepted at this layer.
        /// </summary>
        [DispId(3)]
        void add([In()] [MarshalAs(UnmanagedType.Struct)] ref object Val);
        
        /// <summary>
        /// Takes a 32-bit size argument named Val; what the COM side does with existing values is
        /// decided there.
        /// </summary>
        [DispId(5)]
        void resize([In()] [MarshalAs(UnmanagedType.I4)] int Val);
        
        /// <summary>
        /// Name property of the attribute, DispId 6, the same layout as on the entry.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string get_Name();
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Name([In()] [MarshalAs(UnmanagedType.BStr)] ref string pVal);
        
        /// <summary>
        /// Data property of the attribute as a BSTR, DispId 9, mirroring the entry's Data.
        /// </summary>
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string get_Data();
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Data([In()] [MarshalAs(UnmanagedType.BStr)] ref string pVal);
        
        /// <summary>
        /// Returns the value at Index as a BSTR, for callers that want the raw bytes in a string.
        /// </summary>
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string get_RawBinaryAsString([In()] int Index);
        
        /// <summary>
        /// Returns the value at Index as a SAFEARRAY of VARIANT, surfaced as System.Array. Callers
        /// read its length and bounds from that Array.
        /// </summary>
        [DispId(13)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        System.Array get_BinaryAsSafeArray([In()] int Index);
        
        /// <summary>
        /// Same return shape as get_BinaryAsSafeArray, but reached through its own DispId 14.
        /// </summary>
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        System.Array get_RawBinaryAsSafeArray([In()] int Index);
    }
    
    /// <summary>
    /// IaeDataConvertor интерфейс
    /// </summary>
    [ComImport()]
    [Guid("4062DE77-2E78-40DD-A663-38E7F7793B6D")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IaeDataConvertor {
        
        /// <summary>
        /// Converts SourceString in the direction given by the aeDATA_CONVERSION value and returns
        /// the result as a new BSTR. The source is passed by ref but marked In only.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string convert([In()] aeDATA_CONVERSION Direction, [In()] [MarshalAs(UnmanagedType.BStr)] ref string SourceString);
        
        /// <summary>
        /// Builds BinaryData from FormatString and the argv values and returns success as a bool.
        /// argv is a SAFEARRAY of VARIANT marked In and Out, so the COM side may replace its
        /// elements. FormatType is optional and is sent as 0 when omitted.
        /// </summary>
        [DispId(2)]
        bool printf([In()] [MarshalAs(UnmanagedType.I4)] [Optional()] [DefaultParameterValue(0)] int FormatType, [In()] [MarshalAs(UnmanagedType.BStr)] ref string FormatString, [Out()] [MarshalAs(UnmanagedType.BStr)] out string BinaryData, [In()] [Out()] [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)] ref object[] argv);
        
        /// <summary>
        /// Reads BinaryData according to FormatString and hands the parsed values back through
        /// argv. Unlike printf, argv here is out-only and arrives as System.Array, so callers cast
        /// its elements rather than indexing an object[].
        /// </summary>
        [DispId(3)]
        bool scanf([In()] [MarshalAs(UnmanagedType.I4)] [Optional()] [DefaultParameterValue(0)] int FormatType, [In()] [MarshalAs(UnmanagedType.BStr)] ref string FormatString, [In()] [MarshalAs(UnmanagedType.BStr)] ref string BinaryData, [Out()] [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_VARIANT)] out System.Array argv);
    }
    
    /// <summary>
    /// IaeEventCollection интерфейс
    /// </summary>
    [ComImport()]
    [Guid("DFB2A26B-828A-4C34-BAF8-6EF2789824B7")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IaeEventCollection : System.Collections.IEnumerable {
        
        /// <summary>
        /// The collection exposes nothing but enumeration; foreach through the wrapped IEnumVARIANT
        /// is the only way to read it.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7" +
            "f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// _IALogEvents интерфейсы событий
    /// </summary>
    [ComImport()]
    [Guid("7A642515-F386-45D6-B4CD-216A778A413C")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IALogEvents {
        
        /// <summary>
        /// Dispatch-only source interface; a sink receives OnError through IDispatch::Invoke with
        /// DispId 1. All three strings arrive as BSTR by value, with Severity and Error as plain
        /// ints.
        /// </summary>
        [DispId(1)]
        void OnError([In()] [MarshalAs(UnmanagedType.BStr)] string System, [In()] [MarshalAs(UnmanagedType.BStr)] string Source, [In()] int Severity, [In()] int Error, [In()] [MarshalAs(UnmanagedType.BStr)] string Description);
    }
    
    /// <summary>
    /// _IaeEventCollectionEvents интерфейсы событий
    /// </summary>
    [ComImport()]
    [Guid("1D86313A-9825-47E9-9771-CC88E009436F")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IaeEventCollectionEvents {
        
        /// <summary>
        /// PreserveSig keeps each sink method's signature exactly as declared instead of turning a
        /// failing HRESULT into an exception. OnNext fills rgVar with the VARIANT for position
        /// nIndex.
        /// </summary>
        [PreserveSig()]
        [DispId(1)]
        void OnNext([In()] int nIndex, [Out()] [MarshalAs(UnmanagedType.Struct)] out object rgVar);
        
        /// <summary>
        /// Takes no arguments; it is dispatched as DispId 2.
        /// </summary>
        [PreserveSig()]
        [DispId(2)]
        void OnReset();
        
        /// <summary>
        /// celt is passed as a plain int, the count the skip refers to.
        /// </summary>
        [PreserveSig()]
        [DispId(3)]
        void OnSkip([In()] int celt);
        
        /// <summary>
        /// Hands back the clone through an out IDispatch, so the handler must assign ppEnum before
        /// returning.
        /// </summary>
        [PreserveSig()]
        [DispId(4)]
        void OnClone([Out()] [MarshalAs(UnmanagedType.IDispatch)] out object ppEnum);
    }
    
    /// <summary>
    /// _IaeEventCollectionEvents_OnNextEventHandler делегат-тип для _IaeEventCollectionEvents::OnNextEventHandler событие
    /// </summary>
    [ComVisible(false)]
    public delegate void _IaeEventCollectionEvents_OnNextEventHandler([In()] int nIndex, [Out()] [MarshalAs(UnmanagedType.Struct)] out object rgVar);
    
    /// <summary>
    /// _IaeEventCollectionEvents_OnResetEventHandler делегат-тип для _IaeEventCollectionEvents::OnResetEventHandler событие
    /// </summary>
    [ComVisible(false)]
    public delegate void _IaeEventCollectionEvents_OnResetEventHandler();
    
    /// <summary>
    /// _IaeEventCollectionEvents_OnSkipEventHandler делегат-тип для _IaeEventCollectionEvents::OnSkipEventHandler событие
    /// </summary>
    [ComVisible(false)]
    public delegate void _IaeEventCollectionEvents_OnSkipEventHandler([In()] int celt);
    
    /// <summary>
    /// _IaeEventCollectionEvents_OnCloneEventHandler делегат-тип для _IaeEventCollectionEvents::OnCloneEventHandler событие
    /// </summary>
    [ComVisible(false)]
    public delegate void _IaeEventCollectionEvents_OnCloneEventHandler([Out()] [MarshalAs(UnmanagedType.IDispatch)] out object ppEnum);
    
    /// <summary>
    /// _IALogEvents_OnErrorEventHandler делегат-тип для _IALogEvents::OnErrorEventHandler событие
    /// </summary>
    [ComVisible(false)]
    public delegate void _IALogEvents_OnErrorEventHandler([In()] [MarshalAs(UnmanagedType.BStr)] string System, [In()] [MarshalAs(UnmanagedType.BStr)] string Source, [In()] int Severity, [In()] int Error, [In()] [MarshalAs(UnmanagedType.BStr)] string Description);
    
    /// <summary>
    /// LogSize перечисление
    /// </summary>
    public enum LogSize {
        
        /// <summary>
        /// The only member of the enum. Being 0, it is also the value an uninitialized LogSize
        /// field holds.
        /// </summary>
        aeLogSizeInfinite = 0,
    }
    
    /// <summary>
    /// aeADSTYPEENUM перечисление
    /// </summary>
    public enum aeADSTYPEENUM {
        
        /// <summary>
        /// 0 is also the value of an uninitialized aeADSTYPEENUM. The members run 0 to 28 with no
        /// gaps and cross COM as integers, so their numbers must match the COM side exactly.
        /// </summary>
        aeADSTYPE_INVALID = 0,
        
        aeADSTYPE_DN_STRING = 1,
        
        aeADSTYPE_CASE_EXACT_STRING = 2,
        
        aeADSTYPE_CASE_IGNORE_STRING = 3,
        
        aeADSTYPE_PRINTABLE_STRING = 4,
        
        aeADSTYPE_NUMERIC_STRING = 5,
        
        aeADSTYPE_BOOLEAN = 6,
        
        aeADSTYPE_INTEGER = 7,
        
        aeADSTYPE_OCTET_STRING = 8,
        
        aeADSTYPE_UTC_TIME = 9,
        
        aeADSTYPE_LARGE_INTEGER = 10,
        
        aeADSTYPE_PROV_SPECIFIC = 11,
        
        aeADSTYPE_OBJECT_CLASS = 12,
        
        aeADSTYPE_CASEIGNORE_LIST = 13,
        
        aeADSTYPE_OCTET_LIST = 14,
        
        aeADSTYPE_PATH = 15,
        
        aeADSTYPE_POSTALADDRESS = 16,
        
        aeADSTYPE_TIMESTAMP = 17,
        
        aeADSTYPE_BACKLINK = 18,
        
        aeADSTYPE_TYPEDNAME = 19,
        
        aeADSTYPE_HOLD = 20,
        
        aeADSTYPE_NETADDRESS = 21,
        
        aeADSTYPE_REPLICAPOINTER = 22,
        
        aeADSTYPE_FAXNUMBER = 23,
        
        aeADSTYPE_EMAIL = 24,
        
        aeADSTYPE_NT_SECURITY_DESCRIPTOR = 25,
        
        aeADSTYPE_UNKNOWN = 26,
        
        aeADSTYPE_DN_WITH_BINARY = 27,
        
        aeADSTYPE_DN_WITH_STRING = 28,
    }
    
    /// <summary>
    /// aeAdsoClass
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BF1FCEC1-BE41-43E1-96A4-7ADD1DFB8294")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class aeAdsoClass : IaeAdso, aeAdso {
        
        /// <summary>
        /// Reads a value by two indexes: first the attribute, then the value within it. ValueIndex
        /// is optional, so get_Value(2) reads value index 0 of attribute 2.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object get_Value(
                    [In()] int AttributeIndex, 
                    [In()] [Optional()] [DefaultParameterValue(0)] int ValueIndex);
        
        /// <summary>
        /// let_Value and set_Value share DispId 0 as the put and put-by-reference forms of the same
        /// default property. This one passes the VARIANT by value.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_Value(
                    [In()] int AttributeIndex, 
                    [In()] [Optional()] [DefaultParameterValue(0)] int ValueIndex, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] object pVal);
        
        /// <summary>
        /// The by-reference form: pVal is passed as ref object, with the same two-level index and
        /// ValueIndex defaulting to 0.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Value(
                    [In()] int AttributeIndex, 
                    [In()] [Optional()] [DefaultParameterValue(0)] int ValueIndex, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] ref object pVal);
        
        /// <summary>
        /// Maps an attribute name to the integer index used by every other indexed member of this
        /// class.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int AttributeIndex(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string AttributeName);
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemoveAttribute([In()] int Index);
        
        /// <summary>
        /// Takes the whole object's content as one BSTR and reports success as a bool.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Load([In()] [MarshalAs(UnmanagedType.BStr)] string Data);
        
        /// <summary>
        /// Returns the content through the out parameter and success as the bool result, so check
        /// the result before using Data.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Save(
                    [Out()] [MarshalAs(UnmanagedType.BStr)] out string Data);
        
        /// <summary>
        /// Reads an integer control code kept per attribute index; set_AttributeControlCode writes
        /// it under the same DispId 12.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_AttributeControlCode([In()] int Index);
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_AttributeControlCode(
                    [In()] int Index, 
                    [In()] int pVal);
        
        /// <summary>
        /// An integer per attribute index, read here and written by set_Values under the same
        /// DispId 13.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_Values([In()] int Index);
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_Values(
                    [In()] int Index, 
                    [In()] int pVal);
        
        /// <summary>
        /// Adds a named attribute and returns an int. AdsType is optional: omitting it sends
        /// aeADSTYPE_CASE_IGNORE_STRING, which is 3 per the enum.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int AddAttribute(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string Name, 
                    [In()] aeADSTYPEENUM AdsType = aeADSTYPEENUM.aeADSTYPE_CASE_IGNORE_STRING);
        
        /// <summary>
        /// Both indexes are required here; unlike get_Value, ValueIndex has no default.
        /// </summary>
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemoveValue(
                    [In()] int AttributeIndex, 
                    [In()] int ValueIndex);
        
        /// <summary>
        /// Dispatched as DispId 17 with no arguments.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Clear();
        
        /// <summary>
        /// Reads the name at an attribute index; set_AttributeName renames it. AttributeIndex maps
        /// the other way, from name to index.
        /// </summary>
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_AttributeName([In()] int AttributeIndex);
        
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_AttributeName(
                    [In()] int AttributeIndex, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string pVal);
        
        /// <summary>
        /// Reads a value as a BSTR instead of a VARIANT, using the same attribute and value indexes
        /// as get_Value. ValueIndex again defaults to 0.
        /// </summary>
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_ValueBin(
                    [In()] int AttributeIndex, 
                    [In()] [Optional()] [DefaultParameterValue(0)] int ValueIndex);
        
        /// <summary>
        /// Writes a value from a BSTR; pVal is the last parameter even though ValueIndex before it
        /// is optional.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_ValueBin(
                    [In()] int AttributeIndex, 
                    [In()] [Optional()] [DefaultParameterValue(0)] int ValueIndex, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string pVal);
    }
}
