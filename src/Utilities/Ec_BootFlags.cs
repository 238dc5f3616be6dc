using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using System.Collections;
using System.IO;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// Data for the 20-02-BootFlags scenario.
    /// </summary>
    public sealed class EcBootFlagsData : ScenarioData
    {
        /// <summary>
        /// Gets a value indicating whether Quickboot is enabled.
        /// </summary>
        public bool QuickbootEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether Embedded Diagnostics is enabled.
        /// </summary>
        public bool EdiagsEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether Splash is enabled.
        /// </summary>
        public bool SplashEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether there is wake from dock LAN.
        /// </summary>
        public bool WakeFromDockLan { get; }

        /// <summary>
        /// Gets a value indicating whether there is RTC/Power on.
        /// </summary>
        public bool RtcPowerOn { get; }

        /// <summary>
        /// Gets a value indicating whether BIOS is flashed.
        /// </summary>
        public bool BiosFlashed { get; }

        /// <summary>
        /// Gets a value indicating whether there is wake from Lan.
        /// </summary>
        public bool WakeFromLan { get; }

        /// <summary>
        /// Gets a value indicating whether there is flash recovery.
        /// </summary>
        public bool FlashRecovery { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="data">Data received from the platform.</param>
        public EcBootFlagsData(byte[] data) : base(data, 1)
        {
            // A single byte carries all eight flags, matching the length 1 passed to the base
            // constructor.
            using var stream = new MemoryStream(data);
            using var reader = new BinaryReader(stream);

            // BitArray index 0 is the least significant bit. For example, 0x81 sets
            // QuickbootEnabled and FlashRecovery.
            var bits = new BitArray(reader.ReadBytes(1));
            QuickbootEnabled = bits[0];
            EdiagsEnabled = bits[1];
            SplashEnabled = bits[2];
            WakeFromDockLan = bits[3];
            RtcPowerOn = bits[4];
            BiosFlashed = bits[5];
            WakeFromLan = bits[6];
            // Every bit of the byte is mapped, so adding a flag would need a wider read and a
            // larger expected length.
            FlashRecovery = bits[7];
        }
    }

    /// <summary>
    /// BootFlags collects boot flag information from the Embedded Controller.
    /// </summary>
    public class BootFlags : BaseEcScenario
    {
        private readonly EcBootFlagsData scenarioData;

        /// <inheritdoc/>
        public override EcBootFlagsData Data => scenarioData;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public BootFlags(MmioData mmioData)
            : base("BIOSIQ_EMBEDDED_CONTROLLER_EVENT",
                  "Action",
                  "EcBootFlags",
                  "3.4",
                  "EC",
                  BiosIqCategory.Info,
                  BiosIqPriority.High)
        {
            // The payload is decoded once in the constructor; Data always returns that instance.
            scenarioData = new EcBootFlagsData(mmioData.Data);
        }
    }
}
