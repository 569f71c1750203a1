/*
 * Declares the enumerations and two small interfaces of the DbEnt namespace, used as typed codes
 * for status, role, type and lookup fields. Most enums number from 1, so the 0 that default(T)
 * yields names no member unless a zero member such as Unknown, None or NotExists is declared.
 * Enums marked Flags are bit sets. The role enums build manager and admin values by OR-ing lower
 * bits, so a test such as (role & ErpRoleEnum.Sell) == ErpRoleEnum.Sell also passes for
 * SellManager and Admin. FeeRefTypeEnum, LogisticsOrderDetailAnnexTypeEnum and SupplierTypeEnum
 * attach per-member attributes; the system alias above serves the last one.
 */
using system = System;
using collection = System.Collections;
using media = System.Runtime;
using compiler = System.Runtime.CompilerServices;

namespace DbEnt {
    /// <summary>
    /// Unknown = 0 is what an unset field holds. The other levels run from 1 to 8, so numeric
    /// comparison follows declaration order; for example Graduate (7) &gt; Undergraduate (6).
    /// </summary>
    public enum EducationEnum {
        Unknown = 0,
        Primary = 1,
        JuniorMiddle = 2,
        SeniorHigh = 3,
        SecondarySpecialized = 4,
        JuniorCollege = 5,
        Undergraduate = 6,
        Graduate = 7,
        Doctor = 8,
    }
    /// <summary>
    /// The plain roles are bits 1, 2, 4, 8 and 256. Each manager adds one higher bit to its role,
    /// e.g. InComeManager 17 = 1|16 and HelperManager 768 = 256|512. Admin 1023 sets bits 0 to 9,
    /// so it contains every role and every manager.
    /// </summary>
    [System.Flags]
    public enum ErpRoleEnum {
        InCome = 1,
        Sell = 2,
        Stock = 4,
        Finance = 8,
        InComeManager = 17,
        SellManager = 34,
        StockManager = 68,
        FinanceManager = 136,
        Helper = 256,
        HelperManager = 768,
        Admin = 1023,
    }
    public enum EvaluationTypeEnum {
        Praise = 1,
        Bad = 2,
    }
    public enum FansTypeEnum {
        Corp = 1,
        User = 2,
    }
    /// <summary>
    /// Each member carries FeeRef2SystemAttribute naming the SystemEnum it belongs to: ErpRenewal,
    /// ErpPost and ErpAccount map to Erp, and SiteRenewal maps to Site. A member added without the
    /// attribute has no system attached.
    /// </summary>
    public enum FeeRefTypeEnum {
        [FeeRef2SystemAttribute(SystemEnum.Erp)]
        ErpRenewal = 1,
        
        [FeeRef2SystemAttribute(SystemEnum.Erp)]
        ErpPost = 2,
        
        [FeeRef2SystemAttribute(SystemEnum.Site)]
        SiteRenewal = 3,
        
        [FeeRef2SystemAttribute(SystemEnum.Erp)]
        ErpAccount = 4,
    }
    /// <summary>
    /// Numbering starts at 1, so a zero value names no status.
    /// </summary>
    public enum FeeStatusTypeEnum {
        UnPay = 1,
        Payed = 2,
        Overdue = 3,
        Cancel = 4,
    }
    public enum FeedbackStatusEnum {
        Unsolved = 1,
        Processed = 2,
    }
    public enum FeedbackTypeEnum {
        Error = 1,
        Offer = 2,
        Ask = 3,
        Other = 4,
    }
    /// <summary>
    /// Bank (17 = 1|16) and Car (33 = 1|32) both include the Img bit, so a test for Img is true for
    /// them as well. The bits 16 and 32 alone have no name.
    /// </summary>
    [System.Flags]
    public enum FileTypeEnum {
        Img = 1,
        Doc = 2,
        Exl = 4,
        Bank = 1|16,
        Car = 1|32,
    }
    public enum FreePriceTypeEnum {
        Percent = 1,
        FreeAmount = 2,
        MarkupAmount = 3,
        Amount = 4,
        SecKillAmount = 5,
    }
    public enum GoodsStatusEnum {
        Created = 1,
        Ordered = 2,
        Complete = 3,
    }
    /// <summary>
    /// Car = 1 and SUV = 2 are separate bits, so the value 3 holds both.
    /// </summary>
    [System.Flags]
    public enum GoodsTypeEnum {
        Car = 1,
        SUV = 2,
    }
    public enum HrResumeKeyEnum {
        Specialty = 1,
        Hobby = 2,
        SpecialSkill = 3,
        Honor = 4,
        Organization = 5,
        Writings = 6,
        Patent = 7,
        Faith = 8,
        SocialActivity = 9,
    }
    /// <summary>
    /// HrManager 15 = 1|2|4|8 covers Editor, Seller and Hr plus bit 8, which no member names. Admin
    /// 31 adds bit 16 on top of HrManager.
    /// </summary>
    [System.Flags]
    public enum HrRoleEnum {
        Editor = 1,
        Seller = 2,
        Hr = 4,
        HrManager = 15,
        Admin = 31,
    }
    
    /// <summary>
    /// Implementers report the outcome of create, update, delete and auto-save only as a bool, not
    /// as the changed entity.
    /// </summary>
    public interface IMdaCud {
        bool Create();
        bool Update();
        bool Delete();
        bool AutoSave();
    }

    /// <summary>
    /// Exposes a settable page index, so code holding only the interface can read and move the page
    /// of any implementing model.
    /// </summary>
    public interface IReportModel {
        int SysPageIndex { get; set; }
    }

    [System.Flags]
    public enum InsureApplyFromEnum {
        Logistics = 1,
        Customer = 2,
    }
    [System.Flags]
    public enum InsureFromEnum {
        Logistics = 1,
        PlatForm = 2,
    }
    [System.Flags]
    public enum InsureStatusEnum {
        Normal = 1,
    }
    [System.Flags]
    public enum InsureTypeEnum {
        Oneself = 1,
        whole = 2,
    }
    public enum JobWantedStatusEnum {
        Seeking = 1,
        Look = 2,
        NoWill = 3,
    }
    /// <summary>
    /// The languages are separate bits, so En|Zh = 3 marks both.
    /// </summary>
    [System.Flags]
    public enum LangEnum {
        En = 1,
        Zh = 2,
    }
    /// <summary>
    /// Unknown = 0 is the value of an unset field.
    /// </summary>
    public enum LanguageTypeEnum {
        Unknown = 0,
        English = 1,
        Japanese = 2,
        Russian = 3,
        Arabic = 4,
        German = 5,
        Spanish = 6,
        Portuguese = 7,
        Italian = 8,
        Korean = 9,
        Mandarin = 10,
        Cantonese = 11,
        Taiwanese = 12,
        Shanghai = 13,
        Other = 14,
    }
    public enum BellezaDictKeyEnum {
        CustomerTags = 1,
        TrackTags = 2,
        CustomerSource = 3,
        TrackType = 4,
    }

    /// <summary>
    /// Each lockable area has one bit, from 1 up to 32768 (1&lt;&lt;15). Log jumps to 131072
    /// (1&lt;&lt;17), leaving 1&lt;&lt;16 unnamed. All = -1 sets every bit of the int, so it
    /// contains every member here and any bit added later.
    /// </summary>
    [System.Flags]
    public enum LockObjectEnum {
        Corp = 1,
        Erp = 2,
        Site = 4,
        Logistics = 8,
        Hr = 16,
        S4 = 32,
        PlatForm = 64,
        Admin = 128,
        Erp_Income = 256,
        Erp_Sell = 512,
        Erp_Stock = 1024,
        Erp_Money = 2048,
        Erp_Office = 4096,
        Erp_Report = 8192,
        Corp_Home = 16384,
        User_Home = 32768,
        Log = 131072,
        All = -1,
    }
    public enum LoginClientType {
        Web = 1,
        Windows = 2,
        Mobile = 3,
        Tablet = 4,
    }
    public enum LoginTypeEnum {
        Platform = 1,
        Corp = 2,
        User = 3,
        Saler = 4,
        Agency = 5,
    }
    public enum LogisticsApplyStatusEnum {
        Create = 1,
        Payed = 2,
        Handling = 3,
        Solved = 4,
        Cancel = 5,
    }
    public enum LogisticsBalanceStatus {
        UnBalance = 1,
        HasBalance = 2,
    }
    public enum LogisticsBalanceType {
        Refund = 1,
    }
    public enum LogisticsBonusInssueRefTypeEnum {
        Normal = 1,
        ReferralUser = 2,
        SunBill = 3,
    }
    public enum LogisticsBonusStatusEnum {
        NoStart = 1,
        Progressing = 2,
        Ended = 3,
    }
    public enum LogisticsBonusTypeEnum {
        Voucher = 1,
        CashCoupon = 2,
        BackCoupon = 3,
    }
    public enum LogisticsBonusUseRefTypeEnum {
        FeeOrder = 1,
        LogisticsBalance = 2,
    }
    public enum LogisticsExceptionPayFromEnum {
        Insure = 1,
        Logistics = 2,
    }
    public enum LogisticsExceptionPayStatusEnum {
        Create = 1,
        ToPay = 2,
        HasPay = 3,
        Complete = 4,
        Disagree = 5,
    }
    public enum LogisticsExceptionStatusEnum {
        Handling = 1,
        Solved = 2,
    }
    public enum LogisticsExceptionTypeEnum {
        Repair = 1,
    }
    public enum LogisticsFeePayStatus {
        UnPay = 1,
        HasPay = 2,
    }
    public enum LogisticsFeeRecvStatus {
        UnRecv = 1,
        HasRecv = 2,
    }
    public enum LogisticsLogicStatusEnum {
        Created = 1,
        UnPayed = 2,
        Payed = 3,
        Peeking = 4,
        Peeked = 5,
        Sending = 6,
        Confirming = 7,
        Complete = 8,
    }
    public enum LogisticsOrderBanCiHistoryStatusEnum {
        Created = 1,
        Complete = 2,
        Cancel = 3,
    }
    public enum LogisticsOrderDetailAnnexFlowGroupTypeEnum {
        Peek = 1,
        Recv = 2,
        TransferCar = 3,
    }
    public enum LogisticsOrderDetailAnnexFromEnum {
        Logistics = 1,
        Dealer = 2,
    }
    public enum LogisticsOrderDetailAnnexTypeEnum {
        /// <summary>
        /// The group numbers 1, 2 and 3 equal the Peek, Recv and TransferCar values of
        /// LogisticsOrderDetailAnnexFlowGroupTypeEnum. Members 1 to 12 sit in group 1, RecvBill and
        /// RecvPhoto in group 2, and TransferCar in group 3.
        /// </summary>
        [Group(1)]
        DetectionReport = 1,
        [Group(1)]
        VinImg = 2,
        [Group(1)]
        Front = 3,
        [Group(1)]
        Behind = 4,
        [Group(1)]
        Left = 5,
        [Group(1)]
        Right = 6,
        [Group(1)]
        Top = 7,
        [Group(1)]
        Inner = 8,
        [Group(1)]
        Toolkit = 9,
        [Group(1)]
        Manual = 10,
        [Group(1)]
        PeekBill = 11,
        [Group(1)]
        PeekPhoto = 12,
        [Group(2)]
        RecvBill = 13,
        [Group(2)]
        RecvPhoto = 14,
        [Group(3)]
        TransferCar = 15,
    }
    /// <summary>
    /// Shares names with LogisticsLogicStatusEnum but not numbers: Payed is 2 here and 3 there, and
    /// Complete is 7 against 8. Converting between the two has to go by name, not by casting the
    /// integer.
    /// </summary>
    public enum LogisticsOrderDetailStatusEnum {
        Created = 1,
        Payed = 2,
        Peeking = 3,
        Peeked = 4,
        Sending = 5,
        Confirming = 6,
        Complete = 7,
        Cancel = 8,
        Frozen = 9,
    }
    public enum LogisticsOrderStatusEnum {
        Running = 1,
        Done = 2,
        Canceled = 3,
    }
    /// <summary>
    /// Admin 15 = Editor|Peeker|Driver plus bit 8, which no member names.
    /// </summary>
    [System.Flags]
    public enum LogisticsRoleEnum {
        Editor = 1,
        Peeker = 2,
        Driver = 4,
        Admin = 15,
    }
    public enum LogisticsTenderFromEnum {
        Logistics = 1,
        Dealer = 2,
    }
    /// <summary>
    /// Values are powers of two, so several states can be held at once, e.g. Replyed|Changed = 6;
    /// checking one state needs a mask, not equality.
    /// </summary>
    [System.Flags]
    public enum LogisticsTenderStatusEnum {
        Ask = 1,
        Replyed = 2,
        Changed = 4,
        Hited = 8,
        Overdue = 16,
    }
    public enum LogisticsTrackFromEnum {
        PC = 1,
        Mobile = 2,
    }
    public enum LogisticsTrackTypeEnum {
        Normal = 1,
        OrderCreate = 2,
        OrderPay = 3,
        OrderReceiving = 4,
        OrderReceived = 5,
        OrderSending = 6,
        OrderConfirming = 7,
        OrderComplete = 8,
        OrderCancel = 9,
        OrderFrozen = 10,
        OrderException = 11,
    }
    public enum MaritalStatusEnum {
        Married = 1,
        Unmarried = 2,
        Secret = 3,
    }
    /// <summary>
    /// Starts at Understand = 0, so an unset field reads as the lowest degree. Values rise to
    /// Master = 4, so numeric comparison ranks the degrees.
    /// </summary>
    public enum MasterDegreeEnum {
        Understand = 0,
        General = 1,
        Good = 2,
        Skilled = 3,
        Master = 4,
    }
    public enum MqTypeEnum {
        FileUpload = 1,
        FileFastDfsSaved = 2,
        FileResolved = 3,
        File2Resolve = 4,
    }
    /// <summary>
    /// Values run from 1 to 21 with no gaps. Erp, Site, Hr, S4, Dealer and Logistics each appear
    /// once as an ID key and once as a Role key.
    /// </summary>
    public enum MySessionKey {
        CorpID = 1,
        UserID = 2,
        BellezaID = 3,
        Erp_ID = 4,
        Site_ID = 5,
        Hr_ID = 6,
        S4_ID = 7,
        Logistics_ID = 8,
        Dealer_ID = 9,
        BellezaAgencyID = 10,
        Name = 11,
        LoginName = 12,
        WebName = 13,
        Erp_Role = 14,
        Site_Role = 15,
        Hr_Role = 16,
        S4_Role = 17,
        Dealer_Role = 18,
        Logistics_Role = 19,
        DeptID = 20,
        LoginType = 21,
    }
    public enum NationalEnum {
        China = 1,
        HongKong = 2,
        Macao = 3,
        Taiwan = 4,
        Afrika = 5,
        Canada = 6,
        Europe = 7,
        France = 8,
        Germany = 9,
        Japan = 10,
        RepublicKorea = 11,
        NorthAmerica = 12,
        Singapore = 13,
        SoutheastAsia = 14,
        SouthAmerica = 15,
        Britain = 16,
        Usa = 17,
        Garcia = 18,
        Other = 19,
    }
    public enum NetAccountEnum {
        ZhiLian = 1,
        FiveOneJob = 2,
    }
    public enum OrgSexEnum {
        Female = 1,
        Male = 2,
    }
    public enum PayTypeEnum {
        Cash = 1,
        Alipay = 2,
        AliBankPay = 3,
        BanTransfer = 4,
        Other = 5,
    }
    public enum PeekCarReportAccessoriesTypeEnum {
        Key = 1,
        RemoteControl = 2,
        CarTelephone = 3,
        Manual = 4,
        CigarLighter = 5,
        Ashtray = 6,
        CDBOX = 7,
        NavigationCD = 8,
        FireExtinguisher = 9,
        WarningBoard = 10,
        FirstAidPacket = 11,
        WheelHubCover = 12,
        TrailerHitch = 13,
        Jack = 14,
        TireSpanner = 15,
        AntiTheftBolt = 16,
        Carpet = 17,
        Screwdriver = 18,
        AirWire = 19,
        SpareTire = 20,
    }
    public enum PeekCarReportFileStatusEnum {
        Original = 1,
        Copy = 2,
    }
    /// <summary>
    /// Values are powers of two from 1 to 64, so the set of documents present fits in one value,
    /// e.g. Invoice|InspectionReport = 5.
    /// </summary>
    [System.Flags]
    public enum PeekCarReportFileTypeEnum {
        Invoice = 1,
        CustomsReport = 2,
        InspectionReport = 4,
        CertificateOfConformance = 8,
        Certificate = 16,
        FirstInsuranceVoucher = 32,
        WarrantyManual = 64,
    }
    public enum PeekCarReportImgTypeEnum {
        DetectionReport = 1,
        VinImg = 2,
        LeftFront = 3,
        Left = 4,
        BehindLeft = 5,
        BehindRight = 6,
        Right = 7,
        RightFront = 8,
        Top = 9,
        Toolkit = 10,
        Manual = 11,
    }
    public enum PoliticalStatusEnum {
        PartyMember = 1,
        LeagueMember = 2,
        DemocraticParties = 3,
        Independent = 4,
        Mass = 5,
        Other = 6,
    }
    /// <summary>
    /// Numbering starts at 0, so a default value reads as CalreRen.
    /// </summary>
    public enum PositionSourceEnum {
        CalreRen = 0,
        Job51 = 1,
        Zhilian = 2,
        LiePin = 3,
        ChinaHr = 4
    }
    public enum PositionStatusEnum {
        Pub = 1,
        Stop = 2,
        ShutDown = 3,
        Delete = 4,
    }
    /// <summary>
    /// Edit = 6 = View|4, so a value holding Edit also passes a View test. The bit 4 alone has no
    /// name.
    /// </summary>
    [System.Flags]
    public enum PowerClientTypeEnum {
        Button = 1,
        View = 2,
        Edit = 6,
    }
    /// <summary>
    /// Bits start at 8 and jump from 256 to 4096, leaving 1 to 4 and 512 to 2048 unnamed. NotMine
    /// can be OR-ed onto an owner bit, e.g. Dept|NotMine = 4112.
    /// </summary>
    [System.Flags]
    public enum PowerOwnerEnum {
        ErpRole = 8,
        Dept = 16,
        Supplier = 32,
        Logistics = 64,
        Customer = 128,
        PUser = 256,
        NotMine = 4096,
    }
    public enum PriceUnitEnum {
        Yuan = 1,
        WanYuan = 2,
    }
    /// <summary>
    /// All is Car|GeneralGoods = 3.
    /// </summary>
    [System.Flags]
    public enum ProductClassEnum {
        Car = 1,
        GeneralGoods = 2,
        All = Car | GeneralGoods,
    }
    public enum ResumeOwnerTypeEnum {
        Upload = 1,
        Score = 2,
    }
    public enum ResumeSourceEnum {
        UserLoad = 1,
        Post = 2,
        Exchange = 3,
        Buy = 4,
        Email = 5,
        Site = 6,
    }
    public enum ResumeStatusEnum {
        Read = 1,
        Date = 2,
        Admission = 3,
        Refuse = 4,
        Entry = 5,
        Lost = 6,
    }
    /// <summary>
    /// SellManager 15 covers Editor, Seller and VipSeller plus bit 8, which no member names.
    /// </summary>
    [System.Flags]
    public enum S4RoleEnum {
        Editor = 1,
        Seller = 2,
        VipSeller = 4,
        SellManager = 15,
    }
    /// <summary>
    /// Each value is the bound written in its name, e.g. Under6K = 6000. Vip = 100001 is one above
    /// the highest bound, so it sorts above every other member.
    /// </summary>
    public enum SalaryRangeEnum {
        Under1500 = 1500,
        Under2000 = 2000,
        Under3000 = 3000,
        Under4500 = 4500,
        Under6K = 6000,
        Under8K = 8000,
        Under10K = 10000,
        Under15K = 15000,
        Under20K = 20000,
        Under25K = 25000,
        Under30K = 30000,
        Under40K = 40000,
        Under50K = 50000,
        Under70K = 70000,
        Under100K = 100000,
        Vip = 100001,
    }
    public enum ScoreSourceEnum {
        FirstRegiste = 1,
        FinishInfo = 2,
        LoginAndSign = 3,
        Authentication = 4,
        UploadResume = 5,
        BindEmail = 6,
        BindSite = 7,
        ShareResume = 8,
        SyncResume = 9,
        BuyResume = 10,
    }
    public enum ScoreUseTypeEnum {
        ViewResume = 1,
        GetResume = 2,
    }
    public enum SellCarAnnexTypeEnum {
        Front = 1,
        Back = 2,
        Side = 3,
        Inner = 4,
    }
    public enum SellCarStatusEnum {
        Created = 1,
        Validated = 2,
        Done = 3,
    }
    /// <summary>
    /// Packs two fields into one int. The bits from 28 up hold the kind: 1 for the Car members, 2
    /// for the Bill members. The low bits hold the prefix flag, 1 for Cn up to 32 for Europe. For
    /// example ImportBill = 2&lt;&lt;28 | 4 = 536870916; value &gt;&gt; 28 gives 2, and value &amp;
    /// 0x0FFFFFFF gives 4. The Car and Bill members of one prefix share their low bits.
    /// </summary>
    public enum SellCarTypeEnum {
        CnCar = 1<<28 | 1,
        CnBill = 2<<28 | 1,
        Import4SCar = 1<<28 | 2,
        Import4SBill = 2<<28 | 2,
        ImportCar = 1<<28 | 4,
        ImportBill = 2<<28 | 4,
        MiddleEastCar = 1<<28 | 8,
        MiddleEastBill = 2<<28 | 8,
        CanadaCar = 1<<28 | 16,
        CanadaBill = 2<<28 | 16,
        EuropeCar = 1<<28 | 32,
        EuropeBill = 2<<28 | 32,
    }
    public enum SenderTypeEnum {
        Corp = 1,
        User = 2,
        Agency = 3,
        System = 4,
    }
    public enum SexEnum {
        Male = 1,
        Female = 2,
    }
    /// <summary>
    /// Editor 1 and Cs 4 leave bit 2 unnamed. Admin 15 sets bits 1, 2, 4 and 8, so it includes both
    /// roles plus two bits no member names.
    /// </summary>
    [System.Flags]
    public enum SiteRoleEnum {
        Editor = 1,
        Cs = 4,
        Admin = 15,
    }
    public enum SiteTypeEnum {
        Job51 = 1,
        Leipin = 2,
        ZhiLian = 3,
    }
    public enum SkillTypeEnum {
        IT = 1,
        MachineRepair = 2,
        Producte = 3,
        Garden = 4,
        Handicraft = 5,
        Cooking = 6,
        Clothing = 7,
        Drive = 8,
        Security = 9,
        Translat = 10,
        Build = 11,
        Cure = 12,
        Other = 13,
    }
    public enum StationTypeEnum {
        From = 1,
        To = 2,
        MiddleStation = 3,
    }
    /// <summary>
    /// Each member carries DescriptionAttribute display text, reached through the system alias as
    /// System.ComponentModel. A mixed supplier is the OR of its bits, e.g. Production|Trade = 3.
    /// </summary>
    [System.Flags]
    public enum SupplierTypeEnum {
        [system.ComponentModel.Description("生产型")]
        Production = 1,
        [system.ComponentModel.Description("贸易型")]
        Trade = 2,
        [system.ComponentModel.Description("服务型")]
        Service = 4,
    }
    /// <summary>
    /// None = 0 is the default value. FeeRefTypeEnum's attributes point at Erp and Site from this
    /// enum.
    /// </summary>
    public enum SystemEnum {
        None = 0,
        Corp = 1,
        User = 2,
        Admin = 3,
        Sys = 4,
        Erp = 5,
        Site = 6,
        Hr = 7,
        MobileService = 8,
        S4 = 9,
    }
    /// <summary>
    /// NotExists = 0, so an unset value reads as not existing.
    /// </summary>
    public enum TransferStatusEnum {
        NotExists = 0,
        Exists = 1,
        UnComplete = 2,
    }
    /// <summary>
    /// Each value equals its day count, so a cast to int gives the span directly, e.g. In15Day
    /// gives 15.
    /// </summary>
    public enum UpdateAtEnum {
        In1Day = 1,
        In3Day = 3,
        In7Day = 7,
        In15Day = 15,
        In30Day = 30,
    }
    public enum UserImgTypeEnum {
        Official = 1,
        OfficialWhole = 2,
        Usual = 3,
        DrivingLicence = 4,
    }
    /// <summary>
    /// The positions are separate bits, so one value can hold several, e.g. Boss|Manager = 5.
    /// </summary>
    [System.Flags]
    public enum UserPositionEnum {
        Boss = 1,
        GeneralManager = 2,
        Manager = 4,
        Leader = 8,
    }
    public enum UserScoreDetailTypeEnum {
        Increase = 1,
        Decrease = 2,
    }
    /// <summary>
    /// Each check is its own bit, so a user's state builds up over time, e.g.
    /// EmailActive|MobileActive = 3. Testing for one check needs a bit mask, not equality.
    /// </summary>
    [System.Flags]
    public enum ValidateStatusEnum {
        EmailActive = 1,
        MobileActive = 2,
        IDCardActive = 4,
        InfoActive = 8,
        BankActive = 16,
    }
    public enum WorkTimeTypeEnum {
        FullTime = 1,
        PartTime = 2,
        Internship = 3,
        AnyTime = 4,
    }
    /// <summary>
    /// Values are powers of two from 1 to 8, so they can be OR-ed into one value.
    /// </summary>
    public enum WorkTypeEnum {
        Technology = 1,
        Service = 2,
        Sales = 4,
        Management = 8,
    }
    /// <summary>
    /// No is 2, not 0, so default(YesNoEnum) is neither Yes nor No.
    /// </summary>
    public enum YesNoEnum {
        Yes = 1,
        No = 2,
    }

}
