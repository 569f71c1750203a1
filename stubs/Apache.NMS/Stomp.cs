/*
 * Replacement for Apache.NMS and Apache.NMS.ActiveMQ, which no package registry here serves: only
 * the members that 002's ActiveMq files and 006's MQHelper call. It talks to a real ActiveMQ broker
 * over STOMP (the broker's stomp connector, port 61613 by default): queues and topics, text
 * messages with string properties, listeners, durable topic subscriptions (client-id and
 * activemq.subscriptionName). The broker address is the factory's URI, e.g. tcp://127.0.0.1:61613.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Apache.NMS.ActiveMQ.Commands;

namespace Apache.NMS
{
    public enum MsgDeliveryMode { Persistent, NonPersistent }

    public enum MsgPriority { Lowest, VeryLow, Low, AboveLow, BelowNormal, Normal, AboveNormal, High, VeryHigh, Highest }

    public delegate void MessageListener(IMessage message);

    public interface IDestination { string PhysicalName { get; } }

    public interface IQueue : IDestination { }

    public interface ITopic : IDestination { }

    public interface IPrimitiveMap
    {
        void SetString(string key, string value);
        string GetString(string key);
    }

    public interface IMessage
    {
        IPrimitiveMap Properties { get; }
        IDestination NMSDestination { get; }
    }

    public interface ITextMessage : IMessage { string Text { get; set; } }

    public interface IMessageProducer : IDisposable
    {
        ITextMessage CreateTextMessage();
        void Send(IMessage message, MsgDeliveryMode deliveryMode, MsgPriority priority, TimeSpan timeToLive);
    }

    public interface IMessageConsumer : IDisposable { event MessageListener Listener; }

    public interface ISession : IDisposable
    {
        IMessageProducer CreateProducer(IDestination destination);
        IMessageConsumer CreateConsumer(IDestination destination);
        IMessageConsumer CreateDurableConsumer(ITopic destination, string name, string selector, bool noLocal);
    }

    public interface IConnection : IDisposable
    {
        string ClientId { get; set; }
        void Start();
        void Stop();
        void Close();
        ISession CreateSession();
    }

    public class NMSException : Exception
    {
        public NMSException(string message) : base(message) { }
    }
}

namespace Apache.NMS.ActiveMQ.Commands
{
    public abstract class ActiveMQDestination : IDestination
    {
        protected ActiveMQDestination(string name) { PhysicalName = name; }
        public string PhysicalName { get; private set; }
        internal abstract string StompName { get; }
    }

    public class ActiveMQQueue : ActiveMQDestination, IQueue
    {
        public ActiveMQQueue(string name) : base(name) { }
        internal override string StompName { get { return "/queue/" + PhysicalName; } }
    }

    public class ActiveMQTopic : ActiveMQDestination, ITopic
    {
        public ActiveMQTopic(string name) : base(name) { }
        internal override string StompName { get { return "/topic/" + PhysicalName; } }
    }

    public class PrimitiveMap : IPrimitiveMap
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        public void SetString(string key, string value) { Values[key] = value; }
        public string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }
    }

    public class ActiveMQTextMessage : ITextMessage
    {
        readonly PrimitiveMap properties = new PrimitiveMap();
        public string Text { get; set; }
        public IPrimitiveMap Properties { get { return properties; } }
        public IDestination NMSDestination { get; internal set; }
        internal Dictionary<string, string> Headers { get { return properties.Values; } }
    }
}

namespace Apache.NMS.ActiveMQ
{
    public class ConnectionFactory
    {
        readonly string host;
        readonly int port;

        public ConnectionFactory(string brokerUri)
        {
            var m = Regex.Match(brokerUri ?? "", @"//\(?([^:/()]+):(\d+)");
            if (!m.Success) throw new NMSException("broker address not understood: " + brokerUri);
            host = m.Groups[1].Value;
            port = int.Parse(m.Groups[2].Value);
        }

        public IConnection CreateConnection() { return new Connection(host, port); }
    }

    /// <summary>
    /// One STOMP connection: frames are written under a lock; a reader thread hands MESSAGE frames to
    /// their subscription and RECEIPT or ERROR frames to the call that waits for them.
    /// </summary>
    public class Connection : IConnection
    {
        readonly string host;
        readonly int port;
        readonly object writeLock = new object();
        readonly Dictionary<string, Subscription> subscriptions = new Dictionary<string, Subscription>();
        readonly Dictionary<string, ManualResetEvent> receipts = new Dictionary<string, ManualResetEvent>();
        TcpClient client;
        Stream stream;
        string error;
        int nextId;

        public Connection(string host, int port) { this.host = host; this.port = port; }

        public string ClientId { get; set; }

        /// <summary>
        /// Here Start only opens the STOMP connection, and CreateSession does the same. Messages
        /// therefore reach consumers as soon as they subscribe, whereas in Apache.NMS delivery
        /// waits for Start.
        /// </summary>
        public void Start() { Connect(); }

        /// <summary>
        /// Stop does nothing in this stub, unlike Apache.NMS, where it pauses message delivery
        /// until Start is called again.
        /// </summary>
        public void Stop() { }

        public void Close()
        {
            if (client == null) return;
            try { Request("DISCONNECT", new Dictionary<string, string>(), null); } catch (Exception) { }
            client.Close();
            client = null;
        }

        public void Dispose() { Close(); }

        public ISession CreateSession()
        {
            Connect();
            return new Session(this);
        }

        void Connect()
        {
            if (client != null) return;
            client = new TcpClient(host, port);
            stream = client.GetStream();
            var headers = new Dictionary<string, string> { { "accept-version", "1.1" }, { "host", host }, { "heart-beat", "0,0" } };
            if (!string.IsNullOrEmpty(ClientId)) headers["client-id"] = ClientId;
            Write("CONNECT", headers, null);
            var frame = ReadFrame();
            if (frame == null || frame.Item1 != "CONNECTED")
                throw new NMSException("broker refused the connection: " + (frame == null ? "closed" : frame.Item2.ContainsKey("message") ? frame.Item2["message"] : frame.Item1));
            new Thread(ReadLoop) { IsBackground = true }.Start();
        }

        internal string NextId() { return Interlocked.Increment(ref nextId).ToString(); }

        internal void Subscribe(Subscription subscription, Dictionary<string, string> headers)
        {
            lock (subscriptions) subscriptions[subscription.Id] = subscription;
            Request("SUBSCRIBE", headers, null);
        }

        /// <summary>
        /// Writes a frame with a receipt and waits for the broker to answer it.
        /// </summary>
        internal void Request(string command, Dictionary<string, string> headers, string body)
        {
            var id = NextId();
            var done = new ManualResetEvent(false);
            lock (receipts) receipts[id] = done;
            headers["receipt"] = id;
            Write(command, headers, body);
            if (!done.WaitOne(TimeSpan.FromSeconds(30))) throw new NMSException(command + ": the broker did not answer");
            if (error != null)
            {
                var e = error;
                error = null;
                throw new NMSException(e);
            }
        }

        void Write(string command, Dictionary<string, string> headers, string body)
        {
            var sb = new StringBuilder(command).Append('\n');
            foreach (var h in headers) sb.Append(Escape(h.Key)).Append(':').Append(Escape(h.Value)).Append('\n');
            sb.Append('\n').Append(body).Append('\0');
            var bytes = Encoding.UTF8.GetBytes(sb.ToString());
            lock (writeLock) stream.Write(bytes, 0, bytes.Length);
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace(":", "\\c"); }

        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\c", ":").Replace("\\\\", "\\"); }

        Tuple<string, Dictionary<string, string>, string> ReadFrame()
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) == '\n' || b == '\r') { }
            if (b < 0) return null;
            bytes.Add((byte)b);
            var head = new List<string>();
            while (true)
            {
                b = stream.ReadByte();
                if (b < 0) return null;
                if (b != '\n') { if (b != '\r') bytes.Add((byte)b); continue; }
                var line = Encoding.UTF8.GetString(bytes.ToArray());
                bytes.Clear();
                if (line.Length == 0) break;
                head.Add(line);
            }
            var headers = new Dictionary<string, string>();
            foreach (var line in head.GetRange(1, head.Count - 1))
            {
                var i = line.IndexOf(':');
                var key = Unescape(line.Substring(0, i));
                if (!headers.ContainsKey(key)) headers[key] = Unescape(line.Substring(i + 1));
            }
            string length;
            if (headers.TryGetValue("content-length", out length))
            {
                var body = new byte[int.Parse(length)];
                for (int read = 0; read < body.Length;) read += stream.Read(body, read, body.Length - read);
                stream.ReadByte();
                return Tuple.Create(head[0], headers, Encoding.UTF8.GetString(body));
            }
            while ((b = stream.ReadByte()) > 0) bytes.Add((byte)b);
            return Tuple.Create(head[0], headers, Encoding.UTF8.GetString(bytes.ToArray()));
        }

        void ReadLoop()
        {
            try
            {
                Tuple<string, Dictionary<string, string>, string> frame;
                while ((frame = ReadFrame()) != null)
                {
                    string id;
                    if (frame.Item1 == "MESSAGE")
                    {
                        Subscription subscription;
                        lock (subscriptions) subscriptions.TryGetValue(frame.Item2["subscription"], out subscription);
                        if (subscription != null) subscription.Deliver(frame.Item2, frame.Item3);
                        continue;
                    }
                    if (frame.Item1 == "ERROR") error = frame.Item2.ContainsKey("message") ? frame.Item2["message"] : frame.Item3;
                    if (frame.Item2.TryGetValue("receipt-id", out id) || frame.Item1 == "ERROR")
                    {
                        lock (receipts)
                        {
                            if (id != null && receipts.ContainsKey(id)) { receipts[id].Set(); receipts.Remove(id); }
                            else if (id == null) { foreach (var r in receipts.Values) r.Set(); receipts.Clear(); }
                        }
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }
    }

    public class Session : ISession
    {
        readonly Connection connection;

        internal Session(Connection connection) { this.connection = connection; }

        public IMessageProducer CreateProducer(IDestination destination) { return new Producer(connection, (ActiveMQDestination)destination); }

        public IMessageConsumer CreateConsumer(IDestination destination)
        {
            return new Subscription(connection, (ActiveMQDestination)destination, null);
        }

        /// <summary>
        /// The selector and noLocal arguments are ignored here, so every message on the topic
        /// reaches the consumer. Apache.NMS applies the selector.
        /// </summary>
        public IMessageConsumer CreateDurableConsumer(ITopic destination, string name, string selector, bool noLocal)
        {
            return new Subscription(connection, (ActiveMQDestination)destination, name);
        }

        /// <summary>
        /// Disposing a session does nothing here, while in Apache.NMS it closes the session
        /// together with its producers and consumers.
        /// </summary>
        public void Dispose() { }
    }

    public class Producer : IMessageProducer
    {
        readonly Connection connection;
        readonly ActiveMQDestination destination;

        internal Producer(Connection connection, ActiveMQDestination destination) { this.connection = connection; this.destination = destination; }

        public ITextMessage CreateTextMessage() { return new ActiveMQTextMessage(); }

        public void Send(IMessage message, MsgDeliveryMode deliveryMode, MsgPriority priority, TimeSpan timeToLive)
        {
            // Only an ActiveMQTextMessage made by CreateTextMessage can be sent, and any other
            // IMessage fails the cast. Apache.NMS sends any message type.
            var text = (ActiveMQTextMessage)message;
            var headers = new Dictionary<string, string>(text.Headers);
            headers["destination"] = destination.StompName;
            headers["persistent"] = (deliveryMode == MsgDeliveryMode.Persistent).ToString().ToLowerInvariant();
            headers["priority"] = ((int)priority).ToString();
            if (timeToLive > TimeSpan.Zero)
                headers["expires"] = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds + (long)timeToLive.TotalMilliseconds).ToString();
            connection.Request("SEND", headers, text.Text);
            text.NMSDestination = destination;
        }

        /// <summary>
        /// An empty Dispose, unlike Apache.NMS, which closes the producer.
        /// </summary>
        public void Dispose() { }
    }

    public class Subscription : IMessageConsumer
    {
        readonly Connection connection;
        readonly ActiveMQDestination destination;
        readonly Queue<ActiveMQTextMessage> early = new Queue<ActiveMQTextMessage>();
        MessageListener listener;
        internal readonly string Id;

        internal Subscription(Connection connection, ActiveMQDestination destination, string durableName)
        {
            this.connection = connection;
            this.destination = destination;
            Id = connection.NextId();
            var headers = new Dictionary<string, string> { { "destination", destination.StompName }, { "id", Id }, { "ack", "auto" } };
            if (durableName != null) headers["activemq.subscriptionName"] = durableName;
            connection.Subscribe(this, headers);
        }

        /// <summary>
        /// Messages that arrive before a listener is attached wait for it.
        /// </summary>
        public event MessageListener Listener
        {
            add
            {
                lock (early)
                {
                    listener += value;
                    while (early.Count > 0) value(early.Dequeue());
                }
            }
            remove { lock (early) listener -= value; }
        }

        internal void Deliver(Dictionary<string, string> headers, string body)
        {
            var message = new ActiveMQTextMessage { Text = body, NMSDestination = destination };
            // Every STOMP header of the incoming frame, such as destination and message-id, lands
            // in Properties. Apache.NMS keeps broker headers apart from the application
            // properties.
            foreach (var h in headers) message.Properties.SetString(h.Key, h.Value);
            lock (early)
            {
                if (listener == null) { early.Enqueue(message); return; }
            }
            listener(message);
        }

        public void Dispose()
        {
            try { connection.Request("UNSUBSCRIBE", new Dictionary<string, string> { { "id", Id } }, null); } catch (NMSException) { }
        }
    }
}
