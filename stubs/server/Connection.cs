// Stand-in for the AnyChat server and the product's business server (user id 0); not the product.
// Part of stubs/. This file: one client connection. Frames to send are queued (under the server's
// state lock, so every client sees events in the order they happened) and written by one writer
// thread per connection, under the connection's write lock, so frames never interleave and a slow
// client never blocks the others.
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;
using AnyChatStub;

namespace AnyChatServerStub
{
    internal class Connection
    {
        public readonly TcpClient Client;
        public readonly NetworkStream Stream;
        public readonly string Endpoint;

        // Guarded by Server.Gate.
        public UserRecord User;     // null until a successful Login
        public int? Room;           // the room the user is in, if any

        private readonly object writeLock = new object();
        private readonly BlockingCollection<Frame> outbox = new BlockingCollection<Frame>();
        private readonly Thread writer;

        public Connection(TcpClient client)
        {
            Client = client;
            Client.NoDelay = true;
            Stream = client.GetStream();
            Endpoint = client.Client.RemoteEndPoint.ToString();
            writer = new Thread(WriteLoop) { IsBackground = true, Name = "write " + Endpoint };
            writer.Start();
        }

        public int UserId { get { return User == null ? 0 : User.Id; } }

        /// <summary>Queues a frame; frames queued after the connection has ended are dropped.</summary>
        public void Send(Frame f)
        {
            try
            {
                outbox.Add(f);
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>No more frames: the writer sends what is queued, then closes the socket.</summary>
        public void Finish()
        {
            try
            {
                outbox.CompleteAdding();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void WriteLoop()
        {
            try
            {
                foreach (Frame f in outbox.GetConsumingEnumerable())
                {
                    lock (writeLock)
                        f.Write(Stream);
                }
            }
            catch (Exception)
            {
                // The peer is gone; closing the socket ends the reader too, which cleans up.
            }
            try
            {
                Client.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
