using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using System;
using System.Collections;
using System.IO;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// EcAcAdapterIdData provides functionality related to the EC AC Adapter ID.
    /// </summary>
    public sealed class EcAcAdapterIdData : ScenarioData
    {
        /// <summary>
        /// Gets the rated power of the AC Adapter.
        /// </summary>
        public ushort AcAdapterDesignPower { get; }

        /// <summary>
        /// Gets a value indicating whether an AC Adapter is connected.
        /// </summary>
        public bool AcIsPresent { get; }

        /// <summary>
        /// Gets a value indicating whether Power Supply ID (PSID) is read.
        /// </summary>
        public bool PsidIsRead { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="data">Data received from the platform.</param>
        public EcAcAdapterIdData(byte[] data) : base(data, 3)
        {
            // The base constructor receives 3 as the expected payload length; the reads below
            // consume exactly 3 bytes, two for the power and one for the flags.
            using var stream = new MemoryStream(data);
            using var reader = new BinaryReader(stream);

            // BinaryReader reads little-endian, so the bytes 0x5A 0x00 give a design power of 90.
            AcAdapterDesignPower = reader.ReadUInt16();

            // BitArray numbers bits from the least significant bit of each byte, so index 0 is the
            // 0x01 bit of the third byte.
            var adapterFlags = new BitArray(reader.ReadBytes(1));
            AcIsPresent = adapterFlags[0];
            // Bits 2 to 7 of the flag byte are not read.
            PsidIsRead = adapterFlags[1];
        }
    }

    /// <summary>
    /// AcAdapterId provides the status of the EC and its identity.
    /// </summary>
    public class AcAdapterId : BaseEcScenario
    {
        private readonly EcAcAdapterIdData scenarioData;

        /// <inheritdoc/>
        public override EcAcAdapterIdData Data => scenarioData;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public AcAdapterId(MmioData mmioData)
            : base("BIOSIQ_EMBEDDED_CONTROLLER_EVENT",
                  "Action",
                  "EcAcAdapterId",
                  "3.4",
                  "EC",
                  BiosIqCategory.Info,
                  BiosIqPriority.High)
        {
            // The payload is decoded once here, and Data always returns this same instance.
            scenarioData = new EcAcAdapterIdData(mmioData.Data);
        }
    }
}
