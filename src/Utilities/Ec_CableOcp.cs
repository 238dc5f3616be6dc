using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using System.Collections;
using System.IO;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// Data for the 20-03-CableOcp scenario.
    /// </summary>
    public sealed class EcCableOcpData : ScenarioData
    {
        /// <summary>
        /// Gets a value indicating whether Cable 1 is supported.
        /// </summary>
        public bool Cable1Support { get; }

        /// <summary>
        /// Gets a value indicating whether Cable 2 is supported.
        /// </summary>
        public bool Cable2Support { get; }

        /// <summary>
        /// Gets a value indicating whether Cable 1 is currently detected.
        /// </summary>
        public bool Cable1CurrentlyDetected { get; }

        /// <summary>
        /// Gets a value indicating whether Cable 2 is currently detected.
        /// </summary>
        public bool Cable2CurrentlyDetected { get; }

        /// <summary>
        /// Gets a value indicating whether cable 1 was previously detected.
        /// </summary>
        public bool Cable1PreviouslyDetected { get; }

        /// <summary>
        /// Gets a value indicating whether cable 2 was previously detected.
        /// </summary>
        public bool Cable2PreviouslyDetected { get; }

        /// <summary>
        /// Gets the total over-current protection (OCP) count,
        /// reflecting the cumulative number of events detected.
        /// </summary>
        public ushort TotalCount { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="data">Data received from the platform.</param>
        public EcCableOcpData(byte[] data) : base(data, 5)
        {
            // The layout is three flag bytes followed by a little-endian ushort, 5 bytes in all,
            // matching the length passed to the base constructor.
            using var stream = new MemoryStream(data);
            using var reader = new BinaryReader(stream);

            // The order of the reads defines the byte offsets: support is at byte 0, current
            // detection at byte 1 and previous detection at byte 2.
            var cableSupportIndicator = new BitArray(reader.ReadBytes(1));
            // Only the two lowest bits of each flag byte are used; bit 0 is cable 1 and bit 1 is
            // cable 2.
            Cable1Support = cableSupportIndicator[0];
            Cable2Support = cableSupportIndicator[1];

            var currentlyDetected = new BitArray(reader.ReadBytes(1));
            Cable1CurrentlyDetected = currentlyDetected[0];
            Cable2CurrentlyDetected = currentlyDetected[1];

            var previouslyDetected = new BitArray(reader.ReadBytes(1));
            Cable1PreviouslyDetected = previouslyDetected[0];
            Cable2PreviouslyDetected = previouslyDetected[1];

            // The count occupies bytes 3 and 4, little-endian, so 0x10 0x00 gives 16. It can reach
            // at most 65535.
            TotalCount = reader.ReadUInt16();
        }
    }

    /// <summary>
    /// CableOcp provides the status of Over Current Protection. 
    /// </summary>
    public class CableOcp : BaseEcScenario
    {
        private readonly EcCableOcpData scenarioData;

        /// <inheritdoc/>
        public override EcCableOcpData Data => scenarioData;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public CableOcp(MmioData mmioData)
            : base("BIOSIQ_EMBEDDED_CONTROLLER_EVENT",
                  "Action",
                  "EcCableOcp",
                  "3.4",
                  "EC",
                  BiosIqCategory.Info,
                  BiosIqPriority.High)
        {
            // The payload is decoded once in the constructor; Data always returns that instance.
            scenarioData = new EcCableOcpData(mmioData.Data);
        }
    }
}
