/*
 * Connects once to the MQTT broker on the API server's host (port 1883, no TLS) and subscribes to
 * a topic named after this device's ID. For every message it posts the most recently registered
 * callback to the captured synchronization context. A repeat call while connected only replaces
 * the callback and context.
 */
using printtransfer.utils;
using System;
using System.Threading;
using uPLibrary.Networking.M2Mqtt;

namespace printtransfer.http
{
    /// <summary>
    /// 新文件推送：订阅本设备的主题，收到消息后在界面线程回调
    /// </summary>
    public class MqttClient
    {
        private static uPLibrary.Networking.M2Mqtt.MqttClient client;
        private static Action onReceive;
        private static SynchronizationContext uiContext;

        public static void RegisterMqttReceive(Action callback)
        {
            onReceive = callback;
            // Needs to run on the UI thread, so that Post later runs the callback there.
            uiContext = SynchronizationContext.Current;
            if (client != null && client.IsConnected)
                return;
            try
            {
                string deviceId = SystemConfig.getDeviceId();
                client = new uPLibrary.Networking.M2Mqtt.MqttClient(new Uri(API.BASE_URL).Host, 1883, false, null, null, MqttSslProtocols.None);
                client.MqttMsgPublishReceived += (sender, e) =>
                {
                    Console.WriteLine("MqttClient 收到消息 topic = " + e.Topic);
                    uiContext.Post(_ => onReceive?.Invoke(), null);
                };
                client.Connect(deviceId);
                client.Subscribe(new string[] { deviceId }, new byte[] { 1 });
                Console.WriteLine("MqttClient 订阅成功 topic = " + deviceId);
            }
            catch (Exception e)
            {
                Console.WriteLine("MqttClient 连接失败：" + e.Message);
            }
        }
    }
}
