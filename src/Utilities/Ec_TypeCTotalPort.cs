using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using System.IO;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// Data for the 20-09-TypeCTotalPort scenario.
    /// </summary>
    public sealed class EcTypeCTotalPortData : ScenarioData
    {
        /// <summary>
        /// Gets the power delivery TypeC port count.
        /// </summary>
        public byte PowerDeliveryTypeCPortCount { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="data">Data received from the platform.</param>
        public EcTypeCTotalPortData(byte[] data) : base(data, 1)
        {
            // The payload is a single byte, matching the length 1 passed to the base constructor.
            using var stream = new MemoryStream(data);
            using var reader = new BinaryReader(stream);

            // The count is unsigned, so at most 255 ports can be reported.
            PowerDeliveryTypeCPortCount = reader.ReadByte();
        }
    }

    /// <summary>
    /// TypeCTotalPort manages total port information.
    /// </summary>
    public class TypeCTotalPort : BaseEcScenario
    {
        private readonly EcTypeCTotalPortData scenarioData;

        /// <inheritdoc/>
        public override EcTypeCTotalPortData Data => scenarioData;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public TypeCTotalPort(MmioData mmioData)
            : base("BIOSIQ_EMBEDDED_CONTROLLER_EVENT",
                  "Action",
                  "EcTypeCTotalPort",
                  "3.4",
                  "EC",
                  BiosIqCategory.Info,
                  BiosIqPriority.High)
        {
            // The payload is decoded once in the constructor; Data always returns that instance.
            scenarioData = new EcTypeCTotalPortData(mmioData.Data);
        }
    }
}
