/*
 * xUnit tests check that ClientData and ServerData keep their fields across a BinarySerializer
 * round trip, and that DeserializeObject rejects a stored type that does not match the requested
 * one.
 */
using System;
using System.Runtime.Serialization;
using DataLink.Shared.Net;
using Xunit;

namespace DataLink.Shared.Tests
{
    public class BinarySerializerTests
    {
        [Fact]
        public void ClientDataRoundTrips()
        {
            byte[] data = BinarySerializer.SerializeObject(new ClientData { Context = "user", Script = "print 1" });
            ClientData read = BinarySerializer.DeserializeObject<ClientData>(data);
            Assert.Equal("user", read.Context);
            Assert.Equal("print 1", read.Script);
        }

        [Fact]
        public void ServerDataRoundTrips()
        {
            byte[] data = BinarySerializer.SerializeObject(new ServerData { ScriptResult = "1" });
            Assert.Equal("1", BinarySerializer.DeserializeObject<ServerData>(data).ScriptResult);
        }

        [Fact]
        public void BinderLetsOnlyAllowedTypesThrough()
        {
            Uri uri = new Uri("http://localhost/script");
            byte[] data = BinarySerializer.SerializeObject(uri);
            // Uri compares by value, so the deserialized instance equals the original even though
            // it is a separate object.
            Assert.Equal(uri, BinarySerializer.DeserializeObject<Uri>(data));
            // The same Uri buffer read as ClientData must throw SerializationException instead of
            // returning an object.
            Assert.Throws<SerializationException>(() => BinarySerializer.DeserializeObject<ClientData>(data));
            // Reading as object still accepts a boxed int and a string.
            Assert.Equal(7, BinarySerializer.DeserializeObject<object>(BinarySerializer.SerializeObject(7)));
            Assert.Equal("text", BinarySerializer.DeserializeObject<object>(BinarySerializer.SerializeObject("text")));
        }
    }
}
