/*
 * Integer-valued enumerations shared by the entity layer: one runtime-scope flag sits in the
 * global namespace, and the rest are in DbEnt. Every member has an explicit value, so a cast
 * integer maps to the member that carries that number, not to its position. The enums marked
 * [Flags] are meant to be combined with bitwise OR, and the others are plain codes.
 */
using System;
using System.ComponentModel;

/// <summary>
/// me.GetEnvoy checks this through AppRuntime.ContainsMyRuntimeScope; when NoSso is in scope and
/// the session holds no Envoy, the single-sign-on hook is skipped.
/// </summary>
[Flags]
public enum MyRuntimeEnum
{
	NoSso = 1,
}

namespace DbEnt
{
	/// <summary>
	/// Sale | Insure = 3 marks an agency that does both.
	/// </summary>
	[Flags]
	public enum AgencyTypeEnum
	{
		Sale = 1,
		Insure = 2,
	}
	/// <summary>
	/// Normal is 0, so a default-initialized value reads as Normal.
	/// </summary>
	public enum AnnexFileStatusEnum
	{
		Normal = 0,
		Cycle = 1,
		Deleted = 2,
		Uploading = 3,
	}
	/// <summary>
	/// The low bits give the file kind, 0x100 marks Self, and MyCorp adds 0x200 on top of Self, so
	/// MyCorpImg = 1 | 0x100 | 0x200 = 0x301. A HasFlag(Self) test is therefore also true for
	/// MyCorp values.
	/// </summary>
	[Flags]
	public enum AnnexTypeEnum
	{
		Img = 1,
		Doc = 2,
		Exl = 4,
		Self = 0x100,
		MyCorp = Self | 0x200,
		MyImg = Img | Self,
		MyCorpImg = Img | MyCorp,
	}
	public enum ApplicationType
	{
		entry = 0,
		Resignation = 1,
	}
	[Flags]
	public enum ApproveStatusEnum
	{
		Validate = 1,
		Unvalidate = 2,
	}
	public enum BanCiStatusEnum
	{
		Create = 1,
		Departure = 2,
		Complete = 3,
	}
	[Flags]
	public enum BillStatus
	{
		Nomal = 1,
		Lost = 2,
		Done = 8,
		ReturnGoods = 10,
	}
	public enum BuyCarStatusEnum
	{
		Created = 1,
		Validated = 2,
		Done = 3,
	}
	public enum CacheKey
	{
		[Description("枚举资源")]
		Res = 1,
		SysAdminDept = 0x2,
		OrgUserID = 0x3,
		/// <summary>
		/// 系统名称
		/// </summary>
		SysName = 0x4,
		ShopWebName = 0x5,
	}
	public enum CarLevelEnum
	{
		Mini = 1,
		Small = 2,
		Compact = 3,
		Mid = 4,
		Large = 5,
		Luxury = 6,
		Sports = 7,
		MPV = 8,
		SmallSuv = 9,
		MiniSuv = 10,
		MidSuv = 11,
		LargeSuv = 12,
		FullSizeSuv = 13,
		Van = 14,
		Truck = 15,
		Bus = 16,
		Pickup = 17,
	}
	public enum CarMarketStatusEnum
	{
		Sell = 1,
		StopSell = 2,
		Unlisted = 3,
	}
	/// <summary>
	/// The members use bits 28 and 29 (268435456 and 536870912), not small sequential codes.
	/// </summary>
	public enum CarSellStatusEnum
	{
		Spot = 1 << 28,
		Order = 1 << 29,
	}
	/// <summary>
	/// Each source has its own bit, so several sources combine, e.g. Import | Europe = 4 | 32 = 36.
	/// </summary>
	[Flags]
	public enum CarSourceEnum
	{
		Cn = 1,
		Import4S = 2,
		Import = 4,
		MiddleEast = 8,
		Canada = 16,
		Europe = 32,
	}
	/// <summary>
	/// None = 0 is the empty combination; the levels are separate bits, so Province | City = 3.
	/// </summary>
	[Flags]
	public enum CityLevelEnum
	{
		None = 0,
		Province = 1,
		City = 2,
		County = 4,
		Town = 8,
	}
	public enum CommissionTypeEnum
	{
		Registe = 1,
		FirstPay = 2,
		FirstPayComplete = 3,
		FirstRecv = 4,
		FirstRecvComplete = 5,
	}
	/// <summary>
	/// Keys run without gaps from 1 to 0x1F (31), written in hex.
	/// </summary>
	public enum ConfigKey
	{
		InitPassword = 1,
		SysAdmin = 0x2,
		My_CorpID = 0x3,
		SSOLogin = 0x4,
		Domain = 0x5,
		ResVer = 0x6,
		System = 0x7,
		SystemUrls = 0x8,
		AndroidVar = 0x9,
		TestPostPower = 0x0A,
		AndroidUrl = 0x0B,
		ItunesUrl = 0x0C,
		IdolUrl = 0x0D,
		ReidsHost = 0x0E,
		EsPtrUrl = 0x0F,
		HdfsUrl = 0x10,
		OpenResumeUrl = 0x11,
		UploadFile1Host = 0x12,
		PtrHrJavaUrl = 0x13,
		LoginPoint = 0x14,
		RegisterPoint = 0x15,
		InvitePoint = 0x16,
		DownloadClinetPoint = 0x17,
		SetEmalPoint = 0x18,
		SyncSitePoint = 0x19,
		FirstUploadPoint = 0x1A,
		FirstUploadZipPoint = 0x1B,
		Upload10Point = 0x1C,
		Upload5KPoint = 0x1D,
		Upload15KPoint = 0x1E,
		QueryPoint = 0x1F,
	}
	public enum CorpDictKeyEnum
	{
		SkinEnum = 1,
		/// <summary>
		/// 公司自定义名称
		/// </summary>
		SysName = 0x2,
		ProductKey = 0x3,
	}
	public enum CorpImgTypeEnum
	{
		Certificate = 1,
		Transport = 0x2,
	}
	/// <summary>
	/// Unknown is 0, so an unset value reads as Unknown.
	/// </summary>
	public enum CorpNatureEnum
	{
		Unknown = 0,
		ForeignEuropeAmerica = 1,
		ForeignNotEuropeAmerica = 2,
		JointVenture = 3,
		StateOwned = 4,
		Private = 5,
		Listed = 6,
		Startup = 7,
		ForeignOffice = 8,
		Government = 9,
		Institution = 10,
		NonProfit = 11,
	}
	/// <summary>
	/// Each value above Unknown is the lower bound of the headcount band in its name, e.g. In150500
	/// = 150 and More10K = 10000.
	/// </summary>
	public enum CorpSizeEnum
	{
		Unknown = 0,
		Less50 = 1,
		In50150 = 50,
		In150500 = 150,
		In5001K = 500,
		In1K5K = 1000,
		In5K10K = 5000,
		More10K = 10000,
	}
	/// <summary>
	/// A corporation can have several types at once, e.g. S4 | Logistics = 5.
	/// </summary>
	[Flags]
	public enum CorpTypeEnum
	{
		/// <summary>
		/// 使用4S管理系统的经销商
		/// </summary>
		S4 = 1,
		CarDealer = 2,
		Logistics = 4,
	}
	public enum CorpValidateStatusEnum
	{
		Certificate = 1,
		Transport = 0x2,
	}
	public enum CustomerOwnerType
	{
		CreateByMe = 1,
		AnentByMe = 0x2,
	}
	[Flags]
	public enum CustomerQualityEnum
	{
		PotentialCustomer = 0x1,
		NoPotentialCustomer = 0x2,
		Blacklist = 0x3,
		Invalid = 0x4,
	}
	public enum CustomerTypeEnum
	{
		S4 = 1,
		Multiple = 2,
	}
	public enum DealerCorpInfoTypeEnum
	{
		S4 = 1,
		ShowRooms = 2,
	}
	[Flags]
	public enum DealerRoleEnum
	{
		Editor = 1,
		Seller = 2,
		Business = 4,
		SellManager = 15,
	}
	/// <summary>
	/// No member is 0, so default(DictTraitEnum) matches none of them.
	/// </summary>
	public enum DictTraitEnum
	{
		String = 1,
		Array = 2,
		Int = 3,
		Number = 4,
		Json = 5,
		Time = 6,
		Date = 7,
		DateTime = 8,
		Bool = 9,
	}
}
