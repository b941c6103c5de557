// Stand-in for the MQTTnet 2.x client API, written from the project's callers
// (src/ConnectStyle_4G/NOVA_Mqtt_SN*.cs); only the members they use.
using MQTTnet.Core.Client;

namespace MQTTnet
{
    public class MqttClientFactory
    {
        public MqttClient CreateMqttClient() => new MqttClient();
    }
}

// Namespaces the callers only name in `using` directives.
namespace MQTTnet.Core.Adapter { internal static class NamespacePlaceholder { } }
