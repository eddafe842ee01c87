using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;

namespace DataLink.Shared.Net
{
    #region Serialization

    /// <summary>
    /// All client data needed to execute a script in a certain manner
    /// </summary>
    [Serializable]
    public class ClientData
    {
        string _context;
        string _script;
     
        public string Context { get { return _context; } set { _context= value; } }
        public string Script { get { return _script; } set { _script = value; } }
    }

    /// <summary>
    /// Server data to be returned to a client, possibly as response to a client script
    /// </summary>
    [Serializable]
    public class ServerData
    {
        string _scriptResult;
        
        public string ScriptResult { get { return _scriptResult; } set { _scriptResult = value; } }
    }


    /// <summary>
    /// Serializer for binary data to be sent across the wire
    /// </summary>
    public class BinarySerializer
    {
        public static byte[] SerializeObject<T>(T instance)
        {
            MemoryStream ms = new MemoryStream();
    		BinaryFormatter b = new BinaryFormatter();
    		b.Serialize(ms, instance);
    		// ToArray returns every written byte whatever the stream position.
    		return ms.ToArray();   
    	}

    	public static T DeserializeObject<T>(byte[] data)
    	{
    		MemoryStream ms = new MemoryStream(data);
    		BinaryFormatter b = new BinaryFormatter();
    		// Set before Deserialize so every type named in the stream, not just the root, must
    		// pass RestrictedBinder.
    		b.Binder = new RestrictedBinder(typeof(T));
    		// Other types of this library also pass the binder, so a root of the wrong type fails
    		// only here, with InvalidCastException.
    		return (T)b.Deserialize(ms);   
        }

        /// <summary>
        /// Only lets the expected type, the types of this library and simple types be read
        /// </summary>
        sealed class RestrictedBinder : SerializationBinder
        {
            readonly Type _allowed;

            public RestrictedBinder(Type allowed)
            {
                _allowed = allowed;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, a name that does not resolve gives null and falls
                // through to the rejection below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null &&
                    (type == _allowed ||
                     type.Assembly == typeof(BinarySerializer).Assembly ||
                     type.IsPrimitive ||
                     type == typeof(string)))
                {
                    return type;
                }
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }
    }

    #endregion
}
