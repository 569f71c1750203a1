/*
 * Defines the stored shape of an HR user's mail setup: an HrEmail document holds MailBox2
 * accounts, and each account holds the Email items listed from it. SaveMail pairs an HrId with a
 * Url. Null mailbox and mail lists are left out of the BSON document. MailBox2.HrId is not stored,
 * so a mailbox loaded inside an HrEmail has HrId 0 until it is set from the parent.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;

namespace DbEnt.MongoModel
{
    /// <summary>
    /// Stored fields with no matching member here are skipped instead of making deserialization
    /// throw.
    /// </summary>
    [BsonIgnoreExtraElements]
    public class HrEmail
    {
        int _HrId;

        public int HrId
        {
            get { return _HrId; }
            set { _HrId = value; }
        }

        List<MailBox2> _MailBoxs;

        [BsonIgnoreIfNull]
        public List<MailBox2> MailBoxs
        {
            get { return _MailBoxs; }
            set { _MailBoxs = value; }
        }



    }

    public class MailBox2
    {
        int _HrId;
        /// <summary>
        /// Not written to the document; the owning HrEmail carries the HrId.
        /// </summary>
        [BsonIgnore]
        public int HrId
        {
            get { return _HrId; }
            set { _HrId = value; }
        }

        string _MailAddress;
        public string MailAddress
        {
            get { return _MailAddress; }
            set { _MailAddress = value; }
        }
        string _Host;

        public string Host
        {
            get { return _Host; }
            set { _Host = value; }
        }
        string _Password;

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        /// <summary>
        /// The default is 110. A loaded mailbox document with no Port field keeps this value,
        /// because the initializer runs before the driver sets members.
        /// </summary>
        int _port = 110;

        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }
        bool _IsSSL;

        public bool IsSSL
        {
            get { return _IsSSL; }
            set { _IsSSL = value; }
        }

        List<Email> _MailList;

        /// <summary>
        /// Only null is omitted; an empty list is still written as an empty array.
        /// </summary>
        [BsonIgnoreIfNull]
        public List<Email> MailList
        {
            get { return _MailList; }
            set { _MailList = value; }
        }
    }

    public class Email
    {
        string _Identifier;

        public string Identifier
        {
            get { return _Identifier; }
            set { _Identifier = value; }
        }
        string _FromAddress;

        public string FromAddress
        {
            get { return _FromAddress; }
            set { _FromAddress = value; }
        }
        string _FromDisplayName;

        public string FromDisplayName
        {
            get { return _FromDisplayName; }
            set { _FromDisplayName = value; }
        }
        string _Subject;

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }
        DateTime _DateSent;

        public DateTime DateSent
        {
            get { return _DateSent; }
            set { _DateSent = value; }
        }
        string _SaveUrl;

        public string SaveUrl
        {
            get { return _SaveUrl; }
            set { _SaveUrl = value; }
        }
        int _Size ;

        public int Size
        {
            get { return _Size; }
            set { _Size = value; }
        }

    }

    public class SaveMail
    {
        int _HrId;

        public int HrId
        {
            get { return _HrId; }
            set { _HrId = value; }
        }
        string _Url;

        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }



    }
}
