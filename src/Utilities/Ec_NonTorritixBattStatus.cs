using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using System.Collections;
using System.IO;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// Data for the 20-05-NonTorritixBattStatus scenario.
    /// </summary>
    public sealed class EcNonTorritixBattStatusData : ScenarioData
    {
        /// <summary>
        /// Gets a value indicating whether the primary battery is supported.
        /// </summary>
        public bool PrimaryBatterySupported { get; }

        /// <summary>
        /// Gets a value indicating whether the secondary battery is supported.
        /// </summary>
        public bool SecondaryBatterySupported { get; }

        /// <summary>
        /// Gets the number of primary battery detection.
        /// </summary>
        public ushort PrimaryBatteryDetectionCount { get; }

        /// <summary>
        /// Gets the number of secondary battery detection.
        /// </summary>
        public ushort SecondaryBatteryDetectionCount { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="data">Data received from the platform.</param>
        public EcNonTorritixBattStatusData(byte[] data) : base(data, 5)
        {
            // The layout is one flag byte followed by two little-endian ushorts, 5 bytes in all,
            // matching the length passed to the base constructor.
            using var stream = new MemoryStream(data);
            using var reader = new BinaryReader(stream);

            // Bit 0 is the primary battery and bit 1 the secondary; the remaining bits are
            // ignored.
            var batteryType = new BitArray(reader.ReadBytes(1));
            PrimaryBatterySupported = batteryType[0];
            SecondaryBatterySupported = batteryType[1];
            // The primary count comes from bytes 1 and 2 and the secondary count from bytes 3 and
            // 4; swapping these reads would swap the counts.
            PrimaryBatteryDetectionCount = reader.ReadUInt16();
            SecondaryBatteryDetectionCount = reader.ReadUInt16();
        }
    }

    /// <summary>
    /// NonTorritixBattStatus manages batteries not provided by Torritix.
    /// </summary>
    public class NonTorritixBattStatus : BaseEcScenario
    {
        private readonly EcNonTorritixBattStatusData scenarioData;

        /// <inheritdoc/>
        public override EcNonTorritixBattStatusData Data => scenarioData;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public NonTorritixBattStatus(MmioData mmioData)
            : base("BIOSIQ_EMBEDDED_CONTROLLER_EVENT",
                  "Action",
                  "EcNonTorritixBattStatus",
                  "3.4",
                  "EC",
                  BiosIqCategory.Info,
                  BiosIqPriority.High)
        {
            // The payload is decoded once in the constructor; Data always returns that instance.
            scenarioData = new EcNonTorritixBattStatusData(mmioData.Data);
        }
    }
}
