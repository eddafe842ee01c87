/*
 * Serializes a ClientData request and a ServerData reply built from the command-line arguments,
 * reads each back with BinarySerializer, then prints each buffer's byte length beside the
 * recovered fields.
 */
using System;
using DataLink.Shared.Net;

namespace DataLink.Shared.Example
{
    class Program
    {
        static void Main(string[] args)
        {
            // With fewer than three arguments the program prints usage and returns before
            // serializing anything; arguments beyond the third are ignored.
            if (args.Length < 3)
            {
                Console.WriteLine("usage: <context> <script> <result>");
                return;
            }
            byte[] request = BinarySerializer.SerializeObject(new ClientData { Context = args[0], Script = args[1] });
            byte[] reply = BinarySerializer.SerializeObject(new ServerData { ScriptResult = args[2] });
            // Each buffer is read back as the type it was written from.
            ClientData client = BinarySerializer.DeserializeObject<ClientData>(request);
            ServerData server = BinarySerializer.DeserializeObject<ServerData>(reply);
            Console.WriteLine("ClientData: " + request.Length + " bytes, Context=" + client.Context + ", Script=" + client.Script);
            Console.WriteLine("ServerData: " + reply.Length + " bytes, ScriptResult=" + server.ScriptResult);
        }
    }
}
