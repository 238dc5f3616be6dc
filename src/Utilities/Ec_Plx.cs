using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using System.Collections;
using System.IO;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// Data for the 20-06-Plx scenario.
    /// </summary>
    public sealed class EcPlxData : ScenarioData
    {
        /// <summary>
        /// Gets a value indicating whether there is  an event
        /// where the CPU current limit threshold is exceeded .
        /// </summary>
        public bool IPCC { get; }

        /// <summary>
        /// Gets a value indicating whether there is an event where
        /// Battery Peak Power Protection (BPPC) kicks in and reduces
        /// system power.
        /// </summary>
        public bool BPCC { get; }

        /// <summary>
        /// Gets a value indicating whether there is an event
        /// where a Thermal sensor reports a temperature threshold
        /// exceeded and throttles CPU/GFX.
        /// </summary>
        public bool HighThermal { get; }

        /// <summary>
        /// Gets a value indicating whether there is an event
        /// in which the Battery Thermal sensor reports high
        /// temperature reducing battery charge/discharge rate and/or
        /// system performance.
        /// </summary>
        public bool BatteryThermal { get; }

        /// <summary>
        /// Gets a value indicating whether there is an event
        /// in which the Battery authentication failure is detected
        /// (PD sends ACK after OCP assertion and before GAIN).
        /// </summary>
        public bool BatteryAuthFailure { get; }

        /// <summary>
        /// Gets a value indicating whether there is an event
        /// where Battery Critical Condition (slice empty or battery at 0%)
        /// is detected and system will self protect (via SSSC) to extend
        /// battery run time.
        /// </summary>
        public bool BatteryCriticalCondition { get; }

        /// <summary>
        /// Gets a value indicating whether there is an event
        /// where Incompatible/unsupported adapter detected.
        /// </summary>
        public bool UnknownAdapter { get; }

        /// <summary>
        /// Gets a value indicating whether there is an event
        /// where Power Guard Protection (PGPC) kicks in and
        /// reduces system power.
        /// </summary>
        public bool PowerGuard { get; }

        /// <summary>
        /// Gets the total number of PLX Events observed
        /// since last cold AC boot.
        /// </summary>
        public ushort Total_Trigger_Count { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="data">Data received from the platform.</param>
        public EcPlxData(byte[] data) : base(data, 4)
        {
            // The layout is two flag bytes followed by a little-endian ushort count, 4 bytes in
            // all, matching the length passed to the base constructor.
            using var stream = new MemoryStream(data);
            using var reader = new BinaryReader(stream);

            // The BitArray holds 16 bits, but only indices 0 to 7 are read, so the second byte has
            // no effect on the flags.
            var eventIndicators = new BitArray(reader.ReadBytes(2));
            // Index 0 is the 0x01 bit of byte 0; for example, a first byte of 0x84 sets
            // HighThermal and PowerGuard.
            IPCC = eventIndicators[0];
            BPCC = eventIndicators[1];
            HighThermal = eventIndicators[2];
            BatteryThermal = eventIndicators[3];
            BatteryAuthFailure = eventIndicators[4];
            BatteryCriticalCondition = eventIndicators[5];
            UnknownAdapter = eventIndicators[6];
            PowerGuard = eventIndicators[7];
            // The count comes from bytes 2 and 3, little-endian.
            Total_Trigger_Count = reader.ReadUInt16();
        }
    }

    /// <summary>
    /// Plx provides the AC Power and the System Slice
    /// Reduction Events for reliability tracking.
    /// </summary>
    public class Plx : BaseEcScenario
    {
        private readonly EcPlxData scenarioData;

        /// <inheritdoc/>
        public override EcPlxData Data => scenarioData;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public Plx(MmioData mmioData)
            : base("BIOSIQ_EMBEDDED_CONTROLLER_EVENT",
                  "Action",
                  "EcPlx",
                  "3.4",
                  "EC",
                  BiosIqCategory.Info,
                  BiosIqPriority.High)
        {
            // The payload is decoded once in the constructor; Data always returns that instance.
            scenarioData = new EcPlxData(mmioData.Data);
        }
    }
}
