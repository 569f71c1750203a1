/*
 * Subscribes callbacks to ActiveMQ queues and keeps shared static instances of four queue helper
 * types. Each public Registe method chooses a queue through MqTypeEnum and wraps its typed
 * callbacks so they receive the message text deserialized from JSON into FileUploadedModel.
 * RegisteMq opens a connection from FileResolvedMq.Factory, starts it and attaches a listener to a
 * consumer on that queue; after a successful return the connection stays open. Exceptions thrown
 * by a handler are logged and then passed to the optional error callback.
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
    public class ActiveMq
    {
        static public FileUploadedMq FileUploaded = new FileUploadedMq();
        static public FileResolvedMq FileResolved = new FileResolvedMq();
        static public FileFastDfsSavedMq FileFastDfsSaved = new FileFastDfsSavedMq();
        static public File2ResolveMq File2Resolve = new File2ResolveMq();

        public static Boolean RegisteFileUploaded(Action<FileUploadedModel> msgRecv, Action<FileUploadedModel, Exception> ErrorFunc = null)
        {
            return RegisteMq(MqTypeEnum.FileUpload, o =>
            {
                // A null msgRecv is checked only here, so registration still succeeds and incoming
                // messages are simply dropped.
                if (msgRecv == null)
                {
                    return;
                }
                msgRecv(o.FromJson<FileUploadedModel>());
            }, (a, b) => {
                // The error callback deserializes the raw text again, separately from the failed
                // handler call.
                if (ErrorFunc == null) { return; }
                ErrorFunc(a.FromJson<FileUploadedModel>(), b);
            });
        }
        public static Boolean RegisteFileResolved(Action<FileUploadedModel> msgRecv, Action<FileUploadedModel, Exception> ErrorFunc = null)
        {
            return RegisteMq(MqTypeEnum.FileResolved, o =>
            {
                if (msgRecv == null)
                {
                    return;
                }
                msgRecv(o.FromJson<FileUploadedModel>());
            }, (a, b) => {
                if (ErrorFunc == null) { return; }
                ErrorFunc(a.FromJson<FileUploadedModel>(), b);
            });
        }


        public static Boolean RegisteFileFastDfsSaved(Action<FileUploadedModel> msgRecv, Action<FileUploadedModel, Exception> ErrorFunc = null)
        {
            return RegisteMq(MqTypeEnum.FileFastDfsSaved, o =>
            {
                if (msgRecv == null)
                {
                    return;
                }
                msgRecv(o.FromJson<FileUploadedModel>());
            }, (a, b) => {
                if (ErrorFunc == null) { return; }
                ErrorFunc(a.FromJson<FileUploadedModel>(), b);
            });
        }
        /// <summary>
        /// Returns true once connection, session and consumer exist; returns false for a null
        /// callback or for any setup exception, which also closes the connection.
        /// </summary>
        static Boolean RegisteMq(MqTypeEnum Name, Action<String> msgRecv, Action<String, Exception> ErrorFunc)
        {
            if (msgRecv == null)
            {
                return false;
            }

            // The queue name is the enum member's name, e.g. MqTypeEnum.FileUpload gives
            // "FileUpload".
            var QueueName = Name.ToString();
            IConnection connection = null;

            try
            {
                ConnectionFactory factory = FileResolvedMq.Factory;

                connection = factory.CreateConnection();

                connection.Start();
                var ses = connection.CreateSession();
                var consumer = ses.CreateConsumer(new ActiveMQQueue(QueueName));
                consumer.Listener += (message) =>
                {
                    
                    ITextMessage textMessage = message as ITextMessage;
                    // Non-text messages and blank bodies are skipped without calling either
                    // callback.
                    if (textMessage == null || !textMessage.Text.HasValue())
                    {
                        return;
                    }
                    var texts = textMessage.Text;
                    try
                    {
                        msgRecv(texts);
                    }
                    catch (Exception es)
                    {
                        // The log entry carries the queue name, connection client id, message text
                        // and exception message.
                        Log.LogTo(InfoTypeEnum.Error, QueueName + ":在处理过程出现错误!" + connection.ClientId, texts.ToJson(), es.Message);
                        if (ErrorFunc != null)
                        {
                            // Exceptions from the error callback are swallowed so they cannot
                            // escape the listener.
                            try
                            {
                                ErrorFunc(texts, es);
                            }
                            catch
                            {

                            }
                        }
                    }
                };
                return true;
            }
            catch (Exception es)
            {
                Log.LogTo(InfoTypeEnum.Error, QueueName + ":" + es.Message);
                if (connection != null) connection.Close();
            }
            return false;
        }

    }
}
