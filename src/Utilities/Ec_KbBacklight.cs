using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using System.IO;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// Data for the 20-04-KbBacklight scenario.
    /// </summary>
    public sealed class EcKbBacklightData : ScenarioData
    {
        /// <summary>
        /// Gets the total number of hotkey presses.
        /// </summary>
        public ushort HotkeyCounter { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="data">Data received from the platform.</param>
        public EcKbBacklightData(byte[] data) : base(data, 2)
        {
            // The whole payload is one little-endian ushort, matching the length 2 passed to the
            // base constructor.
            using var stream = new MemoryStream(data);
            using var reader = new BinaryReader(stream);

            // For example, the bytes 0x2C 0x01 give 300 presses.
            HotkeyCounter = reader.ReadUInt16();
        }
    }

    /// <summary>
    /// KbBacklight manages keyboards with hotkeys.
    /// </summary>
    public class KbBacklight : BaseEcScenario
    {
        private readonly EcKbBacklightData scenarioData;

        /// <inheritdoc/>
        public override EcKbBacklightData Data => scenarioData;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public KbBacklight(MmioData mmioData)
            : base("BIOSIQ_EMBEDDED_CONTROLLER_EVENT",
                  "Action",
                  "EcKbBacklight",
                  "3.4",
                  "EC",
                  BiosIqCategory.Info,
                  BiosIqPriority.High)
        {
            // The payload is decoded once in the constructor; Data always returns that instance.
            scenarioData = new EcKbBacklightData(mmioData.Data);
        }
    }
}
