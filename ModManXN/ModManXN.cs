/*
 * Declares the managed view of a COM model component: enums for build options and symbol kinds, a
 * dispatch event interface with its delegates and sink, and the interfaces reached from the root
 * object. IXModMan is the entry point: its properties hand out ModFile, ModInfo, ClsInfo, GenInfo,
 * SimInfo and FitInfo, and its methods load classes and a model, build it, simulate and optimize.
 * Handlers added to the IXModManEvents_Event events on an XModMan are routed through
 * IXModManEvents_EventProvider, which advises one IXModManEvents_SinkHelper per handler. The
 * component then calls that sink's IXModManEvents methods, which forward to the handler. Lookups
 * return late-bound objects that callers cast, for example Symbols to IXSymbol and FitInfo to
 * IXFitInfo.
 */
namespace ModManXN
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>Calculation mode of BuildModel</summary>
	[Guid("6B75B43A-0D3D-41BE-BB85-0779A88D0607")]
	public enum TCalcMode
	{
		/// <summary>
		/// The only member, with value 0; adding a member in front of it would change the number
		/// sent to BuildModel.
		/// </summary>
		cmDefault
	};

	/// <summary>Build command</summary>
	[Guid("3C181DD0-692A-4BAA-9C09-C831BE6A70F4")]
	public enum TCommand
	{
		/// <summary>
		/// The only member, with value 0, so the command passed to BuildModel is always this one.
		/// </summary>
		cmd_All
	};

	/// <summary>Symbol types</summary>
	[Guid("373E6414-CCFF-4486-8064-575BEA6E0E74")]
	public enum TSymType
	{
		/// <summary>Any type, in a symbol lookup</summary>
		stNone,
		/// <summary>Parameter</summary>
		stPar,
		/// <summary>Variable named in the observation matrix</summary>
		stData,
		/// <summary>Any type, in an observation lookup</summary>
		stAny,
		/// <summary>Variable without observations</summary>
		stVar
	};

	//
	//	Event interfaces

	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	[TypeLibType(4096)]
	[Guid("0075B9AB-AC77-4E4B-8575-A9D6F8EF8B18")]
	public interface IXModManEvents
	{
		/// <summary>
		/// The component calls the sink through IDispatch by these DispIds, not by method order, so
		/// each must match the component's event interface; PreserveSig keeps the signature as
		/// declared, without HRESULT translation.
		/// </summary>
		[DispIdAttribute(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void McsOutput([In, MarshalAs(UnmanagedType.BStr)] string Msg);
		/// <summary>
		/// Break is passed by reference so a handler can set it to true to stop the fit; the tests
		/// then see no FitOutput, Nit 0 and E.L1 still at 0.5.
		/// </summary>
		[DispIdAttribute(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void FitControl([In, Out] ref bool Break);
		[DispIdAttribute(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void PreFitOutput();
		[DispIdAttribute(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void FitOutput();
		/// <summary>
		/// Setting Break stops the simulation. In the tests, a handler that breaks on its third
		/// call leaves Tsim at 4 instead of 24, which fits output points at 0, 2 and 4 h.
		/// </summary>
		[DispIdAttribute(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SimOutput([In] int OutIndex, [In] int OutType, [In, Out] ref bool Break);
	};

	//
	//	Event delegates

	[ComVisibleAttribute(false)]
	public delegate void IXModManEvents_McsOutputEventHandler([In, MarshalAs(UnmanagedType.BStr)] string Msg);

	[ComVisibleAttribute(false)]
	public delegate void IXModManEvents_FitControlEventHandler([In, Out] ref bool Break);

	[ComVisibleAttribute(false)]
	public delegate void IXModManEvents_PreFitOutputEventHandler();

	[ComVisibleAttribute(false)]
	public delegate void IXModManEvents_FitOutputEventHandler();

	[ComVisibleAttribute(false)]
	public delegate void IXModManEvents_SimOutputEventHandler([In] int OutIndex, [In] int OutType, [In, Out] ref bool Break);

	/// <summary>
	/// ComEventInterface ties this event interface to the source interface IXModManEvents and to
	/// the provider class that implements add and remove, so subscribing to one of these events
	/// goes through that provider and its sinks.
	/// </summary>
	[ComEventInterface(typeof(IXModManEvents), typeof(IXModManEvents_EventProvider))]
	[TypeLibType(16)]
	[ComVisible(false)]
	public interface IXModManEvents_Event
	{
		event IXModManEvents_McsOutputEventHandler McsOutput;
		event IXModManEvents_FitControlEventHandler FitControl;
		event IXModManEvents_PreFitOutputEventHandler PreFitOutput;
		event IXModManEvents_FitOutputEventHandler FitOutput;
		event IXModManEvents_SimOutputEventHandler SimOutput;
	};

	/// <summary>
	/// The sink of one handler: the provider advises it and sets the delegate of the event it
	/// was added for.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class IXModManEvents_SinkHelper: IXModManEvents
	{
		/// <summary>
		/// Cookie that the connection point's Advise returns for this sink; the provider passes it
		/// to Unadvise to detach exactly this sink.
		/// </summary>
		public int m_dwCookie;
		/// <summary>
		/// Only the delegate of the event the handler was added for is set. The others stay null,
		/// so the sink ignores calls for those events.
		/// </summary>
		public IXModManEvents_McsOutputEventHandler m_McsOutputDelegate;
		public IXModManEvents_FitControlEventHandler m_FitControlDelegate;
		public IXModManEvents_PreFitOutputEventHandler m_PreFitOutputDelegate;
		public IXModManEvents_FitOutputEventHandler m_FitOutputDelegate;
		public IXModManEvents_SimOutputEventHandler m_SimOutputDelegate;
		/// <summary>
		/// The component calls each sink method through IDispatch; the method forwards its
		/// arguments to the matching delegate and does nothing when that delegate is null.
		/// </summary>
		public void McsOutput([In, MarshalAs(UnmanagedType.BStr)] string Msg)
		{
			if (m_McsOutputDelegate != null) {
				m_McsOutputDelegate(Msg); return;
			}
		}
		/// <summary>
		/// Passing Break on by ref lets the handler's change reach the component.
		/// </summary>
		public void FitControl([In, Out] ref bool Break)
		{
			if (m_FitControlDelegate != null) {
				m_FitControlDelegate(ref Break); return;
			}
		}
		public void PreFitOutput()
		{
			if (m_PreFitOutputDelegate != null) {
				m_PreFitOutputDelegate(); return;
			}
		}
		public void FitOutput()
		{
			if (m_FitOutputDelegate != null) {
				m_FitOutputDelegate(); return;
			}
		}
		public void SimOutput([In] int OutIndex, [In] int OutType, [In, Out] ref bool Break)
		{
			if (m_SimOutputDelegate != null) {
				m_SimOutputDelegate(OutIndex, OutType, ref Break); return;
			}
		}
		/// <summary>
		/// Internal, so sinks are created only within this assembly; the cookie stays 0 until
		/// Advise assigns one.
		/// </summary>
		internal IXModManEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_McsOutputDelegate = null;
			m_FitControlDelegate = null;
			m_PreFitOutputDelegate = null;
			m_FitOutputDelegate = null;
			m_SimOutputDelegate = null;
		}
	}

	//
	//	Interface: IXModMan

	[Guid("08C5D73F-E24D-4A76-B833-78CD1D29D689")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXModMan
	{
		/// <summary>
		/// These are the dispatch numbers the component's type library expects: properties use 1 to
		/// 6 and methods 10 to 14.
		/// </summary>
		[DispId(1)]
		IXModFile ModFile { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(2)]
		IXModInfo ModInfo { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(3)]
		IXClsInfo ClsInfo { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(4)]
		IXGenInfo GenInfo { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(5)]
		IXSimInfo SimInfo { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		/// <summary>
		/// Typed only as IDispatch; the tests cast it to IXFitInfo to reach FitData.
		/// </summary>
		[DispId(6)]
		object FitInfo { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		void LoadClasses([In, MarshalAs(UnmanagedType.BStr)] string FileName);
		[DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
		void LoadModel([In, MarshalAs(UnmanagedType.BStr)] string FileName);
		/// <summary>
		/// Both enums have a single member, so the only possible call is
		/// BuildModel(TCalcMode.cmDefault, TCommand.cmd_All).
		/// </summary>
		[DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
		void BuildModel([In] TCalcMode CalcMode, [In] TCommand Command);
		[DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
		void Simulate();
		[DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
		void Optimize();
	};

	/// <summary>
	/// Shares IXModMan's GUID and names XModManClass as its coclass, so this type joins the methods
	/// with the IXModManEvents_Event events; the tests subscribe with += and -= on an XModManClass.
	/// </summary>
	[ComImport]
	[Guid("08C5D73F-E24D-4A76-B833-78CD1D29D689")]
	[CoClass(typeof(XModManClass))]
	public interface XModMan : IXModMan, IXModManEvents_Event
	{
	};

	//
	//	Interface: IXModFile

	[Guid("AA2EA1C8-84F6-435E-8130-B77F3663F4D6")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXModFile
	{
		/// <summary>
		/// Appends Value as a line of the section of the model held in memory.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void WriteString([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident, [In, MarshalAs(UnmanagedType.BStr)] string Value);
	};

	//
	//	Interface: IXModInfo

	[Guid("0E6607FE-5CB1-42C7-BD9C-19CB9EFFFA82")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXModInfo
	{
		[DispId(1)]
		int Npar { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(2)]
		int Nmod { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(3)]
		int NYobs { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(4)]
		int Ndat { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
		/// <summary>
		/// In the tests this is 24 after a full run of A01a.mod and 4 when a SimOutput handler
		/// broke on its third call.
		/// </summary>
		[DispId(5)]
		double Tsim { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; }
		/// <summary>
		/// Index is a full name with Owner "", a short name with Owner an object name, a sub-index
		/// with Owner an object index, or a global index of that symbol type with Owner "".
		/// </summary>
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Symbols([In] TSymType SymType, [In, MarshalAs(UnmanagedType.Struct)] object Index, [In, MarshalAs(UnmanagedType.Struct)] object Owner);
		/// <summary>
		/// Index is marshalled as a VARIANT, so either a string or an integer can be passed.
		/// </summary>
		[DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object SubModels([In, MarshalAs(UnmanagedType.Struct)] object Index);
		/// <summary>
		/// The tests print these values as a square matrix over the parameters, with 1 on the
		/// diagonal and 0 off the diagonal in a fixed parameter's row.
		/// </summary>
		[DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Correlations([In] int Index1, [In] int Index2);
		/// <summary>
		/// Walks the observations in time order; ObjIndex and SymIndex of -1 take every object
		/// and every symbol.
		/// </summary>
		[DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Observations([In] int Index, [In] TSymType SymType, [In] int ObjIndex, [In] int SymIndex);
	};

	//
	//	Interface: IXClsInfo

	[Guid("64EFCE2E-678C-4149-9B3E-3C6AB457E218")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXClsInfo
	{
		[DispId(1)]
		int Ncls { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(2)]
		double LoadTime { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object SubModels([In, MarshalAs(UnmanagedType.Struct)] object Index);
		/// <summary>
		/// Takes the same Index/Owner forms as IXModInfo.Symbols; the class test resolves k01 of
		/// TAbsorption through seven of them.
		/// </summary>
		[DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Symbols([In] TSymType SymType, [In, MarshalAs(UnmanagedType.Struct)] object Index, [In, MarshalAs(UnmanagedType.Struct)] object Owner);
	};

	//
	//	Interface: IXGenInfo

	[Guid("BF295D8F-7F7E-4C37-A489-D769A798C382")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXGenInfo
	{
		[DispId(1)]
		double BuildTime { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
	};

	//
	//	Interface: IXSimInfo

	[Guid("67A530C0-DC79-4148-8FE1-1A7C29ADCFB4")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXSimInfo
	{
		[DispId(1)]
		double CPUtime { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
	};

	//
	//	Interface: IXFitInfo

	[Guid("0A5B5040-CE0B-4AD3-8FAF-B17C2F611A98")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXFitInfo
	{
		/// <summary>
		/// Reached by casting IXModMan.FitInfo, which is declared as a plain object, to IXFitInfo.
		/// </summary>
		[DispId(1)]
		IXFitData FitData { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	};

	//
	//	Interface: IXFitData

	[Guid("45DB916B-FAC0-49F8-BBD9-1D3FE2031896")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXFitData
	{
		/// <summary>
		/// Stays 0 when FitControl breaks before the first iteration; the events test sees it rise
		/// by one with each FitOutput.
		/// </summary>
		[DispId(1)]
		int Nit { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
		/// <summary>
		/// The DynaModel test shows this is the unweighted sum of squared residuals at the fitted
		/// values, equal to a recomputation to six decimals; the events test requires it never to
		/// rise between iterations.
		/// </summary>
		[DispId(2)]
		double Sosq { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(3)]
		double CPUtime { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
	};

	//
	//	Interface: IXSubModel

	[Guid("B094101C-4BDA-4321-A6C4-3E820D46F5AE")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXSubModel
	{
		[DispId(1)]
		string ClsName { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(2)]
		string ObjName { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(3)]
		int Npar { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(4)]
		int ClsIndex { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(5)]
		int ObjIndex { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; }
		/// <summary>
		/// Index is a short name, or a sub-index among the symbols of that type.
		/// </summary>
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Symbols([In] TSymType SymType, [In, MarshalAs(UnmanagedType.Struct)] object Index);
	};

	//
	//	Interface: IXSymbol

	[Guid("B6AC23E6-B835-4D82-AFB8-8BD24D987085")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXSymbol
	{
		[DispId(1)]
		string Name { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(2)]
		string NameFull { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		/// <summary>
		/// The symbol's current value; after a fit that was stopped at once, E.L1 still reads its
		/// starting 0.5.
		/// </summary>
		[DispId(3)]
		double Value { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(4)]
		double Vse { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(5)]
		int SubIndex { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(6)]
		int ModIndex { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(7)]
		int Nobs { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] get; }
		/// <summary>
		/// Walks one symbol's observations by Index. The tests list A.C1 and B.C1 this way and
		/// compare them with the merged list from IXModInfo.Observations.
		/// </summary>
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Observations([In] int Index);
	};

	//
	//	Interface: IXCorrelation

	[Guid("3D29D238-77BB-4845-BAD8-C5718F984E21")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXCorrelation
	{
		[DispId(1)]
		double Value { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
	};

	//
	//	Interface: IXObservation

	[Guid("C31C4B41-5F70-48BF-AE57-CEE7554C80E6")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXObservation
	{
		/// <summary>
		/// The tests print DTime, Value and Pred as the Time, Obs and Pred columns of one
		/// observation.
		/// </summary>
		[DispId(1)]
		double DTime { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(2)]
		double Value { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(3)]
		double Pred { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
	};
}
