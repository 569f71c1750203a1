/*
 * Copies every document from the resume_test collection into mor.Resume, using three background
 * loops started with BeginInvoke. A reader pages through the source and pushes documents into the
 * shared ReadData queue. A writer drains that queue in batches and inserts each batch through
 * ToMongo. A monitor shows the counters in the console title. Do never returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DbEnt;
using MyCmn;
using MongoDB.Driver;
using MongoDB.Bson;
namespace ExecApp
{
	public class CopyMongo2Handler:ICommandHandler
	{
		public string Path { get; set; }
		public class mor_old
		{
			public static IMongoCollection<ResumeModel> resume_test
			{
				get
				{
					return mor.Get<ResumeModel>("resume_test");
				}
			}
			public static CopyMongoHandler Handler { get; set; }
		}
		/// <summary>
		/// procCount grows by the size of every batch passed to ToMongo, failed or not; errCount
		/// counts null documents and failed batches.
		/// </summary>
		int procCount = 0, errCount=0;
		public CopyMongo2Handler(CmdArgs arg)
		{
			//  用arg填充字段的功能
			arg.ToModel(this);
		}
		/// <summary>
		/// Number of source documents consumed, which the reader also uses as its Skip offset.
		/// </summary>
		public int getCount { get; set; }

		volatile Queue<ResumeModel> ReadData = new Queue<ResumeModel>();
		public string Do()
		{
			Log.To("Info", "从 ResumeTest 到 Resume，开始！");
			var count = mor_old.resume_test.CountAsync().GetAwaiter().GetResult();
			Log.To("Info", "总共：" + count );
			new Action(() => {
				while(true)
				{
					Console.Title = "读取总数：" + getCount+",队列数:" + ReadData.Count
						+ "处理数：" + procCount + "其中错误数：" + errCount;
					// With count 500, the loop reports done once getCount reaches 500 and the
					// queue is empty, then pauses 30 seconds and keeps looping.
					bool done = (getCount == count || count == procCount + errCount) && ReadData.Count == 0;
					if(done)
					{
						MyConsole.WriteLine("解析队列数据是空的！", ConsoleColor.Green);
						System.Threading.Thread.Sleep(30000);
					}
					System.Threading.Thread.Sleep(1000);
				}
			}).BeginInvoke(null, null);

			var filter = Builders<ResumeModel>.Filter.Empty;
			new Action(() =>
			{
				while(true)
				{
					if(getCount >= count) { break; }
					try
					{
						// If the cursor throws, the catch bumps getCount, so the retry skips past
						// the offending document.
						mor_old.resume_test.Find(filter).Skip(getCount)
							.ForEachAsync(info => {
								if(info == null)
								{
									MyConsole.WriteLine("查到空实体", ConsoleColor.Yellow);
									getCount++;
									errCount++;
								}
								else
								{
									lock(MyObject.GetLockObject("ReadData"))
									{
										ReadData.Enqueue(info);
										getCount++;
									}
									// Above 9000 queued items the callback sleeps, which stalls
									// the cursor and lets the writer catch up.
									if(ReadData.Count > 9000)
									{
										System.Threading.Thread.Sleep(5000);
									}
								}


							}).GetAwaiter().GetResult();
					}
					catch 
					{
						Log.To("Error", "读取时跳过了一条数据：" + getCount);
						getCount++;
						System.Threading.Thread.Sleep(1000);
						continue;
					}
				}
			}).BeginInvoke(null, null);
			new Action(() =>
			{
				while(true)
				{
					List<ResumeModel> dataList = new List<ResumeModel>();
					try
					{
						lock(MyObject.GetLockObject("ReadData"))
						{
							if(ReadData.Count == 0)
							{
								// Wait releases the lock for up to one second before the loop
								// retries.
								System.Threading.Monitor.Wait(MyObject.GetLockObject("ReadData"), 1000);
								continue;
							}
							// Batches hold at most 200 items, so 450 queued items drain as 200,
							// 200 and 50.
							int batchSize = Math.Min(ReadData.Count, 200);
							for(int i = 0; i < batchSize; i++)
							{
								var dataInfo = ReadData.Dequeue();
								if(dataInfo == null)
								{
									if(ReadData.Count > 0)
									{
										MyConsole.Write("$", ConsoleColor.Green);
									}
								}
								else { dataList.Add(dataInfo); }

							}
						}
					}
					catch(Exception ex) { Console.WriteLine(ex.Message); continue; }
					if(dataList.Any())
					{
						MyConsole.Write("(" + dataList.Count + ")", ConsoleColor.Green);
						ToMongo(dataList);
					}
				}
			}).BeginInvoke(null, null);
			// Keeps Do alive while the background loops run.
			while(true)
			{
				System.Threading.Thread.Sleep(10000);
			}
		}
		private void ToMongo(List<ResumeModel> resumes)
		{
			if(!resumes.Any()) { return; }
			try
			{
				mor.Resume.InsertMany(resumes);
			}
			catch(Exception e)
			{
				errCount += resumes.Count;
				try
				{
					// The failed batch's ids go to the Data log, and again with the exception to
					// the Error log.
					Log.To("Data", resumes.Select(o => o.Id.AsString()).Join(","));
					Log.To("Error", resumes.Select(o => o.Id.AsString()).Join(",") + "," + e.Message + "\n" + e.StackTrace);
				}
				catch(Exception e2)
				{
					MyConsole.WriteLine(e.Message, ConsoleColor.Red);
					MyConsole.Debugger(e2.Message);
				}
			}
			procCount += resumes.Count;
		}
	}
}
