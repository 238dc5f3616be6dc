using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using System.Collections;
using System.IO;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// Data for the 20-07-Prochot scenario.
    /// </summary>
    public sealed class EcProchotData : ScenarioData
    {
        /// <summary>
        /// Gets a value indicating whether BPCC is supported.
        /// </summary>
        public bool BpccSupported { get; }

        /// <summary>
        /// Gets a value indicating whether IPCC is supported.
        /// </summary>
        public bool IpccSupported { get; }

        /// <summary>
        /// Gets a value indicating whether Power Guard is supported.
        /// </summary>
        public bool PowerGuardSupported { get; }

        /// <summary>
        /// Gets a value indicating whether DPTC is supported.
        /// </summary>
        public bool DptcSupported { get; }

        /// <summary>
        /// Gets a value indicating whether Charger is supported.
        /// </summary>
        public bool ChargerSupported { get; }

        /// <summary>
        /// Gets a value indicating whether BPCC was Triggered.
        /// </summary>
        public bool BpccTriggered { get; }

        /// <summary>
        /// Gets a value indicating whether IPCC was Triggered.
        /// </summary>
        public bool IpccTriggered { get; }

        /// <summary>
        /// Gets a value indicating whether Power Guard was Triggered.
        /// </summary>
        public bool PowerGuardTriggered { get; }

        /// <summary>
        /// Gets a value indicating whether DPTC was Triggered.
        /// </summary>
        public bool DptcTriggered { get; }

        /// <summary>
        /// Gets a value indicating whether Charger was Triggered.
        /// </summary>
        public bool ChargerTriggered { get; }

        /// <summary>
        /// Gets the total number of PROCHOT trigger events since last cold AC boot.
        /// </summary>
        public ushort Total_Trigger_Count { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="data">Data received from the platform.</param>
        public EcProchotData(byte[] data) : base(data, 6)
        {
            // The layout is two support bytes, two trigger bytes and then a ushort count, 6 bytes
            // in all, matching the length passed to the base constructor.
            using var stream = new MemoryStream(data);
            using var reader = new BinaryReader(stream);

            // The 16 support bits come from bytes 0 and 1; only bits 0 to 4 of byte 0 are used.
            var supportIndicators = new BitArray(reader.ReadBytes(2));
            BpccSupported = supportIndicators[0];
            IpccSupported = supportIndicators[1];
            PowerGuardSupported = supportIndicators[2];
            DptcSupported = supportIndicators[3];
            ChargerSupported = supportIndicators[4];

            // The trigger bits use the same bit positions as the support bits, so each pair lines
            // up: bit 0 is BPCC in both.
            var triggerIndicators = new BitArray(reader.ReadBytes(2));
            BpccTriggered = triggerIndicators[0];
            IpccTriggered = triggerIndicators[1];
            PowerGuardTriggered = triggerIndicators[2];
            DptcTriggered = triggerIndicators[3];
            ChargerTriggered = triggerIndicators[4];

            // The count comes from bytes 4 and 5, little-endian.
            Total_Trigger_Count = reader.ReadUInt16();
        }
    }

    /// <summary>
    /// Prochot provides the AC Power and the System Slice Reduction Events for reliability tracking.
    /// </summary>
    public class Prochot : BaseEcScenario
    {
        private readonly EcProchotData scenarioData;

        /// <inheritdoc/>
        public override EcProchotData Data => scenarioData;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public Prochot(MmioData mmioData)
            : base("BIOSIQ_EMBEDDED_CONTROLLER_EVENT",
                  "Action",
                  "EcProchot",
                  "3.4",
                  "EC",
                  BiosIqCategory.Info,
                  BiosIqPriority.High)
        {
            // The payload is decoded once in the constructor; Data always returns that instance.
            scenarioData = new EcProchotData(mmioData.Data);
        }
    }
}
