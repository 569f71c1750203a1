/*
 * Copies every job-seeker record in the jianli collection into a new resume document and
 * bulk-inserts the results through mor.Resume, using a three-stage producer/consumer pipeline. A
 * reader thread streams records into the ReadData queue, the calling thread hands each one to the
 * thread pool for conversion into ResumeModel, and a writer thread drains ConvertedData in batches
 * of up to 1000. The two queues are shared between threads and are only touched under named lock
 * objects, one per queue. A fourth thread shows the counters and per-second rates in the console
 * title. Conversion is a chain of Set* mappers that turn the source's free-text labels into enums.
 */
using DbEnt;
using MongoDB.Bson;
using MongoDB.Driver;
using MyCmn;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using MimeVio.Model;

namespace ExecApp
{
    public class CopyMongoHandler : ICommandHandler
    {
        /// <summary>
        /// Count of records taken from the cursor, including null and failed ones; it is also the
        /// Skip offset used when the reader reopens the query, so it must stay aligned with the
        /// cursor position.
        /// </summary>
        int getCount = 0;

        /// <summary>
        /// Raised by ToResumeModel only after every Set* step has succeeded, so failed conversions
        /// never count here.
        /// </summary>
        int procCount = 0;
        /// <summary>
        /// Only the writer thread raises this, and only after a whole batch has been inserted.
        /// </summary>
        int insertedCount = 0;
        /// <summary>
        /// Counts null reads and every document of a batch whose insert threw.
        /// </summary>
        int errCount = 0;

        /// <summary>
        /// 读取到的信息
        /// </summary>
        volatile Queue<JobSeekerInfo> ReadData = new Queue<JobSeekerInfo>();
        /// <summary>
        /// 已经转换的数据
        /// </summary>
        Queue<ResumeModel> ConvertedData = new Queue<ResumeModel>();

        /// <summary>
        /// Holds the source collection accessor; each call of jianli asks mor.Get for the
        /// collection by that name.
        /// </summary>
        public class mor_old
        {
            public static CopyMongoHandler Handler { get; set; }

            public static IMongoCollection<JobSeekerInfo> jianli { get { return mor.Get<JobSeekerInfo>("jianli"); } }
        }

        public CopyMongoHandler(CmdArgs arg)
        {
            arg.ToModel(this);
        }

        /// <summary>
        /// Starts the status, reader and writer threads, then stays in its own loop as the
        /// conversion dispatcher; that loop has no exit, so no value is handed back while the copy
        /// runs.
        /// </summary>
        public string Do()
        {
            Log.To("Info", "从 jianli 到 ptr 库，开始！");
            // Max 128 worker and 32 I/O threads, min 64 and 16, so the pool creates up to 64
            // workers on demand for the conversion items without its usual slow ramp-up.
            System.Threading.ThreadPool.SetMaxThreads(128, 32);
            System.Threading.ThreadPool.SetMinThreads(64, 16);
            // The count is taken once; the reader stops when getCount reaches it, so documents
            // added after this point are not read.
            long count = mor_Helper.CountAsync(mor_old.jianli).GetAwaiter().GetResult();
            Log.To("Info", "总共：" + count);


            int prevProcCount = 0;
            int prevInsertCount = 0;
            // Status thread: sampling the counters once a second makes each difference a
            // per-second rate, e.g. procCount 5200 after 4000 a second earlier shows 转速 1200.
            new Action(delegate
            {
                while (true)
                {
                    Console.Title = "读取：" + getCount + ",处理：" + procCount + ",入库：" + insertedCount
                         + ",ReadData:" + ReadData.Count
                        + ",ConvertData:" + ConvertedData.Count + ",转速：" + (procCount - prevProcCount)
                        + ",入库速:" + (insertedCount - prevInsertCount)
                        + ",Runing:" + Process.GetCurrentProcess().Threads.Count;
                    prevProcCount = procCount;
                    prevInsertCount = insertedCount;
                    System.Threading.Thread.Sleep(1000);
                }
            }).BeginInvoke(null, null);

            var filter = Builders<JobSeekerInfo>.Filter.Empty;
            {

                // Reader thread: it fills ReadData and owns getCount, except that the status
                // thread reads it.
                new Action(delegate
                {
                    while (true)
                    {
                        if (getCount >= count) break;
                        try
                        {
                            // Reopening the query with Skip(getCount) lets the loop resume after
                            // an exception at the first record it has not yet counted, instead of
                            // starting over.
                            mor_old.jianli.Find(filter).Skip(getCount).ForEachAsync(info =>
                            {
                                // A null record still advances getCount so the Skip offset stays
                                // in step with the cursor.
                                if (info == null)
                                {
                                    MyConsole.WriteLine("查到空实体", ConsoleColor.Yellow);
                                    getCount++;
                                    errCount++;
                                    return;
                                }
                                // The dispatcher takes records out under the same "ReadData" lock
                                // name.
                                lock (MyObject.GetLockObject("ReadData"))
                                {
                                    ReadData.Enqueue(info);
                                    getCount++;
                                }
                            }).GetAwaiter().GetResult();
                        }
                        catch
                        {
                            // On any exception the current position is counted as skipped, so a
                            // record that fails every time cannot stall the loop; the one-second
                            // pause keeps a failing server from being hit in a tight loop.
                            Log.To("Error", "读取时跳过了一条数据：" + getCount);
                            getCount++;
                            Thread.Sleep(1000);
                        }
                    }
                }).BeginInvoke(null, null);
            }

            // Gives the reader a five-second head start before the writer and the dispatcher begin
            // draining.
            Thread.Sleep(5000);

            {
                // Writer thread: it moves converted resumes out of ConvertedData and inserts them
                // in batches.
                new Action(delegate
                {
                    while (true)
                    {
                        List<ResumeModel> resumes = new List<ResumeModel>();
                        lock (MyObject.GetLockObject("ConvertedData"))
                        {
                            if (ConvertedData.Count == 0)
                            {
                                // No Pulse is issued on this lock, so the wait only releases the
                                // lock and wakes after 100 ms, acting as a timed poll.
                                Monitor.Wait(MyObject.GetLockObject("ConvertedData"), 100);
                                continue;
                            }
                            // Caps a batch at 1000; e.g. 2500 queued resumes are sent as 1000,
                            // 1000 and 500 on successive loops.
                            int batchSize = Math.Min(ConvertedData.Count, 1000);
                            for (int i = 0; i < batchSize; i++)
                            {
                                var o = ConvertedData.Dequeue();
                                // Null entries are dropped from the batch; "$" is printed only
                                // while more items are still queued.
                                if (o == null)
                                {
                                    if (ConvertedData.Count > 0) MyConsole.Write("$", ConsoleColor.Green);
                                }
                                else resumes.Add(o);
                            }
                        }
                        // A batch made only of nulls skips the insert and goes straight back to
                        // the queue.
                        if (resumes.Any() == false) continue;
                        ToMongo(resumes);
                        // With less than a full batch waiting, a one-second pause lets the queue
                        // grow so inserts stay large; with a backlog the loop goes on at once.
                        if (ConvertedData.Count < 1000)
                        {
                            Thread.Sleep(1000);
                        }
                    }
                }).BeginInvoke(null, null);
            }

            // Dispatcher loop on the calling thread: it takes one record at a time and queues its
            // conversion on the thread pool.
            while (true)
            {
                // When fewer than 100 records are waiting, a pause lets the reader get ahead so
                // the loop does not spin on an almost empty queue.
                if (ReadData.Count < 100) Thread.Sleep(1000);
                // Backpressure: dispatch stops while more than 90000 converted resumes wait for
                // the writer, which caps how many sit in memory.
                if (ConvertedData.Count > 90000) { Thread.Sleep(50); continue; }//防止队列数据过多，导致内存不足，而死机
                JobSeekerInfo info = null;
                lock (MyObject.GetLockObject("ReadData"))
                {
                    if (ReadData.Count == 0)
                    {
                        Monitor.Wait(MyObject.GetLockObject("ReadData"), 100);
                        continue;
                    }
                    // Dequeued under the lock, so the reader and the dispatcher never touch the
                    // queue at the same time.
                    info = ReadData.Dequeue();
                }
                if (info == null)
                {
                    if (ReadData.Count > 0) MyConsole.Write(">", ConsoleColor.Green);
                }
                else
                {
                    // Conversions run in parallel on pool threads, so ConvertedData fills in
                    // completion order, not read order.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        JobSeekerInfo sqlJianli = (JobSeekerInfo)o;
                        ResumeModel resume = null;
                        // Any exception in conversion leaves resume null; the record is then
                        // reported in gray by Id and Name and dropped without raising errCount.
                        try { resume = ToResumeModel(sqlJianli); }
                        catch { }
                        if (resume == null)
                        {
                            MyConsole.WriteLine("转换失败:" + sqlJianli.Id + "," + sqlJianli.Name.AsString(""), ConsoleColor.Gray);
                            return;
                        }
                        // The writer dequeues under the same "ConvertedData" lock name.
                        lock (MyObject.GetLockObject("ConvertedData")) { ConvertedData.Enqueue(resume); }
                    }, info);
                }
            }
        }

        /// <summary>
        /// Inserts one batch through mor_Helper.InsertMany; the batch succeeds or fails as a unit,
        /// so on an exception every document in it is counted in errCount and its Ids are logged.
        /// </summary>
        private void ToMongo(List<ResumeModel> resumes)
        {
            if (resumes.Any() == false) return;
            try
            {
                mor_Helper.InsertMany(mor.Resume, resumes);
                insertedCount += resumes.Count;
            }
            catch (Exception e)
            {
                errCount += resumes.Count;
                try
                {
                    // The Ids go to the Data log alone and to the Error log together with the
                    // message and stack trace; if logging throws, the original message is written
                    // to the console instead.
                    Log.To("Data", resumes.Select(o => o.Id.AsString("")).Join(","));
                    Log.To("Error", resumes.Select(o => o.Id.AsString("")).Join(",") + "," + e.Message + "\n" + e.StackTrace);
                }
                catch (Exception e2) { MyCmn.MyConsole.WriteLine(e.Message, ConsoleColor.Red); MyCmn.MyConsole.Debugger(e2.Message); }
            }
        }

        /// <summary>
        /// Builds a resume from one source record; the mappers run in this order because
        /// SetEducation writes into the PersonInfo that SetPersonInfo creates.
        /// </summary>
        private ResumeModel ToResumeModel(JobSeekerInfo o)
        {
            ResumeModel ret = new ResumeModel();
            // A fresh ObjectId is made for each conversion, so the target Id does not depend on
            // the source record's Id.
            ret.Id = ObjectId.GenerateNewId();
            ret.ResumeName = o.Name;
            ret.CheckCode = o.CheckCode;
            ret.CreateAt = o.CreateTime.Iif(t => t.HasValue() == false, DateTime.Now);
            // Collapses each run of whitespace into one space, e.g. "Java\r\n\t  C#" becomes "Java
            // C#".
            ret.TxtContent = new Regex("\\s+", RegexOptions.Compiled).Replace(o.JianLiContentTXT, " ");

            SetPersonInfo(ret, o);
            SetIntention(ret, o);
            SetEducation(ret, o);
            SetExperience(ret, o);
            SetProject(ret, o);
            SetTrain(ret, o);
            SetLanguage(ret, o);
            SetCertificate(ret, o);
            SetProfessionalSkill(ret, o);
            SetAdditionalInfo(ret, o);
            SetPractice(ret, o);
            Interlocked.Increment(ref procCount);
            return ret;
        }

        private void SetPractice(ResumeModel ret, JobSeekerInfo info)
        {
            // The list is created before the empty check, so a resume always carries an empty list
            // rather than null when the source has no entries; the other Set* list mappers follow
            // the same pattern.
            if (ret.Practice == null) ret.Practice = new List<ResumeBaseModel.PracticeModel>();
            if (info.SchoolPracticeInfos.HasData() == false) return;
            foreach (var item in info.SchoolPracticeInfos)
            {
                var o = new ResumeBaseModel.PracticeModel();
                o.Name = item.PracticeName;
                o.Remark = item.PracticeDescription;
                o.StartAt = item.SchoolStartYM.AsDateTime();
                o.EndAt = item.SchoolEndYM.AsDateTime();
                ret.Practice.Add(o);
            }
        }

        private void SetAdditionalInfo(ResumeModel ret, JobSeekerInfo info)
        {
            if (ret.AdditionalInfo == null) ret.AdditionalInfo = new List<ResumeBaseModel.AdditionalInfoModel>();
            if (info.OtherExperienceInfos.HasData() == false) return;
            foreach (var item in info.OtherExperienceInfos)
            {
                var o = new ResumeBaseModel.AdditionalInfoModel();
                o.Subject = item.OtherTitle;
                o.Content = item.OtherDescription;
                ret.AdditionalInfo.Add(o);
            }
        }

        private void SetProfessionalSkill(ResumeModel ret, JobSeekerInfo info)
        {
            if (ret.ProfessionalSkill == null) ret.ProfessionalSkill = new List<ResumeBaseModel.ProfessionalSkillModel>();
            if (info.ProfessionalSkills.HasData() == false) return;
            foreach (var item in info.ProfessionalSkills)
            {
                var o = new ResumeBaseModel.ProfessionalSkillModel();
                o.Name = item.SkillName;
                var str = item.SkillTime.AsString("");
                int month = 0;
                // "月" means the figure is already in months; "年" means years, multiplied by 12, so
                // a figure of 1.5 years gives 18 months. Text with neither sign leaves 0.
                if (str.Contains("月")) month = str.TakeOutInt();
                else if (str.Contains("年")) month = (str.TakeOutDouble(0) * 12).AsInt();
                o.UseTime = month;
                str = item.SkillLevel.AsString("");
                // Labels are matched exactly; any other text, including empty, keeps the lowest
                // level Understand.
                MasterDegreeEnum level = MasterDegreeEnum.Understand;
                if (str == "一般") level = MasterDegreeEnum.General;
                if (str == "良好") level = MasterDegreeEnum.Good;
                if (str == "熟练") level = MasterDegreeEnum.Skilled;
                if (str == "精通") level = MasterDegreeEnum.Master;
                o.Degree = level;
                ret.ProfessionalSkill.Add(o);
            }
        }

        private void SetCertificate(ResumeModel ret, JobSeekerInfo info)
        {
            if (ret.Certificate == null) ret.Certificate = new List<ResumeBaseModel.CertificateModel>();
            if (info.CertificateInfos.HasData() == false) return;
            foreach (var item in info.CertificateInfos)
            {
                var o = new ResumeBaseModel.CertificateModel();
                o.Name = item.CertificateName;
                o.GetAt = item.CertificateYM.AsDateTime();
                o.Remark = item.CertificateDesc;
                ret.Certificate.Add(o);
            }
        }

        private void SetLanguage(ResumeModel ret, JobSeekerInfo info)
        {
            if (ret.Language == null) ret.Language = new List<ResumeBaseModel.LanguageModel>();
            if (info.LanguageInfos.HasData() == false) return;
            foreach (var item in info.LanguageInfos)
            {
                var o = new ResumeBaseModel.LanguageModel();
                var str = item.LanguageClassify.AsString("");
                // Exact match on the language label; anything not listed stays Unknown.
                var lanType = LanguageTypeEnum.Unknown;
                if (str == "英语") lanType = LanguageTypeEnum.English;
                if (str == "日语") lanType = LanguageTypeEnum.Japanese;
                if (str == "俄语") lanType = LanguageTypeEnum.Russian;
                if (str == "阿拉伯语") lanType = LanguageTypeEnum.Arabic;
                if (str == "德语") lanType = LanguageTypeEnum.German;
                if (str == "西班牙语") lanType = LanguageTypeEnum.Spanish;
                if (str == "葡萄牙语") lanType = LanguageTypeEnum.Portuguese;
                if (str == "意大利语") lanType = LanguageTypeEnum.Italian;
                if (str == "韩语/朝鲜语") lanType = LanguageTypeEnum.Korean;
                if (str == "普通话") lanType = LanguageTypeEnum.Mandarin;
                if (str == "粤语") lanType = LanguageTypeEnum.Cantonese;
                if (str == "闽南语") lanType = LanguageTypeEnum.Taiwanese;
                if (str == "上海话") lanType = LanguageTypeEnum.Shanghai;
                if (str == "其它") lanType = LanguageTypeEnum.Other;
                o.LanguageType = lanType;
                str = item.LanguageDescription.AsString("");
                // Spoken, read/write and listen/speak levels are each mapped on their own with the
                // same five-label table and the same Understand default.
                MasterDegreeEnum level = MasterDegreeEnum.Understand;
                if (str == "一般") level = MasterDegreeEnum.General;
                if (str == "良好") level = MasterDegreeEnum.Good;
                if (str == "熟练") level = MasterDegreeEnum.Skilled;
                if (str == "精通") level = MasterDegreeEnum.Master;
                o.Degree = level;

                str = item.ReadwriteDescription.AsString("");
                level = MasterDegreeEnum.Understand;
                if (str == "一般") level = MasterDegreeEnum.General;
                if (str == "良好") level = MasterDegreeEnum.Good;
                if (str == "熟练") level = MasterDegreeEnum.Skilled;
                if (str == "精通") level = MasterDegreeEnum.Master;
                o.ReadWriteLevel = level;

                str = item.ListenspeakDescription.AsString("");
                level = MasterDegreeEnum.Understand;
                if (str == "一般") level = MasterDegreeEnum.General;
                if (str == "良好") level = MasterDegreeEnum.Good;
                if (str == "熟练") level = MasterDegreeEnum.Skilled;
                if (str == "精通") level = MasterDegreeEnum.Master;
                o.ListenSpeekLevel = level;

                ret.Language.Add(o);
            }
        }

        private void SetTrain(ResumeModel ret, JobSeekerInfo info)
        {
            if (ret.Train == null) ret.Train = new List<ResumeBaseModel.TrainModel>();
            if (info.TrainingInfos.HasData() == false) return;
            foreach (var item in info.TrainingInfos)
            {
                var o = new ResumeBaseModel.TrainModel();
                o.StartAt = item.TrainingStartYM.AsDateTime();
                o.EndAt = item.TrainingEndYM.AsDateTime();
                o.TrainingInstitution = item.TrainingCompany;
                o.TrainingPlace = item.TrainingCity;
                o.Name = item.TrainingName;
                o.Certificate = item.TrainingCertifier;
                o.Remark = item.TrainingDescription;
                ret.Train.Add(o);
            }
        }

        private void SetProject(ResumeModel ret, JobSeekerInfo info)
        {
            if (ret.Project == null) ret.Project = new List<ResumeBaseModel.ProjectModel>();
            if (info.ProjectExperiences.HasData() == false) return;
            foreach (var item in info.ProjectExperiences)
            {
                var o = new ResumeBaseModel.ProjectModel();
                o.StartAt = item.ProjectStartYM.AsDateTime();
                o.EndAt = item.ProjectEndYM.AsDateTime();
                o.Name = item.ProjectName;
                o.Remark = item.ProjectDescription;
                o.MyDuty = item.DutyDescription;
                ret.Project.Add(o);
            }
        }

        private void SetExperience(ResumeModel ret, JobSeekerInfo info)
        {
            if (ret.Experience == null) ret.Experience = new List<ResumeBaseModel.ExperienceModel>();
            if (info.JobExperiences.HasData() == false) return;
            foreach (var item in info.JobExperiences)
            {
                var o = new ResumeBaseModel.ExperienceModel();
                o.StartAt = item.JobExStartYM.AsDateTime();
                o.EndAt = item.JobExEndYM.AsDateTime();
                o.Corporation = item.CompanyName;
                o.IndustryName = item.CompanyIndustry;

                var str = item.CompanyScale.AsString("");
                // Every check runs and the last match wins, so order matters: "5000-10000" first
                // matches 500/1000, then 1000/5000, and ends as In5K10K.
                var corpSize = CorpSizeEnum.Unknown;
                if (str.Contains("小于") && str.Contains("50")) corpSize = CorpSizeEnum.Less50;
                // The second search starts two characters after the first "50", so "50-150"
                // matches while "150-500" does not, because there the "50" found is inside "150"
                // and no later "150" follows.
                if (str.IndexOf("50") >= 0 && str.IndexOf("150", str.IndexOf("50") + 2) > 0) corpSize = CorpSizeEnum.In50150;
                if (str.Contains("150") && str.Contains("500")) corpSize = CorpSizeEnum.In150500;
                if (str.Contains("500") && str.Contains("1000")) corpSize = CorpSizeEnum.In5001K;
                if (str.Contains("1000") && str.Contains("5000")) corpSize = CorpSizeEnum.In1K5K;
                if (str.Contains("5000") && str.Contains("10000")) corpSize = CorpSizeEnum.In5K10K;
                if (str.Contains("大于") && str.Contains("10000")) corpSize = CorpSizeEnum.More10K;
                o.Size = corpSize;

                str = item.CompanyAttr.AsString("");
                var corpNat = CorpNatureEnum.Unknown;
                // Later matches override earlier ones: "非欧美" also contains "欧美", so a
                // non-European/American foreign firm first matches here and is then corrected by
                // the next line.
                if (str.Contains("外资") && str.Contains("欧美")) corpNat = CorpNatureEnum.ForeignEuropeAmerica;
                if (str.Contains("外资") && str.Contains("非欧美")) corpNat = CorpNatureEnum.ForeignNotEuropeAmerica;
                if (str.Contains("合资")) corpNat = CorpNatureEnum.JointVenture;
                if (str.Contains("国企")) corpNat = CorpNatureEnum.StateOwned;
                if (str.Contains("民营")) corpNat = CorpNatureEnum.Private;
                if (str.Contains("上市")) corpNat = CorpNatureEnum.Listed;
                if (str.Contains("创业")) corpNat = CorpNatureEnum.Startup;
                if (str.Contains("外企代表")) corpNat = CorpNatureEnum.ForeignOffice;
                if (str.Contains("政府机关")) corpNat = CorpNatureEnum.Government;
                if (str.Contains("非营利")) corpNat = CorpNatureEnum.NonProfit;
                o.Nature = corpNat;

                o.PositionName = item.JobPosition;
                o.Remark = item.JobDescription;
                o.Department = item.Department;
                str = item.JobCharge.AsString("");
                // Looks for the range separator "到", then "-", then the full-width "－"; a
                // separator at position 0 is treated like no separator and the next one is tried.
                int idx = str.IndexOf("到");
                if (idx <= 0)
                {
                    idx = str.IndexOf("-");
                }

                if (idx <= 0)
                {
                    idx = str.IndexOf("－");
                }

                // The minimum salary comes from the text before the separator and the maximum from
                // the text starting at it, e.g. "5000-8000" is split at index 4 into "5000" and
                // "-8000".
                o.MinSalary = MyString.Slice(str, 0, idx).TakeOutDoubleWithUint(0).AsInt();
                o.MaxSalary = str.Slice(idx).TakeOutDoubleWithUint(0).AsInt();
                ret.Experience.Add(o);
            }
        }

        private void SetEducation(ResumeModel ret, JobSeekerInfo info)
        {
            if (ret.Education == null) ret.Education = new List<ResumeBaseModel.EducationModel>();
            // With no education entries the method returns here, leaving PersonInfo.Education as
            // it was.
            if (info.Educations.HasData() == false) return;
            foreach (var item in info.Educations)
            {
                var o = new ResumeBaseModel.EducationModel();
                o.StartAt = item.EduStartYM.AsDateTime();
                o.EndAt = item.EduEndYM.AsDateTime();
                o.School = item.EduSchoolName;
                o.Major = item.EduProfessionName;
                var str = item.EduDegreesName.AsString("");
                var edType = EducationEnum.Unknown;
                if (str == "小学") edType = EducationEnum.Primary;
                if (str == "初中") edType = EducationEnum.JuniorMiddle;
                if (str == "高中") edType = EducationEnum.SeniorHigh;
                if (str == "中专") edType = EducationEnum.SecondarySpecialized;
                if (str == "大专") edType = EducationEnum.JuniorCollege;
                if (str == "本科") edType = EducationEnum.Undergraduate;
                if (str == "研究生") edType = EducationEnum.Graduate;
                if (str == "博士") edType = EducationEnum.Doctor;
                o.Education = edType;
                ret.Education.Add(o);
            }
            // Keeps the largest numeric enum value across all entries, so the highest degree
            // listed becomes the person's education level.
            int ed = 0;
            foreach (var item in ret.Education)
            {
                ed = item.Education.AsInt(0) > ed ? item.Education.AsInt(0) : ed;
            }
            ret.PersonInfo.Education = ed.ToEnum<EducationEnum>();
        }

        private void SetIntention(ResumeModel ret, JobSeekerInfo o)
        {
            if (ret.Intention == null)
            {
                ret.Intention = new ResumeBaseModel.IntentionModel();
            }
            var intention = ret.Intention;
            intention.SelfEvaluation = o.SelfJudge;
            intention.ExpectWorkCityID = CityModel.FindIdByName(o.HopeCity);
            intention.ExpectWorkCityName = o.HopeCity;
            intention.IndustryName = o.HopeIndustry;
            intention.PositionName = o.HopeCareer;
            // The number in the text is scaled by 10000 when it contains "万", e.g. "2万" gives
            // 20000 and "8000" gives 8000.
            intention.ExpectSalary = o.HopeMoney.AsString("").TakeOutInt(0) * (o.HopeMoney.AsString("").Contains("万") ? 10000 : 1);
            intention.ArriveAt = o.SeekerStartFrom.AsDateTime();
            intention.WorkTimeType = o.HopeJobAttr == "全职" ? WorkTimeTypeEnum.FullTime : o.HopeJobAttr == "兼职" ? WorkTimeTypeEnum.FullTime : o.HopeJobAttr == "实习" ? WorkTimeTypeEnum.FullTime : WorkTimeTypeEnum.FullTime;//全职，兼职，实习
        }

        private void SetPersonInfo(ResumeModel ret, JobSeekerInfo o)
        {
            if (ret.PersonInfo == null)
            {
                ret.PersonInfo = new ResumeBaseModel.PersonInfoModel();
            }

            var personInfo = ret.PersonInfo;
            personInfo.Name = o.Name;
            // Any value other than exactly "男", including null or empty, maps to Female.
            personInfo.Sex = o.Gender == "男" ? SexEnum.Male : SexEnum.Female;
            personInfo.BirthDay = o.BirthYMD.AsDateTime();
            personInfo.Mobile = o.Phone;
            personInfo.Email = o.Email;
            if (o.WorkPeriod.HasValue)
                personInfo.StartWorkAt = DateTime.Today.AddYears(-o.WorkPeriod.Value);
            personInfo.LiveCityID = CityModel.FindIdByName(o.NowCity);
            personInfo.LiveCityName = o.NowCity;
            // Only the exact labels "正在寻找" and "观望" map to Seeking and Look; anything else becomes
            // NoWill.
            personInfo.JobWantedStatus = o.JobStatus == "正在寻找" ? JobWantedStatusEnum.Seeking : o.JobStatus == "观望" ? JobWantedStatusEnum.Look : JobWantedStatusEnum.NoWill;
            // NativePlace holds the city Id looked up from the HuKou text, while SourceNativePlace
            // keeps the raw NativePlace text.
            personInfo.NativePlace = CityModel.FindIdByName(o.HuKou);
            personInfo.SourceNativePlace = o.NativePlace;
            personInfo.Ethnic = o.National;
            // The identity type is fixed to the national ID card label for every record.
            personInfo.IdentityName = "身份证";
            personInfo.IdentityCode = o.IdentityCode;
            personInfo.Height = o.SeekerHeight.TakeOutInt();
            // Married and Unmarried need the exact labels; any other value is stored as Secret.
            personInfo.MaritalStatus = o.MaritalStatus == "已婚" ? MaritalStatusEnum.Married : o.MaritalStatus == "未婚" ? MaritalStatusEnum.Unmarried : MaritalStatusEnum.Secret;
            // Five exact political-status labels are recognised; anything else, including empty,
            // becomes Other.
            personInfo.PoliticalStatus = o.PoliticsStauts == "中共党员" ? PoliticalStatusEnum.PartyMember : o.PoliticsStauts == "团员" ? PoliticalStatusEnum.LeagueMember : o.PoliticsStauts == "民主派人士" ? PoliticalStatusEnum.DemocraticParties : o.PoliticsStauts == "无党派人士" ? PoliticalStatusEnum.Independent : o.PoliticsStauts == "群众" ? PoliticalStatusEnum.Mass : PoliticalStatusEnum.Other;
            personInfo.LiveAddress = o.Address;
            personInfo.ZipCode = o.ZipCode;
        }
    }
}
