// Stand-in for the M2Mqtt client library (uPLibrary.Networking.M2Mqtt): no MQTT client
// for net48 is served for this build. MQTT 3.1.1 over TCP with only the members the
// program calls: CONNECT/CONNACK, SUBSCRIBE/SUBACK, incoming PUBLISH (QoS 0 and 1 with
// PUBACK) and PINGREQ within the keep-alive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public enum MqttSslProtocols
    {
        None
    }

    public delegate void MqttMsgPublishEventHandler(object sender, MqttMsgPublishEventArgs e);

    public class MqttClient
    {
        private const ushort KEEP_ALIVE_PERIOD = 60;
        private readonly string brokerHostName;
        private readonly int brokerPort;
        private TcpClient tcpClient;
        private Stream stream;
        private Timer keepAliveTimer;
        private ushort messageId;

        public event MqttMsgPublishEventHandler MqttMsgPublishReceived;

        public bool IsConnected { get; private set; }

        /// <summary>
        /// In this stub, secure, both certificates and sslProtocol are ignored and the connection
        /// is always plain TCP; M2Mqtt opens a TLS connection when secure is true.
        /// </summary>
        public MqttClient(string brokerHostName, int brokerPort, bool secure, X509Certificate caCert, X509Certificate clientCert, MqttSslProtocols sslProtocol)
        {
            this.brokerHostName = brokerHostName;
            this.brokerPort = brokerPort;
        }

        // returns the CONNACK return code (0: accepted)
        public byte Connect(string clientId)
        {
            tcpClient = new TcpClient(brokerHostName, brokerPort);
            stream = tcpClient.GetStream();
            List<byte> body = new List<byte>();
            AddString(body, "MQTT");
            body.AddRange(new byte[] { 4, 0x02, KEEP_ALIVE_PERIOD >> 8, KEEP_ALIVE_PERIOD & 0xFF }); // level 4, clean session
            AddString(body, clientId);
            Send(0x10, body);
            byte[] connack = ReadPacket(out byte header);
            if (header >> 4 != 2 || connack[1] != 0)
            {
                tcpClient.Close();
                return connack.Length > 1 ? connack[1] : (byte)0xFF;
            }
            IsConnected = true;
            new Thread(ReceiveLoop) { IsBackground = true }.Start();
            keepAliveTimer = new Timer(_ => Ping(), null, KEEP_ALIVE_PERIOD * 500, KEEP_ALIVE_PERIOD * 500);
            return 0;
        }

        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            ushort id = ++messageId;
            List<byte> body = new List<byte> { (byte)(id >> 8), (byte)id };
            for (int i = 0; i < topics.Length; i++)
            {
                AddString(body, topics[i]);
                body.Add(qosLevels[i]);
            }
            Send(0x82, body);
            return id;
        }

        private void Ping()
        {
            try
            {
                Send(0xC0, new List<byte>());
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void ReceiveLoop()
        {
            try
            {
                while (IsConnected)
                {
                    byte[] body = ReadPacket(out byte header);
                    if (header >> 4 != 3) // only PUBLISH is handled; SUBACK and PINGRESP need nothing
                    {
                        continue;
                    }
                    int qos = (header >> 1) & 0x03;
                    int topicLength = (body[0] << 8) | body[1];
                    string topic = Encoding.UTF8.GetString(body, 2, topicLength);
                    int offset = 2 + topicLength;
                    // In this stub a QoS 2 message also gets only a PUBACK, whereas M2Mqtt answers
                    // QoS 2 with PUBREC and completes the PUBREL/PUBCOMP exchange.
                    if (qos > 0)
                    {
                        Send(0x40, new List<byte> { body[offset], body[offset + 1] }); // PUBACK
                        offset += 2;
                    }
                    byte[] message = new byte[body.Length - offset];
                    Array.Copy(body, offset, message, 0, message.Length);
                    MqttMsgPublishReceived?.Invoke(this, new MqttMsgPublishEventArgs(topic, message));
                }
            }
            catch (Exception)
            {
            }
            Close();
        }

        private void Close()
        {
            IsConnected = false;
            keepAliveTimer?.Dispose();
            tcpClient.Close();
        }

        private void Send(byte header, List<byte> body)
        {
            List<byte> packet = new List<byte> { header };
            int length = body.Count;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                packet.Add(length > 0 ? (byte)(digit | 0x80) : digit);
            } while (length > 0);
            packet.AddRange(body);
            lock (this)
            {
                stream.Write(packet.ToArray(), 0, packet.Count);
            }
        }

        private byte[] ReadPacket(out byte header)
        {
            header = ReadBytes(1)[0];
            int length = 0;
            int multiplier = 1;
            byte digit;
            do
            {
                digit = ReadBytes(1)[0];
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            } while ((digit & 0x80) != 0);
            return ReadBytes(length);
        }

        private byte[] ReadBytes(int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new IOException("connection closed");
                }
                read += n;
            }
            return buffer;
        }

        private static void AddString(List<byte> body, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            body.Add((byte)(bytes.Length >> 8));
            body.Add((byte)bytes.Length);
            body.AddRange(bytes);
        }
    }
}

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public class MqttMsgPublishEventArgs : EventArgs
    {
        public string Topic { get; }
        public byte[] Message { get; }

        public MqttMsgPublishEventArgs(string topic, byte[] message)
        {
            Topic = topic;
            Message = message;
        }
    }
}
