// Stand-in code: the frame that the AnyChat SDK stand-in and the server stand-in exchange over TCP.
// Shared by both (linked into stubs/server). Not part of the product.
//
// A frame on the wire: int32 length of the rest, then Kind (byte), From, To, A, B, C, D (int32),
// Text (BinaryWriter string, UTF-8) and Data (int32 length + bytes).
//
// Kind         direction          fields
// Login        client -> server   Text = user number, Data = UTF-8 password
// LoginResult  server -> client   A = error code (0 ok, 200 wrong password, 201 unknown user, 202 already logged in), To = the user id
// Logout       client -> server   (the server forgets the user, tells the others)
// EnterRoom    client -> server   A = room id
// EnterRoomResult server -> client A = error code, B = room id
// RoomUser     server -> client   From = user id, A = 1 entered / 0 left, B = room id (sent for each user already there, then for each change)
// LeaveRoom    client -> server   A = room id
// TransBuffer  both ways          To = user id (0 = the business server), Data = the bytes
// Text         relayed            To = user id, A = 1 secret, Text = message
// FileStart    relayed            To, A = task id, B = length, C = wParam, D = lParam, Text = file name
// FileData     relayed            To, A = task id, Data = bytes
// FileEnd      relayed            To, A = task id
// FileCancel   relayed            To, A = task id, B = id of the user who sends the file
// Ping         echoed             A = token
// The server sets From to the sender's id on every frame it relays; a frame to a user who is not
// online is dropped.
using System.IO;
using System.Text;

namespace AnyChatStub
{
    public enum FrameKind : byte
    {
        Login = 1, LoginResult, Logout, EnterRoom, EnterRoomResult, RoomUser, LeaveRoom,
        TransBuffer, Text, FileStart, FileData, FileEnd, FileCancel, Ping
    }

    public class Frame
    {
        public FrameKind Kind;
        public int From, To, A, B, C, D;
        public string Text = "";
        public byte[] Data = new byte[0];

        public Frame(FrameKind kind)
        {
            Kind = kind;
        }

        /// <summary>Writes the frame in one piece; callers serialise writes to one stream.</summary>
        public void Write(Stream stream)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter w = new BinaryWriter(body, Encoding.UTF8);
            w.Write((byte)Kind);
            w.Write(From); w.Write(To); w.Write(A); w.Write(B); w.Write(C); w.Write(D);
            w.Write(Text ?? "");
            w.Write(Data.Length);
            w.Write(Data);
            w.Flush();
            byte[] len = System.BitConverter.GetBytes((int)body.Length);
            stream.Write(len, 0, 4);
            body.WriteTo(stream);
            stream.Flush();
        }

        /// <summary>Reads one frame; null at the end of the stream.</summary>
        public static Frame Read(Stream stream)
        {
            byte[] len = ReadExactly(stream, 4);
            if (len == null)
                return null;
            byte[] body = ReadExactly(stream, System.BitConverter.ToInt32(len, 0));
            if (body == null)
                return null;
            BinaryReader r = new BinaryReader(new MemoryStream(body), Encoding.UTF8);
            Frame f = new Frame((FrameKind)r.ReadByte());
            f.From = r.ReadInt32(); f.To = r.ReadInt32(); f.A = r.ReadInt32();
            f.B = r.ReadInt32(); f.C = r.ReadInt32(); f.D = r.ReadInt32();
            f.Text = r.ReadString();
            f.Data = r.ReadBytes(r.ReadInt32());
            return f;
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buf = new byte[count];
            int got = 0;
            while (got < count)
            {
                int n = stream.Read(buf, got, count - got);
                if (n <= 0)
                    return null;
                got += n;
            }
            return buf;
        }
    }
}
