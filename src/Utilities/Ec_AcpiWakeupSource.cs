using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using System.Collections;
using System.IO;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// Data for the 20-01-ECWakeupSource scenario.
    /// </summary>
    public sealed class EcAcpiWakeupSourceData : ScenarioData
    {
        /// <summary>
        /// Gets a value indicating whether the PWRB bit is enabled.
        /// </summary>
        public bool PWRB { get; }

        /// <summary>
        /// Gets a value indicating whether the LID bit is enabled.
        /// </summary>
        public bool LID { get; }

        /// <summary>
        /// Gets a value indicating whether the USB bit is enabled.
        /// </summary>
        public bool USB { get; }

        /// <summary>
        /// Gets a value indicating whether the PME bit is enabled.
        /// </summary>
        public bool PME { get; }

        /// <summary>
        /// Gets a value indicating whether the RTC bit is enabled.
        /// </summary>
        public bool RTC { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="data">Data received from the platform.</param>
        public EcAcpiWakeupSourceData(byte[] data) : base(data, 1)
        {
            // The payload is a single flag byte, matching the length 1 passed to the base
            // constructor.
            using var stream = new MemoryStream(data);
            using var reader = new BinaryReader(stream);

            // BitArray index 0 is the least significant bit, so a byte of 0x21 gives PWRB and RTC
            // true and the rest false.
            var bits = new BitArray(reader.ReadBytes(1));
            PWRB = bits[0];
            LID = bits[1];
            USB = bits[2];
            // Bits 3, 6 and 7 are skipped, so the property order does not follow the bit
            // positions; keep the indices as they are when reordering properties.
            PME = bits[4];
            RTC = bits[5];
        }
    }

    /// <summary>
    /// Wake_Source provides the status of the system by list wake-up sources ACPI supported.
    /// </summary>
    public class AcpiWakeupSource : BaseEcScenario
    {
        private readonly EcAcpiWakeupSourceData scenarioData;

        /// <inheritdoc/>
        public override EcAcpiWakeupSourceData Data => scenarioData;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public AcpiWakeupSource(MmioData mmioData)
            : base("BIOSIQ_EMBEDDED_CONTROLLER_EVENT",
                  "Action",
                  "EcAcpiWakeupSource",
                  "3.4",
                  "EC",
                  BiosIqCategory.Info,
                  BiosIqPriority.High)
        {
            // The payload is decoded once in the constructor; Data always returns that instance.
            scenarioData = new EcAcpiWakeupSourceData(mmioData.Data);
        }
    }
}
