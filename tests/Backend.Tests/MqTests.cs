/*
 * Sends file models through the ActiveMq send points and checks that each one reaches the callback
 * registered for it. It also checks that an MQHelper topic keeps messages for a subscriber that
 * reconnects, and that LogUtil output reaches the log file. Each receiving callback adds to a
 * BlockingCollection. Take blocks on that collection with a timeout, so asynchronous delivery is
 * observed on the test thread. The first test also shows that a message queued before any
 * registration waits for the receiver, and that an exception thrown in a callback goes to the
 * error callback together with its model.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Apache.NMS;
using Apache.NMS.ActiveMQ;
using Apache.NMS.ActiveMQ.Commands;
using CVJianLi.Utils;
using DbEnt;
using MyCmn;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// 002's queues and 006's topics on the ActiveMQ broker, through the NMS replacement.
    /// </summary>
    public class MqTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Hosts.FreePort runs before every test in
        /// this class.
        /// </summary>
        public MqTests() { Hosts.FreePort(); }

        /// <summary>
        /// Only Msg varies between calls, so each test can tell its messages apart while the fixed
        /// fields show whether the rest of the model survives the trip.
        /// </summary>
        static FileUploadedModel Model(string msg)
        {
            return new FileUploadedModel { FileID = 12345678901, UserID = 7, Url = "~/a.doc", CheckCode = "c", Msg = msg,
                ExtendData = new FileExtendInfoModel { TypeID = 3 } };
        }

        /// <summary>
        /// Waits up to 20 seconds for the next item and otherwise fails with "nothing arrived", so
        /// a lost message fails the test instead of hanging it.
        /// </summary>
        static T Take<T>(BlockingCollection<T> items)
        {
            T item;
            Assert.True(items.TryTake(out item, TimeSpan.FromSeconds(20)), "nothing arrived");
            return item;
        }

        [Fact]
        public void FileUploadedReachesItsReceiverAndAThrowingCallbackReachesTheErrorCallback()
        {
            var got = new BlockingCollection<FileUploadedModel>();
            var errors = new BlockingCollection<Tuple<FileUploadedModel, Exception>>();
            // sent while no receiver listens: the queue keeps it for the receiver that registers
            ActiveMq.FileUploaded.Send(Model("before"));
            Assert.True(ActiveMq.RegisteFileUploaded(o =>
            {
                // Throwing for "bad" sends the third message down the error path instead of into
                // got.
                if (o.Msg == "bad") throw new InvalidOperationException("cannot");
                got.Add(o);
            }, (o, e) => errors.Add(Tuple.Create(o, e))));
            // The message sent before registration must be the first one taken, ahead of any later
            // send.
            Assert.Equal("before", Take(got).Msg);

            ActiveMq.FileUploaded.Send(Model("good"));
            var model = Take(got);
            // 12345678901 is above Int32.MaxValue, so this shows that the id travels as a 64-bit
            // value.
            Assert.Equal(12345678901, model.FileID);
            Assert.Equal("~/a.doc", model.Url);
            Assert.Equal(3, model.ExtendData.TypeID);

            ActiveMq.FileUploaded.Send(Model("bad"));
            // The failing model arrives here with the thrown exception, whose message is kept as
            // "cannot".
            var error = Take(errors);
            Assert.Equal("bad", error.Item1.Msg);
            Assert.Equal("cannot", error.Item2.Message);
        }

        [Fact]
        public void FileResolvedAndFileFastDfsSavedReachTheirReceivers()
        {
            var resolved = new BlockingCollection<FileUploadedModel>();
            var saved = new BlockingCollection<FileUploadedModel>();
            Assert.True(ActiveMq.RegisteFileResolved(resolved.Add));
            Assert.True(ActiveMq.RegisteFileFastDfsSaved(saved.Add));

            ActiveMq.FileResolved.Send(Model("resolved"));
            ActiveMq.FileFastDfsSaved.Send(Model("saved"));
            // Each collection is taken from separately, so a message routed to the wrong receiver
            // leaves one collection empty and times out.
            Assert.Equal("resolved", Take(resolved).Msg);
            Assert.Equal("saved", Take(saved).Msg);
        }

        [Fact]
        public void File2ResolvePutsTheModelAsJsonOnItsQueue()
        {
            var texts = new BlockingCollection<string>();
            // Reads File2ResolveMq with a plain NMS consumer rather than a registration, so the
            // raw text on the queue is what gets checked.
            using (var conn = new ConnectionFactory("tcp://127.0.0.1:61613").CreateConnection())
            using (var session = conn.CreateSession())
            {
                var consumer = session.CreateConsumer(new ActiveMQQueue("File2ResolveMq"));
                consumer.Listener += m => texts.Add(((ITextMessage)m).Text);
                ActiveMq.File2Resolve.Send(Model("to resolve"));
                // Parsing the text back with FromJson shows that the queue holds the model as
                // JSON.
                Assert.Equal("to resolve", Take(texts).FromJson<FileUploadedModel>().Msg);
            }
        }

        [Fact]
        public void MQHelperTopicsKeepWhatWasPublishedForADurableSubscriber()
        {
            // A fresh topic name per run keeps anything published to earlier topics out of this
            // test.
            var topic = "cv-" + Guid.NewGuid().ToString("N");
            var got = new BlockingCollection<string>();
            var helper = new MQHelper();
            var conn = new ConnectionFactory("tcp://127.0.0.1:61613").CreateConnection();
            helper.RegisterToMQ(conn, topic, m => got.Add(((ITextMessage)m).Text));
            helper.SendMsgToMQ(topic, "first");
            Assert.Equal("first", Take(got));

            // After the close nobody listens, yet registering again on a new connection must still
            // deliver the message sent meanwhile.
            conn.Close();
            helper.SendMsgToMQ(topic, "while away");
            conn = new ConnectionFactory("tcp://127.0.0.1:61613").CreateConnection();
            helper.RegisterToMQ(conn, topic, m => got.Add(((ITextMessage)m).Text));
            Assert.Equal("while away", Take(got));
            conn.Close();
        }

        [Fact]
        public void LogUtilWritesThroughLog4net()
        {
            var text = "log " + Guid.NewGuid();
            LogUtil.WriteLog(text);
            log4net.LogManager.Flush(5000);
            // The text is expected with "logAppInfo " before it. Flush waits up to 5000 ms, so
            // buffered appenders write before the file is read.
            Assert.Contains("logAppInfo " + text, File.ReadAllText("Log/log4net.log"));
        }
    }
}
