namespace DosManXN
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>Индексы консолидированных параметров</summary>
	[Guid("C0427ADB-6DB2-415A-AAE6-EACBD442DFDA")]
	public enum TXConsParmIndex
	{
		/// <summary>Клиренс препарата</summary>
		CPAR_CL,
		/// <summary>Центральный объем</summary>
		CPAR_V,
		/// <summary>
		/// Takes the value 2 in declaration order; the indices of the values below depend on this
		/// position.
		/// </summary>
		CPAR_Vb,
		/// <summary>Объем распределения</summary>
		CPAR_Vss,
		/// <summary>Фракция препарата, выделяемая почками</summary>
		CPAR_fe,
		/// <summary>Период полувыведения (первая фаза)</summary>
		CPAR_th1,
		/// <summary>Период полувыведения (вторая фаза)</summary>
		CPAR_th2,
		/// <summary>Период полувыведения (третья фаза)</summary>
		CPAR_th3,
		/// <summary>Количество консолидированных параметров</summary>
		CPAR_COUNT
	};

	/// <summary>Практический расчет дозы</summary>
	[Guid("859F983F-F49E-4614-B2DA-F79C6948A16D")]
	public enum TXDLPract
	{
		/// <summary>Безопасный расчет с точки зрения достижения терапевтических доз</summary>
		DL_PRACT_SAFE,
		/// <summary>Оптимальный с точки соотношения "польза-риск"</summary>
		DL_PRACT_OPT
	};

	/// <summary>Расчет дозы из целевой концентрации</summary>
	[Guid("D9504E53-72A3-444D-ABDE-D8A1A79BEBEE")]
	public enum TXDLTarget
	{
		/// <summary>Автоматический выбор</summary>
		DL_TARGET_AUTO,
		/// <summary>Верхний порог терапевтической концентрации</summary>
		DL_TARGET_MAX,
		/// <summary>Нижний порог терапевтической концентрации</summary>
		DL_TARGET_MIN
	};

	/// <summary>Способ задания целевой концентрации</summary>
	[Guid("CAF6AD6D-1F14-41A9-9414-B7AA5C399ACD")]
	public enum TXDMTarget
	{
		/// <summary>Минимальная и максимальная концентрации</summary>
		DM_TARGET_MIN_MAX,
		/// <summary>Целевое значение концентрации</summary>
		DM_TARGET_AVERAGE
	};

	/// <summary>Состояние результата расчета</summary>
	[Guid("C89C0A43-D23D-43DB-B290-0C3E61F5337A")]
	public enum TXDatState
	{
		/// <summary>OK</summary>
		DAT_OK,
		/// <summary>Error</summary>
		DAT_NOK
	};

	/// <summary>Тип файла для сохранения результатов DosMan</summary>
	[Guid("E750D4EE-8014-4C32-B362-27BEBCBC0844")]
	public enum TXFileType
	{
		/// <summary>CSV</summary>
		FILE_CSV,
		/// <summary>XML</summary>
		FILE_XML,
		/// <summary>ADTG</summary>
		FILE_ADTG
	};

	/// <summary>Тип генерируемой функции</summary>
	[Guid("01F54D16-58DC-4EF3-A097-397A42A553E4")]
	public enum TXGenType
	{
		/// <summary>первообразная фармакокинетическая функция</summary>
		FUNC_PRI,
		/// <summary>производная функции</summary>
		FUNC_DER,
		/// <summary>первообразная производной</summary>
		FUNC_INT
	};

	/// <summary>Индексы параметров NE</summary>
	[Guid("4ACF36C0-2428-43F6-A774-5337D9BEF85D")]
	public enum TXNEParmIndex
	{
		/// <summary>Биодоступность</summary>
		NPAR_Fabs,
		/// <summary>Общий объем</summary>
		NPAR_Vd,
		/// <summary>Скоррект. общий объем</summary>
		NPAR_VdF,
		/// <summary>Объем распределения</summary>
		NPAR_Vss,
		/// <summary>Скоррект. объем распределения</summary>
		NPAR_VssF,
		/// <summary>Клиренс препарата</summary>
		NPAR_CLtot,
		/// <summary>Скоррект. клиренс препарата</summary>
		NPAR_CLtotF,
		/// <summary>Ренальный клиренс</summary>
		NPAR_CLrenal,
		/// <summary>Фракция препарата, выделяемая почками</summary>
		NPAR_RenFR,
		/// <summary>Константа скорости выведения препарата</summary>
		NPAR_ke,
		/// <summary>Константа скорости поглощения препарата</summary>
		NPAR_kabs,
		/// <summary>Период полувыведения в фазе выведения</summary>
		NPAR_TkinH,
		/// <summary>Период полувыведения в фазе поглощения</summary>
		NPAR_TabsH,
		/// <summary>Константа Михаэлиса</summary>
		NPAR_Km,
		/// <summary>Емкость процесса метаболизма препарата</summary>
		NPAR_Vmax,
		/// <summary>Количество параметров</summary>
		NPAR_COUNT
	};

	/// <summary>Типы нормализации параметров</summary>
	[Guid("7D90652F-9AAF-4A4C-B06F-6ABB81429BA8")]
	public enum TXNormType
	{
		/// <summary>Нормировка не проводилась</summary>
		NORM_NONE,
		/// <summary>Фактическая площадь поверхности тела</summary>
		NORM_BSA,
		/// <summary>Нормировка по BSA</summary>
		NORM_BSA_STD,
		/// <summary>Фактический индекс массы тела</summary>
		NORM_BMI,
		/// <summary>Нормировка по BMI</summary>
		NORM_BMI_STD,
		/// <summary>Фактическая масса тела</summary>
		NORM_BW,
		/// <summary>Нормировка по массе тела</summary>
		NORM_BW_STD,
		/// <summary>Фактическая безжировая масса тела</summary>
		NORM_LBM,
		/// <summary>Нормировка по безжировой массе тела</summary>
		NORM_LBM_STD,
		/// <summary>Фактическая безжировая масса тела (скорректированная)</summary>
		NORM_LBMC,
		/// <summary>Нормировка по безжировой массе тела (скорректированной)</summary>
		NORM_LBMC_STD,
		/// <summary>Фактический клиренс креатинина</summary>
		NORM_CLCR,
		/// <summary>Нормировка клиренс креатинина</summary>
		NORM_CLCR_STD
	};

	/// <summary>Режим обработки моделей</summary>
	[Guid("52E214A4-9423-40DB-8553-8AE4E7B05F31")]
	public enum TXOpMode
	{
		/// <summary>Обычный</summary>
		MODE_NORMAL,
		/// <summary>Без масштабирования</summary>
		MODE_NOSCALE,
		/// <summary>Не использовать информацию о концентрациях</summary>
		MODE_NOCURVE,
		/// <summary>Не применять дозы</summary>
		MODE_NODOSE
	};

	/// <summary>Индексы параметров</summary>
	[Guid("A3779908-EEF5-4C3B-9774-13656B5D24D1")]
	public enum TXParmIndex
	{
		/// <summary>Общий клиренс препарата</summary>
		PAR_CLx,
		/// <summary>Константа скорости выведения препарата из центрального отдела</summary>
		PAR_kelx,
		/// <summary>Клиренс препарата вследствие метаболизма в печени</summary>
		PAR_CLm,
		/// <summary>Константа скорости метаболизма</summary>
		PAR_kelm,
		/// <summary>Ренальный клиренс препарата</summary>
		PAR_CLr,
		/// <summary>Константа скорости ренального клиренса</summary>
		PAR_kelr,
		/// <summary>Константа Михаэлиса -Ментена</summary>
		PAR_Km,
		/// <summary>Максимальная скорость метаболизма препарата</summary>
		PAR_Vmax,
		/// <summary>Центральный объем</summary>
		PAR_V1,
		/// <summary>Межотдельный клиренс препарата (первый периферический отдел)</summary>
		PAR_CL12,
		/// <summary>Перифрерический объем распределения</summary>
		PAR_V2,
		/// <summary>Константа межотдельного транспорта препарат (первый периферический отдел)</summary>
		PAR_k12,
		/// <summary>Константа межотдельного транспорта препарата (первый периферический отдел)</summary>
		PAR_k21,
		/// <summary>Межотдельный клиренс препарата (второй периферический отдел)</summary>
		PAR_CL13,
		/// <summary>Перифрерический объем распределения</summary>
		PAR_V3,
		/// <summary>Константа межотдельного транспорта препарат (второй периферический отдел)</summary>
		PAR_k13,
		/// <summary>Константа межотдельного транспорта препарат (второй периферический отдел)</summary>
		PAR_k31,
		/// <summary>
		/// Numbered 17, between PAR_k31 and PAR_ka; inserting or removing an entry before PAR_COUNT
		/// shifts the index of every value after it.
		/// </summary>
		PAR_fd,
		/// <summary>Константа скорости поглощения препарата</summary>
		PAR_ka,
		/// <summary>Биодоступность препарата</summary>
		PAR_F,
		/// <summary>Количество параметров</summary>
		PAR_COUNT
	};

	/// <summary>Состояние параметров</summary>
	[Guid("F6B8C03A-7B8B-4CBB-A1FD-A20CC2BAA944")]
	public enum TXParmState
	{
		/// <summary>Параметр не определен</summary>
		STATE_UNDEFINED,
		/// <summary>Значение параметра принято</summary>
		STATE_ASSUMED,
		/// <summary>Параметр не подтвержден</summary>
		STATE_UNCERTIFIED,
		/// <summary>Параметр подтвержден</summary>
		STATE_CERTIFIED
	};

	/// <summary>Методы выбора записей (запросов)</summary>
	[Guid("8BEF78E4-FC22-4362-9872-B452F6858312")]
	public enum TXQueryOption
	{
		/// <summary>Все записи</summary>
		QUERY_ALL,
		/// <summary>Записи по лекарственному средству</summary>
		QUERY_DRUG,
		/// <summary>Записи по клиническим показаниям</summary>
		QUERY_IND,
		/// <summary>Записи по путям введения</summary>
		QUERY_ROA,
		/// <summary>Записи по клиническим показаниям и путям введения</summary>
		QUERY_IND_ROA,
		/// <summary>Записи по типу популяции</summary>
		QUERY_POP
	};

	/// <summary>Алгоритм расчета клиренса креатинина</summary>
	[Guid("C0CB214B-F183-482B-AE50-C10A41DE1CF5")]
	public enum TXRFunc
	{
		/// <summary>Cockcroft</summary>
		COCKCROFT,
		/// <summary>Jelliffe 1</summary>
		JELLIFFE1,
		/// <summary>Jelliffe 2.1</summary>
		JELLIFFE21,
		/// <summary>Jelliffe 2.2</summary>
		JELLIFFE22,
		/// <summary>Schwartz</summary>
		SCHWARTZ,
		/// <summary>Определен пользователем</summary>
		USER
	};

	/// <summary>Типы режимов дозирования</summary>
	[Guid("8BA8B9F7-6A98-4461-90EA-D660FA8F35B9")]
	public enum TXRegType
	{
		/// <summary>Пользовательский режим</summary>
		REG_USR,
		/// <summary>Точный расчет</summary>
		REG_EXA,
		/// <summary>
		/// The regimen types are indexed by declaration order, with REG_USR at 0. REG_KUN, REG_DDM
		/// and REG_DTI are 2, 3 and 4, and REG_STD is 5.
		/// </summary>
		REG_KUN,
		REG_DDM,
		REG_DTI,
		/// <summary>Стандартный режим</summary>
		REG_STD,
		/// <summary>
		/// REG_P1 to REG_P4 take the values 6 to 9.
		/// </summary>
		REG_P1,
		REG_P2,
		REG_P3,
		REG_P4
	};

	/// <summary>Типы путей введения</summary>
	[Guid("8F4AA140-1B39-46EB-B31B-B2ABF7597787")]
	public enum TXRoaType
	{
		/// <summary>
		/// Routes of administration are numbered from 0 in declaration order, so ROA_EV has the
		/// value 3.
		/// </summary>
		ROA_IN,
		ROA_IF,
		ROA_IFS,
		ROA_EV
	};

	/// <summary>Пол</summary>
	[Guid("BD39F74C-46B5-4E11-AD3A-DFD73A4CE6D3")]
	public enum TXSex
	{
		/// <summary>мужской</summary>
		MALE,
		/// <summary>женский</summary>
		FEMALE
	};

	/// <summary>Типы сортировки</summary>
	[Guid("5295EE39-9304-4830-8BD1-830337AC55DD")]
	public enum TXSortPrac
	{
		/// <summary>Обычный</summary>
		SORT_REG,
		/// <summary>Расширенный</summary>
		SORT_EXT,
		/// <summary>На основе средних доз</summary>
		SORT_AVE
	};

	//
	//	Event interfaces

	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	[TypeLibType(4096)]
	[Guid("D29539B7-C45F-4D2F-9354-F2728D4E987A")]
	public interface IXDosManEvents
	{
		/// <summary>
		/// The dispatch interface reports events through IDispatch, so the component calls these
		/// members by the DispId values 1, 2 and 3 and not by vtable order; the names and the order
		/// of declaration can change, but the DispId numbers and parameter lists must keep matching
		/// the component's event source.
		/// </summary>
		[DispIdAttribute(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SimOutput([In] int i, [In] double Tabs, [In] double Conc);
		[DispIdAttribute(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void DatOutput([In] int i, [In] int n, [In, MarshalAs(UnmanagedType.Interface)] XDrugVector DrugVector, [In] TXDatState State);
		/// <summary>
		/// Break is passed by reference so the handler can write back to the caller; the value the
		/// handler leaves in it is returned to the component after the call.
		/// </summary>
		[DispIdAttribute(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void DosOutput([In] int i, [In, Out] ref bool Break);
	};

	//
	//	Event delegates

	[ComVisibleAttribute(false)]
	public delegate void IXDosManEvents_SimOutputEventHandler([In] int i, [In] double Tabs, [In] double Conc);

	[ComVisibleAttribute(false)]
	public delegate void IXDosManEvents_DatOutputEventHandler([In] int i, [In] int n, [In, MarshalAs(UnmanagedType.Interface)] XDrugVector DrugVector, [In] TXDatState State);

	[ComVisibleAttribute(false)]
	public delegate void IXDosManEvents_DosOutputEventHandler([In] int i, [In, Out] ref bool Break);


	[ComEventInterface(typeof(IXDosManEvents), typeof(IXDosManEvents_EventProvider))]
	[TypeLibType(16)]
	[ComVisible(false)]
	public interface IXDosManEvents_Event
	{
		event IXDosManEvents_DosOutputEventHandler DosOutput;
		event IXDosManEvents_DatOutputEventHandler DatOutput;
		event IXDosManEvents_SimOutputEventHandler SimOutput;
	};

	/// <summary>
	/// This sink implements the event interface for a connection point, and ClassInterfaceType.None
	/// keeps the runtime from generating a second class interface for it, so only the event
	/// interface is exposed.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class IXDosManEvents_SinkHelper: IXDosManEvents
	{
		/// <summary>
		/// Holds the cookie from the connection point's Advise call, which Unadvise needs to detach
		/// this sink. Zero means no connection has been recorded yet.
		/// </summary>
		public int m_dwCookie;
		public IXDosManEvents_DosOutputEventHandler m_DosOutputDelegate;
		public IXDosManEvents_DatOutputEventHandler m_DatOutputDelegate;
		public IXDosManEvents_SimOutputEventHandler m_SimOutputDelegate;
		/// <summary>
		/// An event with no delegate attached is dropped. In that case Break keeps the value the
		/// component passed in, so the dosing run is not stopped from here.
		/// </summary>
		public void DosOutput([In] int i, [In, Out] ref bool Break)
		{
			if (m_DosOutputDelegate != null) {
				// The delegate gets Break by reference, so a handler that sets Break changes the value
				// the component receives when this method returns.
				m_DosOutputDelegate(i, ref Break); return;
			}
		}
		/// <summary>
		/// The vector reference comes straight from the component and is handed on unchanged; the
		/// handler sees the same object, not a copy made by this sink.
		/// </summary>
		public void DatOutput([In] int i, [In] int n, [In, MarshalAs(UnmanagedType.Interface)] XDrugVector DrugVector, [In] TXDatState State)
		{
			if (m_DatOutputDelegate != null) {
				m_DatOutputDelegate(i, n, DrugVector, State); return;
			}
		}
		public void SimOutput([In] int i, [In] double Tabs, [In] double Conc)
		{
			if (m_SimOutputDelegate != null) {
				m_SimOutputDelegate(i, Tabs, Conc); return;
			}
		}
		/// <summary>
		/// All fields start empty; nothing is delivered until a delegate is assigned and the sink
		/// is connected.
		/// </summary>
		internal IXDosManEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_DosOutputDelegate = null;
			m_DatOutputDelegate = null;
			m_SimOutputDelegate = null;
		}
	}

	//
	//	Interface: IXDatabase

	[Guid("BE530A35-FB10-4F2A-8E03-F5EC3B87548F")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXDatabase
	{
		/// <summary>
		/// Members of the interfaces below are dispatched by DispId. The numbers have gaps and do
		/// not follow declaration order (for example Load is 13), so each DispId must stay as it is
		/// even if members are reordered or added.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void Fetch();
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void SaveList([In] TXQueryOption Option);
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		void EnumList([In] TXQueryOption Option);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		int GetID([In, MarshalAs(UnmanagedType.BStr)] string Str, [In] TXQueryOption Option);
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		void Extract();
		[DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
		void Load();
		[DispId(6)]
		string DataPath { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(7)]
		XDrugVector DrugVector { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	};

	[ComImport]
	[Guid("BE530A35-FB10-4F2A-8E03-F5EC3B87548F")]
	[CoClass(typeof(XDatabaseClass))]
	public interface XDatabase : IXDatabase
	{
	};

	//
	//	Interface: IXDosMan

	[Guid("55D20750-0BB5-4DF1-BE50-1611E3B2153F")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXDosMan
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void Reset();
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void CalcParms();
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		double NormCLcr();
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		void Save([In, MarshalAs(UnmanagedType.BStr)] string FileName);
		[DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
		void Load([In, MarshalAs(UnmanagedType.BStr)] string FileName);
		[DispId(4)]
		XPatient Patient { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(5)]
		XDrug Drug { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(6)]
		XSettings Settings { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(7)]
		XDosage Dosage { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(8)]
		XDatabase Database { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	};

	[ComImport]
	[Guid("55D20750-0BB5-4DF1-BE50-1611E3B2153F")]
	[CoClass(typeof(XDosManClass))]
	public interface XDosMan : IXDosMan, IXDosManEvents_Event
	{
	};

	//
	//	Interface: IXSettings

	[Guid("042CBBCB-A964-4D4D-9851-6B7E592CDC8F")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXSettings
	{
		/// <summary>
		/// The getter and setter share DispId 17 because they are the two accessors of one indexed
		/// property. The same holds for DoseCombi with 18.
		/// </summary>
		[DispId(17), MethodImpl(MethodImplOptions.InternalCall)]
		double get_TimeUnits([In] int Index);
		[DispId(17), MethodImpl(MethodImplOptions.InternalCall)]
		void set_TimeUnits([In] int Index, [In] double Value);
		[DispId(18), MethodImpl(MethodImplOptions.InternalCall)]
		double get_DoseCombi([In] int Index);
		[DispId(18), MethodImpl(MethodImplOptions.InternalCall)]
		void set_DoseCombi([In] int Index, [In] double Value);
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void ClearDoseUnits();
		[DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
		void ClearTimeUnits();
		/// <summary>
		/// DoseUnits is an indexed property like TimeUnits, with one DispId for both accessors.
		/// </summary>
		[DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
		double get_DoseUnits([In] int Index);
		[DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
		void set_DoseUnits([In] int Index, [In] double Value);
		[DispId(2)]
		XTargets Targets { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	};

	[ComImport]
	[Guid("042CBBCB-A964-4D4D-9851-6B7E592CDC8F")]
	[CoClass(typeof(XSettingsClass))]
	public interface XSettings : IXSettings
	{
	};

	//
	//	Interface: IXPatient

	[Guid("CD367F34-3EFA-41B4-B1D0-5DCEB668178D")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXPatient
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void Reset();
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void CalcParms();
		[DispId(3)]
		double Bw { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(4)]
		double Ccr { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(5)]
		double CrCor { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; }
	};

	[ComImport]
	[Guid("CD367F34-3EFA-41B4-B1D0-5DCEB668178D")]
	[CoClass(typeof(XPatientClass))]
	public interface XPatient : IXPatient
	{
	};

	//
	//	Interface: IXDosage

	[Guid("F339704C-1F64-4549-B5EB-A7B565F271DB")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXDosage
	{
		/// <summary>
		/// Returns the regimen object kept for the given regimen type; the other members of this
		/// interface choose their regimen with the same enumeration value.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		XRegimen Regimen([In] TXRegType RegType);
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		void Simulate([In] TXRegType RegType);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		void Generate([In] TXRegType RegType, [In] TXGenType GenType);
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		double Conc([In] TXRegType RegType, [In] double Tabs);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		void CalcDos([In] bool Reset);
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		void CalcPracDos([In] TXRegType RegType);
		[DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
		void CalcProf([In] TXRegType RegType);
		[DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
		void CalcNumDos([In] TXRegType RegType);
		/// <summary>
		/// CopyReg has DispId 2 although it is declared after members numbered up to 9, so the
		/// numbers cannot be derived from declaration order.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void CopyReg([In] TXRegType Src, [In] TXRegType Dst);
		/// <summary>
		/// The two thresholds are percentages relative to Cmax and Cmin, as the parameter names
		/// show.
		/// </summary>
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		bool TestReg([In] TXRegType RegType, [In] double PercOverCmax, [In] double PercUnderCmin);
		[DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
		void CalcUnits();
	};

	[ComImport]
	[Guid("F339704C-1F64-4549-B5EB-A7B565F271DB")]
	[CoClass(typeof(XDosageClass))]
	public interface XDosage : IXDosage
	{
	};

	//
	//	Interface: IXDrug

	[Guid("B91E5F2A-3146-4258-95BB-3166531B7413")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXDrug
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void Reset();
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void CalcParms();
		[DispId(3)]
		XNormParm NormParm { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(4)]
		XDrugParmInfo ParmInfo { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	};

	[ComImport]
	[Guid("B91E5F2A-3146-4258-95BB-3166531B7413")]
	[CoClass(typeof(XDrugClass))]
	public interface XDrug : IXDrug
	{
	};

	//
	//	Interface: IXDrugParmInfo

	[Guid("C98EB489-D204-4433-BC40-6289D542B0E9")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXDrugParmInfo
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		XParameter Parm([In] TXParmIndex ParmIndex);
	};

	[ComImport]
	[Guid("C98EB489-D204-4433-BC40-6289D542B0E9")]
	[CoClass(typeof(XDrugParmInfoClass))]
	public interface XDrugParmInfo : IXDrugParmInfo
	{
	};

	//
	//	Interface: IXDrugConsParm

	[Guid("E89856C1-C19A-4AA2-9CD6-B32B0894B59B")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXDrugConsParm
	{
		/// <summary>
		/// The parameter index comes from TXConsParmIndex. CPAR_COUNT is the number of parameters
		/// and not a parameter, so it is not a valid index here.
		/// </summary>
		[DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
		double get_Parm([In] TXConsParmIndex ParmIndex);
	};

	//
	//	Interface: IXNEPharmInfo

	[Guid("AF5AB033-7925-41C4-99D7-38EC11D3526F")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IXNEPharmInfo
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		XParameter Parm([In] TXNEParmIndex ParmIndex);
	};

	//
	//	Interface: XRegimen

	/// <summary>Dosing regimen: route, dose Dl, interval Tau, infusion time Tinf, number of doses Ndos</summary>
	[Guid("F95577EE-E4EE-4A71-893E-BA618C170025")]
	[TypeLibType(4160)]
	[ComImport]
	public interface XRegimen
	{
		[DispId(1)]
		TXRoaType Roa { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(2)]
		double Tinf { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(3)]
		double Dl { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(4)]
		double Tau { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(5)]
		int Ndos { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(6)]
		XProfile ProfileN { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
		[DispId(7)]
		XProfile ProfileSS { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	};

	//
	//	Interface: XProfile

	/// <summary>Concentration profile of one dosing interval</summary>
	[Guid("7D327FB1-AEEB-4491-A49F-40FAAE1ACE9B")]
	[TypeLibType(4160)]
	[ComImport]
	public interface XProfile
	{
		[DispId(1)]
		double Cmax { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(2)]
		double Cmin { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(3)]
		double Cave { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
	};

	//
	//	Interface: XTargets

	/// <summary>Target concentrations</summary>
	[Guid("623C37CD-323D-42C1-8CCD-329F75A3520E")]
	[TypeLibType(4160)]
	[ComImport]
	public interface XTargets
	{
		[DispId(1)]
		double Cmin { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(2)]
		double Cmax { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
	};

	//
	//	Interface: XNormParm

	/// <summary>Normalised drug parameters</summary>
	[Guid("E84073CC-7F0F-457B-8EEC-7E42B4EAE7B4")]
	[TypeLibType(4160)]
	[ComImport]
	public interface XNormParm
	{
		[DispId(1)]
		int Ncomp { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(2)]
		double CLm { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(3)]
		double CLr { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(4)]
		double V1 { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] set; }
	};

	//
	//	Interface: XParameter

	/// <summary>One drug parameter</summary>
	[Guid("8E09EB9D-3A36-4B28-88CE-01C97906B297")]
	[TypeLibType(4160)]
	[ComImport]
	public interface XParameter
	{
		[DispId(1)]
		string Name { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(2)]
		double Value { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(3)]
		string PUnit { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(4)]
		TXParmState State { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
	};

	//
	//	Interface: XDrugVector

	/// <summary>Record selection of the drug database</summary>
	[Guid("4FD87C66-6259-4395-B04F-25EE1258A872")]
	[TypeLibType(4160)]
	[ComImport]
	public interface XDrugVector
	{
		[DispId(1)]
		int DrugID { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(2)]
		int IndID { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(3)]
		int RoaID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(4)]
		int PopID { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] set; }
		[DispId(5)]
		string Drug { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(6)]
		string Ind { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(7)]
		string Roa { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(8)]
		string Pop { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(9)]
		TXQueryOption QueryOption { [DispId(9), MethodImpl(MethodImplOptions.InternalCall)] get; }
	};
}
