/*
 * Stand-in for a MongoDB server, since none can be had on these machines. It speaks the wire
 * protocol (OP_QUERY for the handshake, OP_MSG after it) to the real MongoDB.Driver, answers the
 * commands that the driver sends for the calls this project makes (hello/isMaster, ping, buildInfo,
 * count, find with filter, sort, skip, limit and getMore, killCursors, insert (a duplicate _id is
 * refused with code 11000, as by a server), delete, update,
 * drop, endSessions), keeps the data in memory and saves each collection as extended-JSON lines,
 * <data>/<db>.<collection>.json, which it reads again at start: data can be put in and read back by
 * hand. Start: mono MongoStandIn.exe [--port 27017] [--data mongo-data]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MongoDB.Bson;
using MongoDB.Bson.IO;

namespace MongoStandIn
{
    public class Server
    {
        readonly object sync = new object();
        readonly Dictionary<string, List<BsonDocument>> collections = new Dictionary<string, List<BsonDocument>>();
        readonly Dictionary<long, Tuple<string, Queue<BsonDocument>>> cursors = new Dictionary<long, Tuple<string, Queue<BsonDocument>>>();
        readonly string dataDir;
        TcpListener listener;
        long nextCursor = 1;
        int nextRequest = 1;

        public Server(int port, string dataDir)
        {
            this.dataDir = dataDir;
            Directory.CreateDirectory(dataDir);
            foreach (var file in Directory.GetFiles(dataDir, "*.json"))
            {
                collections[Path.GetFileNameWithoutExtension(file)] = File.ReadAllLines(file)
                    .Where(l => l.Trim().Length > 0).Select(BsonDocument.Parse).ToList();
            }
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Stop(); }

        public static void Main(string[] args)
        {
            int port = 27017;
            string data = "mongo-data";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--data") data = args[i + 1];
            }
            var server = new Server(port, data);
            server.Start();
            Console.WriteLine("MongoStandIn listening on 127.0.0.1:" + server.Port + ", data in " + Path.GetFullPath(data));
            Thread.Sleep(Timeout.Infinite);
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new BinaryReader(stream);
                try
                {
                    while (true)
                    {
                        var length = reader.ReadInt32();
                        var requestId = reader.ReadInt32();
                        reader.ReadInt32();
                        var opCode = reader.ReadInt32();
                        var body = reader.ReadBytes(length - 16);
                        byte[] reply = opCode == 2013 ? OnMsg(requestId, body) : OnQuery(requestId, body);
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (EndOfStreamException) { }
                catch (IOException) { }
            }
        }

        byte[] OnQuery(int requestId, byte[] body)
        {
            var reader = new BinaryReader(new MemoryStream(body));
            reader.ReadInt32();
            var fullName = ReadCString(reader);
            reader.ReadInt32();
            reader.ReadInt32();
            var command = ReadDocument(reader);
            if (command.Contains("$query")) command = command["$query"].AsBsonDocument;
            var result = Run(fullName.Split('.')[0], command, new List<BsonDocument>());
            var doc = result.ToBson();
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(16 + 20 + doc.Length);
            w.Write(Interlocked.Increment(ref nextRequest));
            w.Write(requestId);
            w.Write(1);
            w.Write(0);
            w.Write(0L);
            w.Write(0);
            w.Write(1);
            w.Write(doc);
            return ms.ToArray();
        }

        byte[] OnMsg(int requestId, byte[] body)
        {
            var reader = new BinaryReader(new MemoryStream(body));
            var flags = reader.ReadInt32();
            var end = body.Length - ((flags & 1) != 0 ? 4 : 0);
            BsonDocument command = null;
            var payload = new List<BsonDocument>();
            while (reader.BaseStream.Position < end)
            {
                var kind = reader.ReadByte();
                if (kind == 0)
                {
                    command = ReadDocument(reader);
                }
                else
                {
                    var sectionEnd = reader.BaseStream.Position + reader.ReadInt32();
                    ReadCString(reader);
                    while (reader.BaseStream.Position < sectionEnd) payload.Add(ReadDocument(reader));
                }
            }
            // A message with no $db runs against admin here, while a MongoDB server refuses an
            // OP_MSG command that lacks $db.
            var result = Run(command.GetValue("$db", "admin").AsString, command, payload);
            var doc = result.ToBson();
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(16 + 5 + doc.Length);
            w.Write(Interlocked.Increment(ref nextRequest));
            w.Write(requestId);
            w.Write(2013);
            w.Write(0);
            w.Write((byte)0);
            w.Write(doc);
            return ms.ToArray();
        }

        static string ReadCString(BinaryReader reader)
        {
            var bytes = new List<byte>();
            byte b;
            while ((b = reader.ReadByte()) != 0) bytes.Add(b);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        static BsonDocument ReadDocument(BinaryReader reader)
        {
            var size = reader.ReadInt32();
            reader.BaseStream.Position -= 4;
            return MongoDB.Bson.Serialization.BsonSerializer.Deserialize<BsonDocument>(reader.ReadBytes(size));
        }

        BsonDocument Run(string db, BsonDocument command, List<BsonDocument> payload)
        {
            var name = command.GetElement(0).Name;
            var arg = command[0];
            lock (sync)
            {
                switch (name.ToLowerInvariant())
                {
                    case "ismaster":
                    case "hello":
                        // The reply has no logicalSessionTimeoutMinutes, connectionId or
                        // topologyVersion, which the hello reply of a MongoDB server carries.
                        return new BsonDocument
                        {
                            { "ismaster", true }, { "isWritablePrimary", true }, { "helloOk", true },
                            { "maxBsonObjectSize", 16 * 1024 * 1024 }, { "maxMessageSizeBytes", 48000000 },
                            { "maxWriteBatchSize", 100000 }, { "localTime", DateTime.UtcNow },
                            { "minWireVersion", 0 }, { "maxWireVersion", 13 }, { "readOnly", false }, { "ok", 1.0 }
                        };
                    case "buildinfo":
                        return new BsonDocument { { "version", "5.0.0" }, { "versionArray", new BsonArray { 5, 0, 0, 0 } }, { "ok", 1.0 } };
                    case "ping":
                    case "endsessions":
                    // createIndexes only answers ok and builds no index, so a unique index
                    // enforces nothing here, unlike on a server.
                    case "createindexes":
                        return Ok();
                    case "count":
                        {
                            var docs = Filter(Collection(db, arg.AsString), command.GetValue("query", new BsonDocument()));
                            var n = docs.Skip(command.GetValue("skip", 0).ToInt32()).Count();
                            var limit = command.GetValue("limit", 0).ToInt32();
                            if (limit > 0) n = Math.Min(n, limit);
                            return Ok("n", n);
                        }
                    case "find":
                        {
                            IEnumerable<BsonDocument> docs = Filter(Collection(db, arg.AsString), command.GetValue("filter", new BsonDocument()));
                            if (command.Contains("sort")) docs = Sort(docs, command["sort"].AsBsonDocument);
                            docs = docs.Skip(command.GetValue("skip", 0).ToInt32());
                            var limit = Math.Abs(command.GetValue("limit", 0).ToInt32());
                            if (limit > 0) docs = docs.Take(limit);
                            var queue = new Queue<BsonDocument>(docs.Select(d => d.DeepClone().AsBsonDocument));
                            return CursorReply(db + "." + arg.AsString, queue, command.GetValue("batchSize", 101).ToInt32(), "firstBatch", 0);
                        }
                    case "getmore":
                        {
                            var id = arg.ToInt64();
                            Tuple<string, Queue<BsonDocument>> cursor;
                            if (!cursors.TryGetValue(id, out cursor)) return Error(43, "CursorNotFound", "cursor id " + id + " not found");
                            cursors.Remove(id);
                            // A getMore without batchSize takes up to 1000 documents here, while a
                            // server fills such a batch up to its reply size limit rather than to
                            // a count.
                            return CursorReply(cursor.Item1, cursor.Item2, command.GetValue("batchSize", 1000).ToInt32(), "nextBatch", id);
                        }
                    case "killcursors":
                        foreach (var id in command["cursors"].AsBsonArray) cursors.Remove(id.ToInt64());
                        return Ok();
                    case "insert":
                        {
                            var coll = Collection(db, arg.AsString);
                            var docs = command.Contains("documents") ? command["documents"].AsBsonArray.Select(d => d.AsBsonDocument).ToList() : payload;
                            var errors = new BsonArray();
                            var n = 0;
                            for (int i = 0; i < docs.Count; i++)
                            {
                                var doc = docs[i];
                                if (!doc.Contains("_id")) doc.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
                                if (coll.Any(d => d["_id"].Equals(doc["_id"])))
                                {
                                    // a duplicate _id is refused as by a server (11000); an ordered insert stops there
                                    errors.Add(new BsonDocument { { "index", i }, { "code", 11000 },
                                        { "errmsg", "E11000 duplicate key error collection: " + db + "." + arg.AsString + " index: _id_ dup key: { _id: " + doc["_id"].ToJson() + " }" } });
                                    if (command.GetValue("ordered", true).ToBoolean()) break;
                                    continue;
                                }
                                coll.Add(doc);
                                n++;
                            }
                            Save(db, arg.AsString);
                            var reply = Ok("n", n);
                            if (errors.Count > 0) reply["writeErrors"] = errors;
                            return reply;
                        }
                    case "delete":
                        {
                            var coll = Collection(db, arg.AsString);
                            var n = 0;
                            var deletes = command.Contains("deletes") ? command["deletes"].AsBsonArray.Select(d => d.AsBsonDocument).ToList() : payload;
                            foreach (var del in deletes)
                            {
                                var hits = Filter(coll, del["q"].AsBsonDocument).ToList();
                                if (del.GetValue("limit", 0).ToInt32() == 1) hits = hits.Take(1).ToList();
                                foreach (var hit in hits) coll.Remove(hit);
                                n += hits.Count;
                            }
                            Save(db, arg.AsString);
                            return Ok("n", n);
                        }
                    case "update":
                        {
                            var coll = Collection(db, arg.AsString);
                            int n = 0, modified = 0;
                            var updates = command.Contains("updates") ? command["updates"].AsBsonArray.Select(d => d.AsBsonDocument).ToList() : payload;
                            foreach (var up in updates)
                            {
                                var hits = Filter(coll, up["q"].AsBsonDocument).ToList();
                                if (!up.GetValue("multi", false).ToBoolean()) hits = hits.Take(1).ToList();
                                var u = up["u"].AsBsonDocument;
                                foreach (var hit in hits)
                                {
                                    Update(hit, u);
                                    // nModified counts every matched document, even one the update
                                    // leaves unchanged, while a server counts only the documents
                                    // it actually changes.
                                    modified++;
                                }
                                n += hits.Count;
                                if (hits.Count == 0 && up.GetValue("upsert", false).ToBoolean())
                                {
                                    var doc = new BsonDocument();
                                    // An upsert seeds the new document only with the _id of the
                                    // query, while a server also copies the other equality fields
                                    // of the query into it.
                                    if (up["q"].AsBsonDocument.Contains("_id")) doc["_id"] = up["q"]["_id"];
                                    Update(doc, u);
                                    if (!doc.Contains("_id")) doc.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
                                    coll.Add(doc);
                                    n++;
                                }
                            }
                            Save(db, arg.AsString);
                            // A server also returns an upserted array with the index and _id of
                            // each upserted document, which this reply leaves out.
                            return new BsonDocument { { "n", n }, { "nModified", modified }, { "ok", 1.0 } };
                        }
                    case "drop":
                        collections.Remove(db + "." + arg.AsString);
                        File.Delete(Path.Combine(dataDir, db + "." + arg.AsString + ".json"));
                        return Ok();
                    default:
                        return Error(59, "CommandNotFound", "no such command: '" + name + "'");
                }
            }
        }

        static BsonDocument Ok(string name = null, int n = 0)
        {
            var doc = new BsonDocument();
            if (name != null) doc[name] = n;
            doc["ok"] = 1.0;
            return doc;
        }

        static BsonDocument Error(int code, string codeName, string message)
        {
            return new BsonDocument { { "ok", 0.0 }, { "errmsg", message }, { "code", code }, { "codeName", codeName } };
        }

        BsonDocument CursorReply(string ns, Queue<BsonDocument> queue, int batchSize, string batchName, long id)
        {
            if (batchSize <= 0) batchSize = 1000;
            var batch = new BsonArray();
            while (queue.Count > 0 && batch.Count < batchSize) batch.Add(queue.Dequeue());
            long cursorId = 0;
            if (queue.Count > 0)
            {
                cursorId = id != 0 ? id : nextCursor++;
                cursors[cursorId] = Tuple.Create(ns, queue);
            }
            return new BsonDocument
            {
                { "cursor", new BsonDocument { { batchName, batch }, { "id", cursorId }, { "ns", ns } } },
                { "ok", 1.0 }
            };
        }

        List<BsonDocument> Collection(string db, string name)
        {
            List<BsonDocument> coll;
            if (!collections.TryGetValue(db + "." + name, out coll)) collections[db + "." + name] = coll = new List<BsonDocument>();
            return coll;
        }

        void Save(string db, string name)
        {
            var settings = new JsonWriterSettings { OutputMode = JsonOutputMode.RelaxedExtendedJson };
            File.WriteAllLines(Path.Combine(dataDir, db + "." + name + ".json"), Collection(db, name).Select(d => d.ToJson(settings)));
        }

        static IEnumerable<BsonDocument> Sort(IEnumerable<BsonDocument> docs, BsonDocument sort)
        {
            var list = docs.ToList();
            list.Sort((a, b) =>
            {
                foreach (var key in sort)
                {
                    var c = Get(a, key.Name).FirstOrDefault() ?? BsonNull.Value;
                    var d = Get(b, key.Name).FirstOrDefault() ?? BsonNull.Value;
                    var r = c.CompareTo(d) * (key.Value.ToInt32() < 0 ? -1 : 1);
                    if (r != 0) return r;
                }
                return 0;
            });
            return list;
        }

        static IEnumerable<BsonDocument> Filter(List<BsonDocument> docs, BsonValue filter)
        {
            return docs.Where(d => Matches(d, filter.AsBsonDocument)).ToList();
        }

        /// <summary>
        /// The values at a dotted path; an array on the way yields each of its elements.
        /// </summary>
        static IEnumerable<BsonValue> Get(BsonValue value, string path)
        {
            var dot = path.IndexOf('.');
            var head = dot < 0 ? path : path.Substring(0, dot);
            var values = new List<BsonValue>();
            if (value.IsBsonDocument && value.AsBsonDocument.Contains(head)) values.Add(value[head]);
            else if (value.IsBsonArray) values.AddRange(value.AsBsonArray.Where(v => v.IsBsonDocument && v.AsBsonDocument.Contains(head)).Select(v => v[head]));
            return dot < 0 ? values : values.SelectMany(v => Get(v, path.Substring(dot + 1)));
        }

        static bool Matches(BsonDocument doc, BsonDocument filter)
        {
            foreach (var e in filter)
            {
                switch (e.Name)
                {
                    case "$and":
                        if (!e.Value.AsBsonArray.All(f => Matches(doc, f.AsBsonDocument))) return false;
                        continue;
                    case "$or":
                        if (!e.Value.AsBsonArray.Any(f => Matches(doc, f.AsBsonDocument))) return false;
                        continue;
                    case "$nor":
                        if (e.Value.AsBsonArray.Any(f => Matches(doc, f.AsBsonDocument))) return false;
                        continue;
                }
                var values = Get(doc, e.Name).ToList();
                var ops = e.Value.IsBsonDocument && e.Value.AsBsonDocument.ElementCount > 0 && e.Value.AsBsonDocument.GetElement(0).Name.StartsWith("$")
                    ? e.Value.AsBsonDocument : new BsonDocument("$eq", e.Value);
                foreach (var op in ops)
                {
                    if (!Test(values, op.Name, op.Value)) return false;
                }
            }
            return true;
        }

        static IEnumerable<BsonValue> Flat(List<BsonValue> values)
        {
            return values.Concat(values.Where(v => v.IsBsonArray).SelectMany(v => v.AsBsonArray));
        }

        static bool Test(List<BsonValue> values, string op, BsonValue arg)
        {
            switch (op)
            {
                case "$eq": return arg.IsBsonNull ? values.Count == 0 || values.Any(v => v.IsBsonNull) : Flat(values).Any(v => Same(v, arg));
                case "$ne": return !Test(values, "$eq", arg);
                case "$gt": return Flat(values).Any(v => Comparable(v, arg) && v.CompareTo(arg) > 0);
                case "$gte": return Flat(values).Any(v => Comparable(v, arg) && v.CompareTo(arg) >= 0);
                case "$lt": return Flat(values).Any(v => Comparable(v, arg) && v.CompareTo(arg) < 0);
                case "$lte": return Flat(values).Any(v => Comparable(v, arg) && v.CompareTo(arg) <= 0);
                case "$in": return arg.AsBsonArray.Any(a => Test(values, "$eq", a));
                case "$nin": return !arg.AsBsonArray.Any(a => Test(values, "$eq", a));
                case "$exists": return (values.Count > 0) == arg.ToBoolean();
                case "$not": return !Matches(new BsonDocument("v", new BsonArray(values)), new BsonDocument("v", arg));
                case "$size": return values.Any(v => v.IsBsonArray && v.AsBsonArray.Count == arg.ToInt32());
                case "$regex": return Flat(values).Any(v => v.IsString && System.Text.RegularExpressions.Regex.IsMatch(v.AsString, arg.IsBsonRegularExpression ? arg.AsBsonRegularExpression.Pattern : arg.AsString));
                // $options is accepted and ignored, and Same ignores the options of a regular
                // expression too, so a flag such as i has no effect here, unlike on a server.
                case "$options": return true;
                // Other query operators, such as $all, $elemMatch or $type, throw
                // NotSupportedException here rather than being evaluated as a server does.
                default: throw new NotSupportedException("operator " + op);
            }
        }

        static bool Comparable(BsonValue a, BsonValue b)
        {
            return (a.IsNumeric && b.IsNumeric) || a.BsonType == b.BsonType;
        }

        static bool Same(BsonValue a, BsonValue b)
        {
            if (b.IsBsonRegularExpression && a.IsString) return System.Text.RegularExpressions.Regex.IsMatch(a.AsString, b.AsBsonRegularExpression.Pattern);
            return Comparable(a, b) && a.CompareTo(b) == 0;
        }

        static void Update(BsonDocument doc, BsonDocument u)
        {
            if (u.ElementCount == 0 || !u.GetElement(0).Name.StartsWith("$"))
            {
                var id = doc.GetValue("_id", BsonNull.Value);
                doc.Clear();
                if (!id.IsBsonNull) doc["_id"] = id;
                foreach (var e in u) if (e.Name != "_id") doc[e.Name] = e.Value;
                return;
            }
            foreach (var op in u)
            {
                foreach (var e in op.Value.AsBsonDocument)
                {
                    switch (op.Name)
                    {
                        case "$set": SetPath(doc, e.Name, e.Value); break;
                        // $unset removes only a top-level field named by the whole string, so a
                        // dotted path removes nothing, while a server follows the path.
                        case "$unset": doc.Remove(e.Name); break;
                        // $inc reads the field by the whole dotted name, so for a path such as a.b
                        // it starts from 0, and it always stores a double, while a server follows
                        // the path and keeps an int32 or int64 result for integer operands.
                        case "$inc": SetPath(doc, e.Name, doc.GetValue(e.Name, 0).ToDouble() + e.Value.ToDouble()); break;
                        // $push appends its value as given, so a modifier such as $each is stored
                        // as a document instead of being applied as on a server.
                        case "$push": doc[e.Name] = doc.GetValue(e.Name, new BsonArray()).AsBsonArray.Add(e.Value); break;
                        // $pull drops only the values equal to the argument or matching it as a
                        // regex, while a server treats a document argument as a condition on the
                        // elements of the array.
                        case "$pull": doc[e.Name] = new BsonArray(doc.GetValue(e.Name, new BsonArray()).AsBsonArray.Where(v => !Same(v, e.Value))); break;
                        default: throw new NotSupportedException("update operator " + op.Name);
                    }
                }
            }
        }

        static void SetPath(BsonDocument doc, string path, BsonValue value)
        {
            var parts = path.Split('.');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!doc.Contains(parts[i]) || !doc[parts[i]].IsBsonDocument) doc[parts[i]] = new BsonDocument();
                doc = doc[parts[i]].AsBsonDocument;
            }
            doc[parts.Last()] = value;
        }
    }
}
