// Stand-in for the MQTTnet 2.x client API, written from the project's callers
// (src/ConnectStyle_4G/NOVA_Mqtt_SN*.cs); only the members they use.
using System;
using MQTTnet.Core.Protocol;

namespace MQTTnet.Core.Protocol
{
    public enum MqttQualityOfServiceLevel { AtMostOnce = 0, AtLeastOnce = 1, ExactlyOnce = 2 }
}

namespace MQTTnet.Core
{
    public class MqttApplicationMessage
    {
        public MqttApplicationMessage(string topic, byte[] payload, MqttQualityOfServiceLevel qualityOfServiceLevel, bool retain)
        {
            Topic = topic ?? throw new ArgumentNullException(nameof(topic));
            Payload = payload ?? new byte[0];
            QualityOfServiceLevel = qualityOfServiceLevel;
            Retain = retain;
        }

        public string Topic { get; }
        public byte[] Payload { get; }
        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; }
        public bool Retain { get; }
    }

    public class MqttApplicationMessageReceivedEventArgs : EventArgs
    {
        public MqttApplicationMessageReceivedEventArgs(MqttApplicationMessage applicationMessage) => ApplicationMessage = applicationMessage;
        public MqttApplicationMessage ApplicationMessage { get; }
    }
}

namespace MQTTnet.Core.Packets
{
    public class TopicFilter
    {
        public TopicFilter(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel)
        {
            Topic = topic ?? throw new ArgumentNullException(nameof(topic));
            QualityOfServiceLevel = qualityOfServiceLevel;
        }

        public string Topic { get; }
        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; }
    }
}

namespace MQTTnet.Core.Client
{
    public abstract class MqttClientOptions
    {
        public string ClientId { get; set; } = Guid.NewGuid().ToString("N");
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool CleanSession { get; set; } = true;
    }

    public class MqttClientTcpOptions : MqttClientOptions
    {
        public string Server { get; set; }
        public int Port { get; set; } = 1883;
    }
}
