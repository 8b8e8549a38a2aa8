/*
 * Declares managed wrappers for COM classes from a type library, so .NET code can create and call
 * each coclass as an ordinary object. Each class carries the Guid of its coclass and is marked
 * ComImport, so constructing it asks COM to create that object. Its extern members have no managed
 * body: the runtime forwards each call to the matching member of the COM object. The DispId on
 * each member is the dispatch ID a late-bound caller uses, so the numbers identify members, not
 * the order they are declared in. Some methods return further wrapped COM objects, typed as
 * XRegimen or XParameter.
 */
namespace DosManXN
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None means no extra class interface is generated, so callers reach
    /// members through XDatabase and IXDatabase. TypeLibType(2) is the FCanCreate flag, which marks
    /// the coclass as creatable with new. The Guid must match a registered class ID, or creation
    /// throws a COMException.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(2), Guid("C41B4D65-DBC3-4B62-AF8B-5C81A83C783F"), ComImport]
    public class XDatabaseClass : XDatabase, IXDatabase
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void Fetch();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        public virtual extern void Extract();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        public virtual extern int GetID([MarshalAs(UnmanagedType.BStr)] [In] string Str, [In] TXQueryOption Option);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        public virtual extern void Load();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void EnumList([In] TXQueryOption Option);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void SaveList([In] TXQueryOption Option);
    }

    /// <summary>
    /// The ComSourceInterfaces string names the event interface and ends in the double null that
    /// the attribute's list format needs. Together with IXDosManEvents_Event, it lets handlers
    /// attached to the .NET events receive the object's connection-point callbacks.
    /// </summary>
    [Guid("B077F0FE-7B61-4C82-ADAB-1137F540C8E4"), TypeLibType(2), ComImport, ComSourceInterfaces("DosManXN.IXDosManEvents\0\0"), ClassInterface(ClassInterfaceType.None)]
    public class XDosManClass : XDosMan, IXDosMan, IXDosManEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void Reset();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CalcParms();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void Load([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Save([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double NormCLcr();
    }

    [TypeLibType(2), ClassInterface(ClassInterfaceType.None), ComImport, Guid("9E0A4DC5-9EAD-4F88-8B58-AEAAA1EE2BFB")]
    public class XDosageClass : XDosage, IXDosage
    {
        /// <summary>
        /// Several methods here take TXRegType arguments, which are passed as their integer values.
        /// CopyReg takes two of them, a source and a destination.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern void CalcNumDos([In] TXRegType RegType);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool TestReg([In] TXRegType RegType, [In] double PercOverCmax, [In] double PercUnderCmin);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void CalcPracDos([In] TXRegType RegType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void Simulate([In] TXRegType RegType);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Generate([In] TXRegType RegType, [In] TXGenType GenType);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double Conc([In] TXRegType RegType, [In] double Tabs);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyReg([In] TXRegType Src, [In] TXRegType Dst);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        public virtual extern void CalcDos([In] bool Reset);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CalcProf([In] TXRegType RegType);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CalcUnits();
        /// <summary>
        /// The return attribute makes the returned pointer arrive as an XRegimen runtime-callable
        /// wrapper. Its COM reference is released when the wrapper is collected, or earlier through
        /// Marshal.ReleaseComObject.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern XRegimen Regimen([In] TXRegType RegType);
    }

    [ClassInterface(ClassInterfaceType.None), TypeLibType(2), Guid("B0CF5116-ED48-427A-AC57-404CE6628FA5"), ComImport]
    public class XDrugClass : XDrug, IXDrug
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CalcParms();
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Reset();
    }

    [Guid("4BE5E57D-C1E3-4327-AA9C-B5B11FB2798E"), TypeLibType(2), ClassInterface(ClassInterfaceType.None), ComImport]
    public class XDrugConsParmClass : XDrugConsParm, IXDrugConsParm
    {
        /// <summary>
        /// get_Parm is the getter of an indexed Parm property, and the TXConsParmIndex argument
        /// selects the value that is read. No setter is declared, so the property is read-only
        /// through this class.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double get_Parm([In] TXConsParmIndex ParmIndex);
    }

    [ClassInterface(ClassInterfaceType.None), TypeLibType(2), Guid("CDBC2BE9-E84F-46F1-84BF-7DD6A6E63F72"), ComImport]
    public class XDrugParmInfoClass : XDrugParmInfo, IXDrugParmInfo
    {
        /// <summary>
        /// Parm returns an object instead of a number. The enum index chooses it, and the result
        /// arrives as a wrapped XParameter interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern XParameter Parm([In] TXParmIndex ParmIndex);
    }

    [TypeLibType(2), ClassInterface(ClassInterfaceType.None), Guid("B64465F9-4C46-4918-B077-EEE8DF956EAF"), ComImport]
    public class XNEPharmInfoClass : XNEPharmInfo, IXNEPharmInfo
    {
        /// <summary>
        /// Follows the same pattern as XDrugParmInfoClass.Parm, but it is indexed by TXNEParmIndex,
        /// so the two index enums cannot stand in for each other.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern XParameter Parm([In] TXNEParmIndex ParmIndex);
    }

    [ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(2), Guid("842FC8D6-C814-4DC3-BF74-89197CEA7E94")]
    public class XPatientClass : XPatient, IXPatient
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void CalcParms();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void Reset();
    }

    [TypeLibType(2), Guid("FEA5303E-777D-4FDE-9111-04D73C07F9B1"), ClassInterface(ClassInterfaceType.None), ComImport]
    public class XSettingsClass : XSettings, IXSettings
    {
        /// <summary>
        /// TimeUnits is indexed by a plain int that managed code never range-checks. Any
        /// out-of-range Index reaches the COM object as it is, and a failure there surfaces as a
        /// COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        public virtual extern double get_TimeUnits([In] int Index);
        /// <summary>
        /// This setter shares DispId 17 with the getter above: both halves of one indexed
        /// TimeUnits property share a single dispatch ID.
        /// </summary>
        [DispId(17), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_TimeUnits([In] int Index, [In] double Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void ClearDoseUnits();
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearTimeUnits();
        /// <summary>
        /// DoseCombi is also indexed by an unchecked int, so the same bounds rule applies as for
        /// TimeUnits.
        /// </summary>
        [DispId(18), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double get_DoseCombi([In] int Index);
        /// <summary>
        /// This setter shares DispId 18 with get_DoseCombi, so the pair forms one indexed
        /// DoseCombi property; changing one ID without the other splits it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        public virtual extern void set_DoseCombi([In] int Index, [In] double Value);
    }
}
