/*
 * Runs the CopyMongo, CopyMongo2 and RecvTsMovie command handlers against collections reached
 * through mor, and uses mor_Helper, MongoDBHelper and RowData collections directly. Handlers that
 * loop are started on background threads, and the tests poll for their results with Hosts.WaitFor,
 * then sleep briefly where they must see that nothing more arrives. RecvTsMovie reads Console.In
 * for its exit command, so RunRecvTsMovie swaps in a reader that blocks until the test releases
 * it. Each test first clears the collections it checks, because they are shared across tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DbEnt;
using ExecApp;
using MimeVio.Model;
using MongoDB.Driver;
using MyCmn;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// CopyMongo, CopyMongo2 and RecvTsMovie through their handlers, mor and the Mongo stand-in.
    /// </summary>
    public class MongoCommandTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Hosts.Mongo runs before every test in the
        /// class.
        /// </summary>
        public MongoCommandTests() { Hosts.Mongo(); }

        /// <summary>
        /// Options are keyed by a slash prefix, as in /getCount.
        /// </summary>
        static CmdArgs Args(params string[] args) { return new CmdArgs(args, '/'); }

        /// <summary>
        /// Blocks on the async count so that WaitFor conditions can compare plain numbers.
        /// </summary>
        static long Count<T>(IMongoCollection<T> coll) { return mor_Helper.CountAsync(coll).GetSyncTaskResult(); }

        static void Clear<T>(IMongoCollection<T> coll) { coll.DeleteMany(Builders<T>.Filter.Empty); }

        /// <summary>
        /// Starts a command that never returns on a background thread.
        /// </summary>
        static void Start(ICommandHandler handler)
        {
            // A background thread does not keep the process alive after the tests end, and the
            // handler is never stopped.
            new Thread(() => handler.Do()) { IsBackground = true }.Start();
        }

        [Fact]
        public void CopyMongoTurnsEachCvIntoAResume()
        {
            // The CV source collection is named jianli; both it and Resume are cleared so the
            // counts start at zero.
            var jianli = mor.Get<JobSeekerInfo>("jianli");
            Clear(jianli);
            Clear(mor.Resume);
            jianli.InsertMany(new[]
            {
                new JobSeekerInfo
                {
                    // The first CV fills every field the conversion maps. The second has all lists
                    // empty and a city missing from the city table, the third writes salaries in
                    // two styles, and the fourth has no text.
                    Id = "j1", Name = "张三", Gender = "男", NowCity = "北京市海淀区", HuKou = "河北省石家庄市", HopeCity = "上海",
                    HopeMoney = "1万", SeekerHeight = "175cm", MaritalStatus = "已婚", PoliticsStauts = "团员", JobStatus = "观望",
                    CreateTime = new DateTime(2019, 10, 12, 0, 0, 0, DateTimeKind.Utc), JianLiContentTXT = "张三  简历\n内容",
                    JobExperiences = new List<JobExperience> { new JobExperience { CompanyName = "甲", CompanyAttr = "民营", JobCharge = "8千到1万", JobExStartYM = "2015-01" } },
                    Educations = new List<EducationInfo> { new EducationInfo { EduSchoolName = "北大", EduDegreesName = "本科" } },
                    ProfessionalSkills = new List<ProfessionalSkill> { new ProfessionalSkill { SkillName = "C#", SkillLevel = "精通", SkillTime = "3年" } },
                    LanguageInfos = new List<LanguageInfo> { new LanguageInfo { LanguageClassify = "英语", LanguageDescription = "良好" } },
                    TrainingInfos = new List<TrainingInfo> { new TrainingInfo { TrainingName = "培训", TrainingCity = "北京" } },
                    SchoolPracticeInfos = new List<SchoolPracticeInfo> { new SchoolPracticeInfo { PracticeName = "实习" } },
                },
                new JobSeekerInfo
                {
                    Id = "j2", Name = "李四", Gender = "女", NowCity = "拉萨", JianLiContentTXT = "李四",
                    JobExperiences = new List<JobExperience>(), Educations = new List<EducationInfo>(), ProfessionalSkills = new List<ProfessionalSkill>(),
                    ProjectExperiences = new List<ProjectExperience>(), TrainingInfos = new List<TrainingInfo>(), LanguageInfos = new List<LanguageInfo>(),
                    CertificateInfos = new List<CertificateInfo>(), SchoolPracticeInfos = new List<SchoolPracticeInfo>(), OtherExperienceInfos = new List<OtherExperienceInfo>(),
                },
                new JobSeekerInfo
                {
                    Id = "j3", Name = "王五", NowCity = "天津", JianLiContentTXT = "王五",
                    JobExperiences = new List<JobExperience> { new JobExperience { CompanyName = "乙", JobCharge = "3000-5000" }, new JobExperience { CompanyName = "丙", JobCharge = "3千-5千" } },
                },
                new JobSeekerInfo { Id = "j4", Name = "无正文" },
            });

            Start(new CopyMongoHandler(Args()));
            // Four CVs go in and three resumes come out, because the CV without text is skipped.
            Hosts.WaitFor(() => Count(mor.Resume) == 3);

            var resumes = mor.Resume.Find(Builders<ResumeModel>.Filter.Empty).ToList().ToDictionary(o => o.ResumeName);
            var zs = resumes["张三"];
            // Runs of spaces and the newline collapse to single spaces.
            Assert.Equal("张三 简历 内容", zs.TxtContent);
            // The creation time was given in UTC, so the stored value is compared in UTC.
            Assert.Equal(new DateTime(2019, 10, 12), zs.CreateAt.ToUniversalTime());
            Assert.Equal(SexEnum.Male, zs.PersonInfo.Sex);
            // City and birthplace names become ids, and the height text loses its unit.
            Assert.Equal(110108, zs.PersonInfo.LiveCityID);
            Assert.Equal(130100, zs.PersonInfo.NativePlace);
            Assert.Equal(175, zs.PersonInfo.Height);
            Assert.Equal(MaritalStatusEnum.Married, zs.PersonInfo.MaritalStatus);
            Assert.Equal(PoliticalStatusEnum.LeagueMember, zs.PersonInfo.PoliticalStatus);
            Assert.Equal(JobWantedStatusEnum.Look, zs.PersonInfo.JobWantedStatus);
            Assert.Equal(310000, zs.Intention.ExpectWorkCityID);
            // The expected salary becomes 10000, and the job's salary range is split into a
            // minimum of 8000 and a maximum of 10000.
            Assert.Equal(10000, zs.Intention.ExpectSalary);
            Assert.Equal(8000, zs.Experience.Single().MinSalary);
            Assert.Equal(10000, zs.Experience.Single().MaxSalary);
            Assert.Equal(CorpNatureEnum.Private, zs.Experience.Single().Nature);
            Assert.Equal(EducationEnum.Undergraduate, zs.Education.Single().Education);
            // Skill time in years becomes months: 3 years gives 36.
            Assert.Equal(36, zs.ProfessionalSkill.Single().UseTime);
            Assert.Equal(MasterDegreeEnum.Master, zs.ProfessionalSkill.Single().Degree);
            Assert.Equal(LanguageTypeEnum.English, zs.Language.Single().LanguageType);
            Assert.Equal(MasterDegreeEnum.Good, zs.Language.Single().Degree);
            Assert.Single(zs.Train);
            Assert.Single(zs.Practice);
            // A new ResumeModel has an empty Practice list, not null.
            Assert.Empty(new ResumeModel().Practice);

            var ls = resumes["李四"];
            // An unknown city keeps its name with id 0, and empty source lists give empty lists.
            Assert.Equal(0, ls.PersonInfo.LiveCityID);
            Assert.Equal("拉萨", ls.PersonInfo.LiveCityName);
            Assert.Empty(ls.Experience);
            Assert.Empty(ls.Education);
            Assert.Equal(120000, resumes["王五"].PersonInfo.LiveCityID);
            // A plain 3000-5000 range and the same range written with the thousand character both
            // give a minimum of 3000 and a maximum of 5000.
            Assert.All(resumes["王五"].Experience, o => Assert.Equal("3000-5000", o.MinSalary + "-" + o.MaxSalary));
        }

        [Fact]
        public void CopyMongo2CopiesResumeTestStartingAfterGetCount()
        {
            // The source is resume_test, and each document gets its own Id on insert.
            var test = mor.Get<ResumeModel>("resume_test");
            Clear(test);
            test.InsertMany(new[] { "a", "b", "c" }.Select(o => new ResumeModel { ResumeName = o, TxtContent = o + " text" }));

            Clear(mor.Resume);
            Start(new CopyMongo2Handler(Args()));
            Hosts.WaitFor(() => Count(mor.Resume) == 3);
            // The copy keeps the source Ids and their order.
            Assert.Equal(test.Find(Builders<ResumeModel>.Filter.Empty).ToList().Select(o => o.Id + o.TxtContent),
                mor.Resume.Find(Builders<ResumeModel>.Filter.Empty).ToList().Select(o => o.Id + o.TxtContent));

            Clear(mor.Resume);
            // /getCount 1 skips the first source document, so only b and c arrive.
            Start(new CopyMongo2Handler(Args("/getCount", "1")));
            Hosts.WaitFor(() => Count(mor.Resume) == 2);
            // The pause gives any late extra copy time to show up before the exact check.
            Thread.Sleep(1500);
            Assert.Equal(new[] { "b", "c" }, mor.Resume.Find(Builders<ResumeModel>.Filter.Empty).ToList().Select(o => o.ResumeName));

            // run again over the same data: the duplicate _id is refused and logged, one resume per _id stays
            var logged = File.Exists("Log/Error.log") ? File.ReadAllText("Log/Error.log").Length : 0;
            Start(new CopyMongo2Handler(Args()));
            // E11000 is MongoDB's duplicate-key error code, so the wait ends once the handler has
            // hit a resume it already copied.
            Hosts.WaitFor(() => File.Exists("Log/Error.log") && File.ReadAllText("Log/Error.log").Substring(logged).Contains("E11000"));
            Thread.Sleep(1500);
            Assert.Equal(new[] { "a", "b", "c" }, mor.Resume.Find(Builders<ResumeModel>.Filter.Empty).ToList().Select(o => o.ResumeName).OrderBy(o => o));
            // The Id of source document b appears in Data.log.
            Assert.Contains(test.Find(Builders<ResumeModel>.Filter.Eq(o => o.ResumeName, "b")).Single().Id.ToString(), File.ReadAllText("Log/Data.log"));
        }

        /// <summary>
        /// Stands for the operator: ReadLine waits until the test says exit.
        /// </summary>
        class Operator : TextReader
        {
            /// <summary>
            /// Set by the test when the command may end; until then ReadLine blocks the handler's
            /// read.
            /// </summary>
            public readonly ManualResetEvent Exit = new ManualResetEvent(false);
            public override string ReadLine() { Exit.WaitOne(); return "exit"; }
        }

        /// <summary>
        /// The movie records; MovieInfo has no Id, so they are read as documents.
        /// </summary>
        static List<MongoDB.Bson.BsonDocument> Records()
        {
            // An empty filter document matches every record.
            return mor.Get<MongoDB.Bson.BsonDocument>("movie").Find(new MongoDB.Bson.BsonDocument()).ToList();
        }

        static string RunRecvTsMovie(string dir, string[] args, Action whileRunning)
        {
            // Console.In is process-wide, so it is restored in the finally block.
            var op = new Operator();
            var old = Console.In;
            Console.SetIn(op);
            try
            {
                string result = null;
                var handler = new RecvTsMovieHandler(Args(new[] { "/PathName", dir }.Concat(args).ToArray()));
                var run = new Thread(() => result = handler.Do());
                run.Start();
                // The handler gets a second to start watching the folder before whileRunning
                // writes segments.
                Thread.Sleep(1000);
                whileRunning();
                // Releasing the operator makes ReadLine return exit, which ends Do and lets Join
                // return.
                op.Exit.Set();
                run.Join();
                return result;
            }
            finally { Console.SetIn(old); }
        }

        [Fact]
        public void RecvTsMovieSavesThePreviousSegmentAndRecordsIt()
        {
            // This is the collection the handler writes its records to; it is cleared so the count
            // starts at zero.
            var movie = RecvTsMovieHandler.mor_movie.movie;
            Clear(movie);
            // A fresh folder name per run keeps segments of other runs out.
            var dir = "hls-" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "x_1.ts"), "segment 1");
            // Saved copies go to a sibling folder ending in _Save, under a folder named for today.
            var saved = Path.Combine(dir + "_Save", DateTime.Today.ToString("yyyy-MM-dd"), "x_1.ts");

            // Writing x_2 is what moves x_1: a segment is saved and recorded only once a later one
            // appears.
            var result = RunRecvTsMovie(dir, new string[0], () =>
            {
                File.WriteAllText(Path.Combine(dir, "x_2.ts"), "segment 2");
                Hosts.WaitFor(() => Count(movie) == 1, 20);
            });

            // The handler returns the empty string after exit.
            Assert.Equal("", result);
            Assert.Equal("segment 1", File.ReadAllText(saved));
            var record = Records().Single();
            // Index is the number after the underscore in the file name, and Url is the saved path
            // relative to the save root, starting with ~/.
            Assert.Equal(1, record["Index"].AsInt32);
            Assert.Equal("~/" + DateTime.Today.ToString("yyyy-MM-dd") + "/x_1.ts", record["Url"].AsString);
        }

        [Fact]
        public void RecvTsMovieDropsTheOlderHalfWhenTheDiskIsShort()
        {
            var movie = RecvTsMovieHandler.mor_movie.movie;
            Clear(movie);
            var dir = "hls-" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(dir);
            // Two old day folders and their records take the place of earlier saved segments.
            foreach (var day in new[] { "2000-01-01", "2000-01-02" }) Directory.CreateDirectory(Path.Combine(dir + "_Save", day));
            movie.InsertOne(new RecvTsMovieHandler.MovieInfo { Index = 7, CreateAt = new DateTime(2000, 1, 1, 12, 0, 0), Url = "~/2000-01-01/x_7.ts" });
            movie.InsertOne(new RecvTsMovieHandler.MovieInfo { Index = 8, CreateAt = new DateTime(2000, 1, 2, 12, 0, 0), Url = "~/2000-01-02/x_8.ts" });
            File.WriteAllText(Path.Combine(dir, "x_4.ts"), "segment 4");

            // The free-space minimum is set high so the handler finds the disk short when it
            // saves.
            RunRecvTsMovie(dir, new[] { "/DiskMinFreeSize", "100000000" }, () =>
            {
                // the first segment has none before it to save: today's folder waits for the next one
                File.WriteAllText(Path.Combine(dir, "x_0.ts"), "segment 0");
                // The pause keeps x_0 and x_5 apart as separate events.
                Thread.Sleep(500);
                File.WriteAllText(Path.Combine(dir, "x_5.ts"), "segment 5");
                // The wait ends when the records are exactly 4 and 8: index 7, in the older day,
                // has been dropped and one new segment recorded.
                Hosts.WaitFor(() => Records().Select(o => o["Index"].AsInt32).OrderBy(o => o).SequenceEqual(new[] { 4, 8 }), 20);
            });

            // The older of the two day folders is deleted and the newer one kept.
            Assert.False(Directory.Exists(Path.Combine(dir + "_Save", "2000-01-01")));
            Assert.True(Directory.Exists(Path.Combine(dir + "_Save", "2000-01-02")));
        }
    }
}

namespace Backend.Tests
{
    /// <summary>
    /// The other ways into the Mongo stand-in: mor_Helper, mor's other collections and 006's MongoDBHelper.
    /// </summary>
    public class MongoLibraryTests
    {
        public MongoLibraryTests() { Hosts.Mongo(); }

        [Fact]
        public void MorHelperAndMongoDBHelperReachTheSameCollections()
        {
            var coll = mor.testModels;
            coll.DeleteMany(Builders<TestModel>.Filter.Empty);
            coll.Insert(new TestModel { id = 1, names = new List<string> { "a" } });
            mor_Helper.InsertMany(coll, new[] { new TestModel { id = 2 }, new TestModel { id = 3 } });
            // Insert(null) and an empty InsertMany add nothing, so the count stays at three.
            coll.Insert(null);
            mor_Helper.InsertMany(coll, new TestModel[0]);
            Assert.Equal(3, coll.CountAsync().GetSyncTaskResult());
            // The Gt filter counts only ids above 1, giving two.
            Assert.Equal(2, coll.CountAsync(Builders<TestModel>.Filter.Gt(o => o.id, 1)).GetSyncTaskResult());

            var db = CVJianLi.Utils.MongoDBHelper.GetMongoDB();
            // MongoDBHelper reaches the same TestModel collection, where the id property is stored
            // as _id.
            var docs = db.GetCollection<MongoDB.Bson.BsonDocument>("TestModel").Find(new MongoDB.Bson.BsonDocument()).ToListInline();
            Assert.Equal(new[] { 1, 2, 3 }, docs.Select(o => o["_id"].AsInt32));
            Assert.Equal("a", docs[0]["names"][0].AsString);
            // A connection string and database name can be passed explicitly, and without them the
            // default database is named ptr.
            Assert.Equal("other", CVJianLi.Utils.MongoDBHelper.GetMongoDB("mongodb://127.0.0.1:27217", "other").DatabaseNamespace.DatabaseName);
            Assert.Equal("ptr", CVJianLi.Utils.MongoDBHelper.GetMongoDB().DatabaseNamespace.DatabaseName);
        }

        [Fact]
        public void RowDataCollectionsReadDocumentsAsDictionaries()
        {
            mor.Resume.DeleteMany(Builders<ResumeModel>.Filter.Empty);
            mor.Resume.Insert(new ResumeModel { ResumeName = "dict", PersonInfo = new ResumeBaseModel.PersonInfoModel { Name = "n" } });
            // ResumeDict reads the Resume documents as dictionaries: fields by name, nested
            // objects as IDictionary.
            var row = mor.ResumeDict.Find(Builders<mor.ResumeDictModel>.Filter.Empty).ToListInline().Single();
            Assert.Equal("dict", row["ResumeName"]);
            Assert.Equal("n", ((IDictionary<string, object>)row["PersonInfo"])["Name"]);
        }
    }
}
