/*
 * Declares wrappers for COM classes in a native library, so managed code can create them with new
 * and call their members without writing any method bodies. Each class carries ComImport and a
 * Guid, and each method is an extern InternalCall that the runtime forwards to the native object
 * through the interfaces the class lists. Strings cross as BSTRs, object parameters as VARIANTs,
 * and object results marked IDispatch come back as late-bound objects. Collection classes support
 * foreach through DispId -4, event classes connect managed handlers to the COM source interfaces
 * they name, and the two enums supply integer codes to the native side.
 */
namespace AUTILSLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Collections;
    using System.Reflection;
    
    /// <summary>
    /// Attribute object holding a name, a data string and an indexed list of values. Creating it
    /// with new looks up the COM class by this Guid, so the Guid must match a registered class or
    /// construction fails.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("C55BCC99-0107-4543-A4F4-0804E850568E")]
    public class aeAttributeClass : IaeAttribute, aeAttribute, System.Collections.IEnumerable
    {
        /// <summary>
        /// get_Value and set_Value share DispId 0, so together they form the default indexed Value
        /// property; Index goes straight to the native object, which does any range checking.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Value([In] int Index);
        /// <summary>
        /// pVal is passed by reference as a VARIANT, so the caller must supply a variable rather
        /// than a literal.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0)]
        public virtual extern void set_Value([In] int Index, [In, MarshalAs(UnmanagedType.Struct)] ref object pVal);
        /// <summary>
        /// DispId -4 is the standard new-enumerator id; the custom marshaler wraps the returned COM
        /// enumerator in a managed IEnumerator, which lets foreach run over the object through
        /// IEnumerable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void Remove([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void Clear();
        /// <summary>
        /// Val is passed by ref as a VARIANT, so even a constant has to be placed in a local
        /// variable first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void add([In, MarshalAs(UnmanagedType.Struct)] ref object Val);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void resize([In] int Val);
        /// <summary>
        /// Name here and Data below are get/set pairs on one DispId each (6 and 9); both setters
        /// take the string by ref and marshal it as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Name();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(6)]
        public virtual extern void set_Name([In, MarshalAs(UnmanagedType.BStr)] ref string pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Data();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(9)]
        public virtual extern void set_Data([In, MarshalAs(UnmanagedType.BStr)] ref string pVal);
        /// <summary>
        /// The three binary getters (DispIds 12 to 14) take the same kind of value Index as
        /// get_Value; this one returns a BSTR, and the next two return a SAFEARRAY as System.Array,
        /// with the element type set by the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_RawBinaryAsString([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(13)]
        public virtual extern System.Array get_BinaryAsSafeArray([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(14)]
        public virtual extern System.Array get_RawBinaryAsSafeArray([In] int Index);
    }
    
    /// <summary>
    /// Integer codes passed as Direction to aeDataConvertorClass.convert. The values are explicit,
    /// so they must keep the numbers the native converter expects and must not be renumbered.
    /// </summary>
    public enum aeDATA_CONVERSION
    {
        aeBinToHex = 1,
        aeHexToBin = 2,
        aeLdapStrToBin = 3,
        aeBinToLdapStr = 4,
        aeBinToLdapFilter = 5,
        aeBinToBase64 = 6,
        aeBase64ToBin = 7,
        aeStringSDToSD = 8,
        aeSDToStringSD = 9,
    }
    
    /// <summary>
    /// Converter whose members take all their input as parameters and return results as BSTRs,
    /// booleans or out parameters.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("22FD326A-AB7B-42F3-99F2-9B24085CDD02")]
    public class aeDataConvertorClass : IaeDataConvertor, aeDataConvertor
    {
        /// <summary>
        /// Sends the aeDATA_CONVERSION code and SourceString to the native converter and returns
        /// the converted BSTR; SourceString is passed by ref, so it must be a variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string convert([In] aeDATA_CONVERSION Direction, [In, MarshalAs(UnmanagedType.BStr)] ref string SourceString);
        /// <summary>
        /// FormatType is 0 when omitted. argv is read and written back as an object array, while
        /// BinaryData is output only, so nothing is passed in for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern bool printf([In, Optional, DefaultParameterValue((int)0x0)] int FormatType, [In, MarshalAs(UnmanagedType.BStr)] ref string FormatString, [MarshalAs(UnmanagedType.BStr)] out string BinaryData, [In, Out] ref object[] argv);
        /// <summary>
        /// Mirror of printf: BinaryData goes in by ref and argv is output only, returned as a
        /// System.Array built by the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern bool scanf([In, Optional, DefaultParameterValue((int)0x0)] int FormatType, [In, MarshalAs(UnmanagedType.BStr)] ref string FormatString, [In, MarshalAs(UnmanagedType.BStr)] ref string BinaryData, out System.Array argv);
    }
    
    /// <summary>
    /// Entry object holding a name, a data string and a collection of attributes that can be
    /// reached by name or index and enumerated with foreach.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8B64AF8D-8740-4F71-9407-EF2A64F5721A")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class aeEntryClass : IaeEntry, aeEntry, System.Collections.IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void Remove([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void Clear();
        /// <summary>
        /// Adds an attribute by name and returns it as an IDispatch object; ValuesCount is 1 when
        /// omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object add([In, MarshalAs(UnmanagedType.BStr)] ref string AttributeName, [In] int ValuesCount = (int)0x1);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void removeA([In, MarshalAs(UnmanagedType.BStr)] ref string AttributeName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Name();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(6)]
        public virtual extern void set_Name([In, MarshalAs(UnmanagedType.BStr)] ref string pVal);
        /// <summary>
        /// get_AttributeA and set_AttributeA share DispId 8, forming a property indexed by
        /// attribute name; the name goes by ref, and the setter passes pVal by value as an
        /// IDispatch pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object get_AttributeA([In, MarshalAs(UnmanagedType.BStr)] ref string AttributeName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(8)]
        public virtual extern void set_AttributeA([In, MarshalAs(UnmanagedType.BStr)] ref string AttributeName, [In, MarshalAs(UnmanagedType.IDispatch)] object pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Data();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(9)]
        public virtual extern void set_Data([In, MarshalAs(UnmanagedType.BStr)] ref string pVal);
        /// <summary>
        /// findAttribute maps a name to an int, and get_AttributeName maps an int back to a name;
        /// what comes back for an unknown name or index is decided natively.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern int findAttribute([In, MarshalAs(UnmanagedType.BStr)] ref string AttributeName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AttributeName([In] int Index);
        /// <summary>
        /// Hands an existing attribute object over as IDispatch and returns the native bool result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern bool AddSetAttribute([In, MarshalAs(UnmanagedType.IDispatch)] object pAttribute);
    }
    
    /// <summary>
    /// ComSourceInterfaces names the event source interface; the double null ends the list of
    /// names, as the attribute's string format requires.
    /// </summary>
    [ComImport]
    [ComSourceInterfaces("AUTILSLib._IaeEventCollectionEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("CAB62B76-9A1A-4F3B-9DDA-94F3B04CB2DA")]
    public class aeEventCollectionClass : IaeEventCollection, aeEventCollection, _IaeEventCollectionEvents_Event, System.Collections.IEnumerable
    {
        /// <summary>
        /// These events are extern: adding a handler makes the runtime connect a sink to the native
        /// object's connection point, and removing the last handler disconnects it.
        /// </summary>
        public virtual extern event _IaeEventCollectionEvents_OnNextEventHandler OnNext;
        public virtual extern event _IaeEventCollectionEvents_OnResetEventHandler OnReset;
        public virtual extern event _IaeEventCollectionEvents_OnSkipEventHandler OnSkip;
        public virtual extern event _IaeEventCollectionEvents_OnCloneEventHandler OnClone;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    
    [ComImport]
    [Guid("1513DB53-3D64-46D5-9671-B115160B8DE5")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("AUTILSLib._IALogEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class aeLogClass : IALog, aeLog, _IALogEvents_Event
    {
        public virtual extern event _IALogEvents_OnErrorEventHandler OnError;
        /// <summary>
        /// Arguments go in the order System, Source, Severity, Error, Description; GetLastError
        /// returns the same five fields in the same order through out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void LogError([In, MarshalAs(UnmanagedType.BStr)] string System, [In, MarshalAs(UnmanagedType.BStr)] string Source, [In] int Severity, [In] int Error, [In, MarshalAs(UnmanagedType.BStr)] string Description);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void GetLastError([MarshalAs(UnmanagedType.BStr)] out string System, [MarshalAs(UnmanagedType.BStr)] out string Source, out int Severity, out int Error, [MarshalAs(UnmanagedType.BStr)] out string Description);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Tag();
        /// <summary>
        /// Tag has three accessors on DispId 11: get_Tag reads it, let_Tag writes the VARIANT by
        /// value and set_Tag writes it by ref; the native object decides how the two writes differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(11)]
        public virtual extern void let_Tag([In, MarshalAs(UnmanagedType.Struct)] object pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(11)]
        public virtual extern void set_Tag([In, MarshalAs(UnmanagedType.Struct)] ref object pVal);
        /// <summary>
        /// bDelSrcFile is true when omitted, so callers who want false must pass it explicitly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern bool LogCat([In, MarshalAs(UnmanagedType.BStr)] string strSrcFile, [In] bool bDelSrcFile = true);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern bool LogStr([In, MarshalAs(UnmanagedType.BStr)] string strStr);
    }
    
    /// <summary>
    /// String map keyed by BSTR names. DefaultMember marks Item, whose accessors use DispId 0, as
    /// the default member for late-bound callers.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [DefaultMember("Item")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("091B651B-3917-4F78-B58D-21F91A41F3EF")]
    public class aeStrMapClass : IAStrMap, aeStrMap, System.Collections.IEnumerable
    {
        /// <summary>
        /// Item is a VARIANT property keyed by name; let_Item writes by value and set_Item by ref,
        /// and both share DispId 0 with get_Item.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Item([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0)]
        public virtual extern void let_Item([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] object pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0)]
        public virtual extern void set_Item([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void Remove([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void Clear();
        /// <summary>
        /// AddFrom takes another map as an IDispatch object, and Clone returns its result as
        /// IDispatch, so typed use needs a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void AddFrom([In, MarshalAs(UnmanagedType.IDispatch)] object StringMap);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Clone();
    }
    
    /// <summary>
    /// Two explicit integer codes; their numbers are what cross to the native side, so they must
    /// stay unchanged.
    /// </summary>
    public enum ae_ATTRIBUTE_DATA_TYPE
    {
        ae_LDAP_BINARY_ATTRIBUTE = 0,
        ae_LDAP_STRING_ATTRIBUTE = 1,
    }
}
