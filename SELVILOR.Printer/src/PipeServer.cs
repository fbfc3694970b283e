using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace SELVILOR.Printer
{
	/// <summary>
	/// Receives the lines PipeClient sends (one message per line) and queues them as Messages.
	/// One instance per process; the queue is shared, so DequeueMessage and DestroyServer are static.
	/// </summary>
	public class PipeServer
	{
		//Same name PipeClient connects to
		public const string PipeName = "99073F34DF414861970DC35690876B7E";

		private static readonly object sync = new object();
		private static readonly Queue<Message> messages = new Queue<Message>();
		private static PipeServer instance = null;

		private NamedPipeServerStream pipe = null;
		private volatile bool stopped = false;

		public event MessageReceivedHandler OnMessageReceived;

		public static PipeServer Instance
		{
			get
			{
				lock (sync)
				{
					if (instance == null)
					{
						instance = new PipeServer();
						new Thread(instance.Listen) { IsBackground = true }.Start();
					}
					return instance;
				}
			}
		}

		public int MessageCount
		{
			get { lock (messages) { return messages.Count; } }
		}

		/// <summary>
		/// Null when the queue is empty.
		/// </summary>
		public static Message DequeueMessage()
		{
			lock (messages)
			{
				return messages.Count > 0 ? messages.Dequeue() : null;
			}
		}

		public static void DestroyServer()
		{
			lock (sync)
			{
				if (instance == null) return;
				instance.stopped = true;
				try { instance.pipe?.Dispose(); }
				catch { }
				instance = null;
			}
		}

		public void AddMessage(string content)
		{
			var msg = new Message(content);
			lock (messages)
			{
				messages.Enqueue(msg);
			}
			OnMessageReceived?.Invoke(new MessageReceivedArgs(msg.Id));
		}

		private void Listen()
		{
			pipe = NewPipe();
			while (!stopped)
			{
				var connection = pipe;
				try
				{
					connection.WaitForConnection();
					// The next instance opens before this one is read and closed, so a client that
					// connects meanwhile is kept (on Mono it queues on the socket the instances share).
					pipe = NewPipe();
					using (var reader = new StreamReader(connection))
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							if (line != "") AddMessage(line);
						}
					}
				}
				catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
				{
					//a client that broke off, or DestroyServer closing the pipe
					connection.Dispose();
					if (pipe == connection && !stopped) pipe = NewPipe();
				}
			}
		}

		// Byte mode: Mono has no message mode, and the client writes plain lines anyway.
		private static NamedPipeServerStream NewPipe()
		{
			return new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte);
		}
	}
}
