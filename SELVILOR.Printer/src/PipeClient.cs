/*
 * Sends one text line to the local named pipe whose name PipeServer holds, either on a new thread
 * per message or on the caller's thread.
 */
using System.Linq;
using System.IO.Pipes;
using System.IO;
using System.Threading;

namespace SELVILOR.Printer
{
    public static class PipeClient
    {
        /// <summary>
        /// With async true, each call starts its own thread, so messages sent close together may
        /// arrive in any order.
        /// </summary>
        public static void SendMessage(string message, bool async = true)
        {
            if (async)
            {
                ParameterizedThreadStart p = new ParameterizedThreadStart(SendMessage_Impl);
                Thread t = new Thread(p);
                t.Start(message);
            }
            else
            {
                SendMessage_Impl(message);
            }
        }

        private static void SendMessage_Impl(object message)
        {
            using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(PipeServer.PipeName))
            {
                // Connect to the pipe or wait until the pipe is available.
                pipeClient.Connect();

                // Disposing the writer also closes the pipe stream.
                using (StreamWriter sw = new StreamWriter(pipeClient))
                {
                    sw.WriteLine(message.ToString());
                    sw.Flush();// Send a request from client to server
                }
            }
        }
    }
}
