// Replacement of the TIBCO EMS server and client (not the product): the frames that the client library
// (stubs/TIBCO.EMS) and the server (stubs/tibemsd, which references this library) exchange over TCP.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace TIBCO.EMS.Wire
{
    /// <summary>A message as it travels: destination, properties with their types, and the body.</summary>
    public class WireMessage
    {
        public string DestinationKind;   // "topic" or "queue"
        public string DestinationName;
        public string MessageType;       // "text" or "map"
        public string Body;
        public List<KeyValuePair<string, object>> Properties = new List<KeyValuePair<string, object>>();

        public void Write(BinaryWriter writer)
        {
            writer.Write(DestinationKind);
            writer.Write(DestinationName);
            writer.Write(MessageType);
            writer.Write(Body ?? "");
            writer.Write(Properties.Count);
            foreach (KeyValuePair<string, object> property in Properties)
            {
                writer.Write(property.Key);
                writer.Write(property.Value == null ? "String" : property.Value.GetType().Name);
                writer.Write(Convert.ToString(property.Value, CultureInfo.InvariantCulture) ?? "");
            }
        }

        public static WireMessage Read(BinaryReader reader)
        {
            WireMessage message = new WireMessage();
            message.DestinationKind = reader.ReadString();
            message.DestinationName = reader.ReadString();
            message.MessageType = reader.ReadString();
            message.Body = reader.ReadString();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string name = reader.ReadString();
                Type type = Type.GetType("System." + reader.ReadString());
                object value = Convert.ChangeType(reader.ReadString(), type, CultureInfo.InvariantCulture);
                message.Properties.Add(new KeyValuePair<string, object>(name, value));
            }
            return message;
        }

        public override string ToString()
        {
            List<string> properties = new List<string>();
            foreach (KeyValuePair<string, object> property in Properties)
            {
                properties.Add(property.Key + "=" + Convert.ToString(property.Value, CultureInfo.InvariantCulture));
            }
            return DestinationKind + " " + DestinationName + " properties={" + String.Join(", ", properties.ToArray()) + "} body=" + Body;
        }
    }

    public static class Commands
    {
        public const string Connect = "CONNECT";      // user, password, client id -> OK
        public const string Lookup = "LOOKUP";        // name -> FOUND kind value | NOTFOUND
        public const string Send = "SEND";            // message -> OK
        public const string Subscribe = "SUBSCRIBE";  // topic -> OK, then MESSAGE frames
        public const string Message = "MESSAGE";
        public const string Ok = "OK";
        public const string Error = "ERROR";          // text
    }
}
