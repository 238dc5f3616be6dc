using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using Torritix.TechHub.Sdk.Exceptions;
using System;
using System.Collections;
using System.IO;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// Data for the 20-08-TypeCPdModeStatus scenario.
    /// </summary>
    public sealed class EcTypeCPdModeStatusData : ScenarioData
    {
        /// <summary>
        /// Gets the index of the port.
        /// </summary>
        public byte PortIndex { get; }

        /// <summary>
        /// Gets a value indicating whether index is invalid.
        /// </summary>
        public bool InvalidIndex { get; }

        /// <summary>
        /// Gets a value indicating whether the port is disconected.
        /// </summary>
        public bool Disconnected { get; }

        /// <summary>
        /// Gets a value indicating whether port is operating in USB3 mode.
        /// </summary>
        public bool Usb3Mode { get; }

        /// <summary>
        /// Gets a value indicating whether port is operating in display port mode.
        /// </summary>
        public bool DisplayPortMode { get; }

        /// <summary>
        /// Gets a value indicating whether port is operating in
        /// thunderbolt 3 mode.
        /// </summary>
        public bool ThunderboltMode { get; }

        /// <summary>
        /// Gets a value indicating whether port is operating
        /// in USB4 mode.
        /// </summary>
        public bool Usb4Mode { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public EcTypeCPdModeStatusData(MmioData mmioData) : base(mmioData.Data, 2)
        {
            // The port index is read from SubCmds[1], so fewer than two sub-commands cannot be
            // decoded and the constructor throws instead.
            if (mmioData.SubCmds.Length < 2)
            {
                throw new DtpException($"{nameof(EcTypeCPdModeStatusData)}: SubCmds.Length is shorter than expected");
            }

            using var stream = new MemoryStream(mmioData.Data);
            using var reader = new BinaryReader(stream);

            // The status is compared as a whole 16-bit value, so 0xFF here means byte 0 is 0xFF
            // and byte 1 is 0x00.
            var connectStatus = reader.ReadUInt16();

            // The mode bits are read from this copy of the status, with bit 0 the least
            // significant.
            var connectStatusBits = new BitArray(BitConverter.GetBytes(connectStatus));

            PortIndex = mmioData.SubCmds[1];

            // The values 0xFF and 0xFE are sentinels and are checked before any mode bits are
            // read; otherwise 0xFF would set all four modes.
            if (connectStatus == 0xFF)
            {
                InvalidIndex = true;
                Disconnected = false;
                Usb3Mode = false;
                DisplayPortMode = false;
                ThunderboltMode = false;
                Usb4Mode = false;
            }
            else if (connectStatus == 0xFE)
            {
                InvalidIndex = false;
                Disconnected = true;
                Usb3Mode = false;
                DisplayPortMode = false;
                ThunderboltMode = false;
                Usb4Mode = false;
            }
            else
            {
                // InvalidIndex keeps its default of false on this branch.
                Disconnected = false;
                // For example, a status of 0x0003 gives USB3 mode and DisplayPort mode both true.
                Usb3Mode = connectStatusBits[0];
                DisplayPortMode = connectStatusBits[1];
                ThunderboltMode = connectStatusBits[2];
                Usb4Mode = connectStatusBits[3];
            }
        }
    }

    /// <summary>
    /// TypeCPdModeStatus provides the status of the type c power delivery mode.
    /// </summary>
    public class TypeCPdModeStatus : BaseEcScenario
    {
        private readonly EcTypeCPdModeStatusData scenarioData;

        /// <inheritdoc/>
        public override EcTypeCPdModeStatusData Data => scenarioData;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mmioData">Data received from the platform.</param>
        public TypeCPdModeStatus(MmioData mmioData)
            : base("BIOSIQ_EMBEDDED_CONTROLLER_EVENT",
                  "Action",
                  "EcTypeCPdModeStatus",
                  "3.4",
                  "EC",
                  BiosIqCategory.Info,
                  BiosIqPriority.High)
        {
            // The whole MmioData is passed, not only Data, because the sub-commands are needed
            // too.
            scenarioData = new EcTypeCPdModeStatusData(mmioData);
        }
    }
}
