/*
 * Publishes FileUploadedModel records as JSON text messages to ActiveMQ queues, with one sender
 * class per queue, each implementing IActiveMq.Send. Each sender builds a static ConnectionFactory
 * once, in its static constructor, from a connection string that MyOql.dbo.GetDbConnString returns
 * for an MqTypeEnum name. Every Send then opens its own connection and session, creates a producer
 * for its queue and sends a single non-persistent, normal-priority message. Three senders log and
 * swallow send errors, while FileResolvedMq lets them reach the caller.
 */
using System;
using MyCmn;
using MyOql;
using Apache.NMS;
using Apache.NMS.ActiveMQ;
using Apache.NMS.ActiveMQ.Commands;
using System.Diagnostics;
using System.IO;
using File = System.IO.File;
using Debug = System.Diagnostics.Debug;
using System.Timers;
namespace DbEnt
{
    public class File2ResolveMq : IActiveMq
    {
        static String ConnString;
        public static ConnectionFactory Factory { get; private set; }

        /// <summary>
        /// Each call opens and disposes its own connection and session, so nothing stays open
        /// between calls and every message pays for a new connect.
        /// </summary>
        public void Send(FileUploadedModel Msg)
        {
            try
            {
                using (IConnection _conn = Factory.CreateConnection())
                {
                    using (ISession _session = _conn.CreateSession())
                    {

                        // The queue name here is a literal and is independent of the MqTypeEnum
                        // name used to look up the connection string, so renaming the enum member
                        // changes only the lookup.
                        var producer = _session.CreateProducer(new ActiveMQQueue("File2ResolveMq"));
                        var textMessage = producer.CreateTextMessage();
                        textMessage.Text = Msg.ToJson();
                        // The arguments are non-persistent delivery, normal priority, and
                        // TimeSpan.MinValue as the time-to-live argument.
                        producer.Send(textMessage, MsgDeliveryMode.NonPersistent, MsgPriority.Normal, TimeSpan.MinValue);
                    }
                }
            }
            catch (Exception es)
            {
                // Only the exception message is logged and nothing is rethrown, so the caller
                // cannot tell that the message was not sent.
                Log.LogTo(InfoTypeEnum.Error, es.Message);
            }
        }
        /// <summary>
        /// Runs once, before the first use of Factory or Send; if the lookup or the factory
        /// constructor throws, the type fails to initialize and every later use throws
        /// TypeInitializationException.
        /// </summary>
        static File2ResolveMq()
        {
            ConnString = MyOql.dbo.GetDbConnString(MqTypeEnum.File2Resolve.ToString());
            Factory = new ConnectionFactory(ConnString);
        }

        public static event Action<FileUploadedModel> Recved;
    }
    public class FileFastDfsSavedMq:IActiveMq
    {
        static String ConnString;
        public static ConnectionFactory Factory { get; private set; }

        public void Send(FileUploadedModel Msg)
        {
            try
            {
                using (IConnection _conn = Factory.CreateConnection())
                {
                    using (ISession _session = _conn.CreateSession())
                    {

                        var producer = _session.CreateProducer(new ActiveMQQueue("FileFastDfsSaved"));
                        var textMessage = producer.CreateTextMessage();
                        textMessage.Text = Msg.ToJson();
                        producer.Send(textMessage, MsgDeliveryMode.NonPersistent, MsgPriority.Normal, TimeSpan.MinValue);
                    }
                }
            }
            catch (Exception es)
            {
                Log.LogTo(InfoTypeEnum.Error, es.Message);
            }
        }
        static FileFastDfsSavedMq()
        {
            ConnString = MyOql.dbo.GetDbConnString(MqTypeEnum.FileFastDfsSaved.ToString());
            Factory = new ConnectionFactory(ConnString);
        }

        public static event Action<FileUploadedModel> Recved;
    }
    /// <summary>
    /// Payload shared by all four senders; Send serializes the whole object, including ExtendData,
    /// with ToJson.
    /// </summary>
    public class FileUploadedModel
    {
        public Int64 FileID { get; set; }
        public Int32 UserID { get; set; }
        public String Url { get; set; }
        public String CheckCode { get; set; }
        public String ResumeID { get; set; }
        public String Msg { get; set; }
        public FileExtendInfoModel ExtendData { get; set; }
    }
    public class FileExtendInfoModel
    {
        public ResumeSourceEnum Type { get; set; }
        public Int32 TypeID { get; set; }
    }
    public class FileResolvedMq:IActiveMq
    {
        static String ConnString;
        public static ConnectionFactory Factory { get; private set; }
        static FileResolvedMq()
        {
            ConnString = MyOql.dbo.GetDbConnString(MqTypeEnum.FileResolved.ToString());
            Factory = new ConnectionFactory(ConnString);
        }

        /// <summary>
        /// There is no try/catch here, so a failure to connect or send reaches the caller, unlike
        /// the other senders.
        /// </summary>
        public void Send(FileUploadedModel Msg)
        {
            using (IConnection _conn = Factory.CreateConnection())
            {
                using (ISession _session = _conn.CreateSession())
                {

                    var producer = _session.CreateProducer(new ActiveMQQueue("FileResolved"));
                    var textMessage = producer.CreateTextMessage();
                    // Adds a "filter" string property with value "FileResolved" next to the JSON
                    // body; FileUploadedMq sets the same property to "FileUploaded", and the other
                    // two senders set none.
                    textMessage.Properties.SetString("filter", "FileResolved");
                    textMessage.Text = Msg.ToJson();



                    producer.Send(textMessage, MsgDeliveryMode.NonPersistent, MsgPriority.Normal, TimeSpan.MinValue);
                }
            }
        }

    }
    public class FileUploadedMq : IActiveMq
    {
        static String ConnString;
        public static ConnectionFactory Factory { get; private set; }

        public void Send(FileUploadedModel Msg)
        {
            try
            {
                using (IConnection _conn = Factory.CreateConnection())
                {
                    using (ISession _session = _conn.CreateSession())
                    {

                        // Both the queue name and the connection-string lookup come from
                        // MqTypeEnum.FileUpload, so renaming that member changes both.
                        var producer = _session.CreateProducer(new ActiveMQQueue(MqTypeEnum.FileUpload.ToString()));
                        var textMessage = producer.CreateTextMessage();
                        textMessage.Properties.SetString("filter", "FileUploaded");
                        textMessage.Text = Msg.ToJson();



                        producer.Send(textMessage, MsgDeliveryMode.NonPersistent, MsgPriority.Normal, TimeSpan.MinValue);
                    }
                }
            }
            catch (Exception es)
            {
                Log.LogTo(InfoTypeEnum.Error, es.Message);
            }
        }
        static FileUploadedMq()
        {
            ConnString = MyOql.dbo.GetDbConnString(MqTypeEnum.FileUpload.ToString());
            Factory = new ConnectionFactory(ConnString);
        }

        public static event Action<FileUploadedModel> Recved;
    }
}
