/*
 * Publishes text messages to ActiveMQ topics and attaches durable subscribers to them. SendMsgToMQ
 * opens its own connection and session on each call, using the broker URL read once from the
 * CVSendMSG app setting. It sends one non-persistent message and disposes both; any exception is
 * logged through LogUtil and not rethrown. RegisterToMQ works on a connection the caller supplies:
 * it sets the client id before starting it. It then leaves the connection and session open so the
 * listener keeps receiving.
 */
namespace CVJianLi.Utils
{
    using Apache.NMS;
    using Apache.NMS.ActiveMQ;
    using Apache.NMS.ActiveMQ.Commands;
    using System;
    using System.Configuration;

    public delegate void ReceiveMessageMethod(IMessage message);
    /// <summary>
    /// MQ服务
    /// </summary>
    public class MQHelper
    {
        private static readonly string brokerUrl = ConfigurationManager.AppSettings["CVSendMSG"];

        /// <summary>
        /// 发送消息到MQ
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="message"></param>
        public void SendMsgToMQ(string topic, string message)
        {
            try
            {
                var connectionFactory = new ConnectionFactory(brokerUrl);
                using (var connection = connectionFactory.CreateConnection())
                using (var session = connection.CreateSession())
                {
                    var destination = new ActiveMQTopic(topic);
                    var producer = session.CreateProducer(destination);

                    var textMessage = producer.CreateTextMessage();
                    // A null message throws here; the catch below logs it and nothing is sent.
                    textMessage.Text = message.ToString();

                    producer.Send(textMessage, MsgDeliveryMode.NonPersistent, MsgPriority.Normal, TimeSpan.MinValue);
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ex.Message);
            }
        }


        public ReceiveMessageMethod OnReceiveed;
        /// <summary>
        /// 订阅MQ消息
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="topic"></param>
        /// <param name="method"></param>
        public void RegisterToMQ(IConnection connection,string topic,ReceiveMessageMethod method)
        {
            try
            {
                // The topic name serves as both the client id and the durable subscription name,
                // so the subscription is identified by the topic alone.
                connection.ClientId = topic;
                connection.Start();

                var session = connection.CreateSession();
                {
                    var consumer = session.CreateDurableConsumer(new ActiveMQTopic(topic), topic, null, false);

                    if (method != null)
                    {
                        // The caller's handler has the same signature as MessageListener, so it is
                        // wrapped directly.
                        consumer.Listener += new MessageListener(method);
                    }
                    else
                    {
                        // With no handler given, messages are still consumed but consumer_Listener
                        // does nothing with them.
                        consumer.Listener += consumer_Listener;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures go to the console, not LogUtil, and the caller's connection is stopped
                // and closed, so it cannot be reused afterwards.
                Console.WriteLine(ex.Message);
                connection.Stop();
                connection.Close();
            }
        }



        private void consumer_Listener(IMessage message)
        {
        }
    }
}
