// Stand-in for the AnyChat server and the product's business server (user id 0); not the product.
// Part of stubs/. This file: the records read from data.xml (users, groups, meetings).
using System;
using System.Collections.Generic;
using System.Xml;

namespace AnyChatServerStub
{
    internal class UserRecord
    {
        public int Id;              // the SDK user id given at login
        public string Number;       // the login name
        public string Password;
        public string Name;
        public string Group;
        public string Img;
        public string Identity;
        public string[] Friends;    // the user ids of the user's friends
    }

    internal class GroupRecord
    {
        public string Id;
        public string Name;
    }

    internal class MeetingRecord
    {
        public int Id;
        public string Name;
        public string Theme;
        public string Type;
        public string VideoCount;
        public string SpeakMode;
        public string Password;
        public string StartTime;
    }

    internal class DataSet
    {
        public readonly List<GroupRecord> Groups = new List<GroupRecord>();
        public readonly List<UserRecord> Users = new List<UserRecord>();
        public readonly List<MeetingRecord> Meetings = new List<MeetingRecord>();

        public static DataSet Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != "data")
                throw new FormatException(path + ": the root element must be <data>");

            DataSet d = new DataSet();
            foreach (XmlElement e in root.SelectNodes("group"))
                d.Groups.Add(new GroupRecord { Id = Required(e, "id"), Name = Attr(e, "name") });
            foreach (XmlElement e in root.SelectNodes("user"))
            {
                UserRecord u = new UserRecord
                {
                    Id = Int(e, "id"),
                    Number = Required(e, "number"),
                    Password = Attr(e, "password"),
                    Name = Attr(e, "name"),
                    Group = Attr(e, "group", "0"),
                    Img = Attr(e, "img", "0"),
                    Identity = Attr(e, "identity", "0"),
                    Friends = Attr(e, "friends").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
                };
                if (u.Id <= 0)
                    throw new FormatException(path + ": user id must be positive (0 is the business server): " + u.Id);
                if (d.Users.Exists(x => x.Id == u.Id || x.Number == u.Number))
                    throw new FormatException(path + ": duplicate user id or number: " + u.Id + " / " + u.Number);
                d.Users.Add(u);
            }
            foreach (XmlElement e in root.SelectNodes("meeting"))
            {
                d.Meetings.Add(new MeetingRecord
                {
                    Id = Int(e, "id"),
                    Name = Attr(e, "name"),
                    Theme = Attr(e, "theme"),
                    Type = Attr(e, "type", "0"),
                    VideoCount = Attr(e, "videocount", "0"),
                    SpeakMode = Attr(e, "speakmode", "0"),
                    Password = Attr(e, "password"),
                    StartTime = Attr(e, "starttime"),
                });
            }
            return d;
        }

        private static string Attr(XmlElement e, string name, string fallback = "")
        {
            return e.HasAttribute(name) ? e.GetAttribute(name) : fallback;
        }

        private static string Required(XmlElement e, string name)
        {
            if (!e.HasAttribute(name) || e.GetAttribute(name).Length == 0)
                throw new FormatException("<" + e.Name + "> without " + name + ": " + e.OuterXml);
            return e.GetAttribute(name);
        }

        private static int Int(XmlElement e, string name)
        {
            int v;
            if (!int.TryParse(Required(e, name), out v))
                throw new FormatException("<" + e.Name + "> " + name + " is not an integer: " + e.OuterXml);
            return v;
        }
    }
}
