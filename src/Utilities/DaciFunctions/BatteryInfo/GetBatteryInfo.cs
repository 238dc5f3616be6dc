using Torritix.TechHub.Sdk.Exceptions;
using System;
using System.Collections.Specialized;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.BatteryInfo
{
    /// <summary>
    /// GetBatteryInfo gets battery information.
    /// </summary>
    public sealed class GetBatteryInfo : BaseDaciFunction
    {
        /// <inheritdoc/>
        public override IBaseDaciResult? GetResult(DaCallStandardInterface standardInterface)
        {
            // The low byte of cbRes2 is the status and the next byte is the AC line status; byte 2
            // is skipped and byte 3 is the failure code. cbRes3 holds charge, flag, health and
            // health percentage in bytes 0 to 3. The enum casts do not validate, so undefined
            // bytes stay as unnamed values.
            return new Result
            {
                BatteryStatus = (BatteryStatus)BitConverter.GetBytes(standardInterface.cbRes2)[0],
                AcLineStatus = (AcLineStatus)BitConverter.GetBytes(standardInterface.cbRes2)[1],
                PermanentFailureCode = (PermanentFailureCode)BitConverter.GetBytes(standardInterface.cbRes2)[3],
                BatteryChargeRemaining = BitConverter.GetBytes(standardInterface.cbRes3)[0],
                BatteryFlag = (BatteryFlag)BitConverter.GetBytes(standardInterface.cbRes3)[1],
                BatteryHealthInformation = (BatteryHealthInformation)BitConverter.GetBytes(standardInterface.cbRes3)[2],
                BatteryHealthAsPercentage = BitConverter.GetBytes(standardInterface.cbRes3)[3],
                BatteryChargeRemainingTime = GetBatteryChargeRemainingTime(standardInterface.cbRes4)
            };
        }

        /// <summary>
        /// Only the low 16 bits of res4 are used. Bit 15 selects the unit: when set, the other 15
        /// bits are minutes, otherwise seconds.
        /// </summary>
        private TimeSpan GetBatteryChargeRemainingTime(uint res4)
        {
            byte[] resBytes = BitConverter.GetBytes(res4);

            // The low 16 bits are assembled little-endian. For example, 0x801E gives 30 minutes
            // and 0x001E gives 30 seconds.
            ushort raw = (ushort)(resBytes[0] | (resBytes[1] << 8));
            BitVector32 battCapacityRemaining16Bit = new(raw);

            const int MsBit = 1 << 15; // 32768

            // The BitVector32 indexer tests the 0x8000 mask, and the same mask is removed from the
            // value before it becomes a duration.
            return battCapacityRemaining16Bit[MsBit]
                ? new TimeSpan(0, raw & ~MsBit, 0)
                : new TimeSpan(0, 0, raw & ~MsBit);
        }

        /// <inheritdoc/>
        public override void SetParameters(IBaseDaciParameters? parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // A cast to a different IBaseDaciParameters type throws InvalidCastException.
            ushort batteryNumber = ((Parameters)parameters).BatteryNumber;

            // This check is repeated here because a Parameters object built without BatteryNumber
            // still holds 0.
            if (!IsBatteryNumberValid(batteryNumber))
            {
                throw new ArgumentOutOfRangeException(nameof(parameters), $"Invalid battery index {batteryNumber}.");
            }

            // The battery number is sent as the selector, not as an argument.
            SetDaciParameters(
                daClass: 8,
                selector: batteryNumber,
                arg1: 0,
                arg2: 0,
                arg3: 0,
                arg4: 0,
                daCbArgAttribute: 0);
        }

        /// <summary>
        /// Valid battery numbers run from 1 to 15.
        /// </summary>
        private static bool IsBatteryNumberValid(ushort index) => index is >= 0x1 and <= 0xF;

        /// <summary>
        /// Parameters to call this function.
        /// </summary>
        public class Parameters : IBaseDaciParameters
        {
            private ushort _batteryNumber;

            /// <summary>
            /// Gets battery index: Valid value: [1h-Fh].
            /// </summary>
            public ushort BatteryNumber
            {
                get => _batteryNumber;
                init
                {
                    // Out-of-range values throw when the object is initialized.
                    if (!IsBatteryNumberValid(value))
                    {
                        throw new ArgumentOutOfRangeException(nameof(value), $"Invalid battery index {value}.");
                    }

                    _batteryNumber = value;
                }
            }
        }

        /// <summary>
        /// Battery status.
        /// </summary>
        public enum BatteryStatus : byte
        {
            /// <summary>High.</summary>
            High = 0,

            /// <summary>Low.</summary>
            Low = 1,

            /// <summary>Critical.</summary>
            Critical = 2,

            /// <summary>Charging.</summary>
            Charging = 3,

            /// <summary>Unknown.</summary>
            Unknown = 0b11111111
        }

        /// <summary>
        /// AC Line Status.
        /// </summary>
        public enum AcLineStatus : byte
        {
            /// <summary>Offline.</summary>
            Offline = 0,

            /// <summary>Online.</summary>
            Online = 1,

            /// <summary>On backup power.</summary>
            OnBackupPower = 2,

            /// <summary>Unknown.</summary>
            Unknown = 0b11111111
        }

        /// <summary>
        /// Permanent Failure Code.
        /// </summary>
        public enum PermanentFailureCode : byte
        {
            /// <summary>No failure.</summary>
            NoFailure = 0,

            /// <summary>Fuse blown.</summary>
            FuseBlown = 1,

            /// <summary>Cell imbalance.</summary>
            CellImbalance = 2,

            /// <summary>Over voltage.</summary>
            OverVoltage = 3,

            /// <summary>FET inoperative.</summary>
            FETInoperative = 4,

            /// <summary>Communication error.</summary>
            CommunicationError = 5,

            /// <summary>Non-Torritix approved battery.</summary>
            NonTorritixApprovedBattery = 6,
        }

        /// <summary>
        /// Battery flag.
        /// </summary>
        [Flags]
        public enum BatteryFlag : byte
        {
            /// <summary>High.</summary>
            High = 0b0000_0001,

            /// <summary>Low.</summary>
            Low = 0b0000_0010,

            /// <summary>Critical.</summary>
            Critical = 0b0000_0100,

            /// <summary>Charging.</summary>
            Charging = 0b0000_1000,

            /// <summary>No battery installed.</summary>
            NoBatteryInstalled = 0b1000_0000
        }

        /// <summary>
        /// Battery Health information.
        /// </summary>
        public enum BatteryHealthInformation : byte
        {
            /// <summary>Unknown or battery not present.</summary>
            UnknownOrBatteryNotPresent = 0xFF,

            /// <summary>Normal.</summary>
            Normal = 0x3,

            /// <summary>Caution 1.</summary>
            Caution1 = 0x2,

            /// <summary>Caution 2.</summary>
            Caution2 = 0x1,

            /// <summary>Replacement needed.</summary>
            ReplacementNeeded = 0x0
        }

        /// <summary>
        /// Result.
        /// </summary>
        public class Result : IBaseDaciResult
        {
            /// <summary>
            /// Gets battery status.
            /// </summary>
            public required BatteryStatus BatteryStatus { get; init; }

            /// <summary>
            /// Gets AC Line status.
            /// </summary>
            public required AcLineStatus AcLineStatus { get; init; }

            /// <summary>
            /// Gets permanent failure code.
            /// </summary>
            public required PermanentFailureCode PermanentFailureCode { get; init; }

            /// <summary>
            /// Gets battery charge remaining.
            /// </summary>
            public required short BatteryChargeRemaining { get; init; }

            /// <summary>
            /// Gets battery flag.
            /// </summary>
            public required BatteryFlag BatteryFlag { get; init; }

            /// <summary>
            /// Gets battery health information.
            /// </summary>
            public required BatteryHealthInformation BatteryHealthInformation { get; init; }

            /// <summary>
            /// Gets health as percentage.
            /// </summary>
            public required short BatteryHealthAsPercentage { get; init; }

            /// <summary>
            /// Gets charge remaining time.
            /// </summary>
            public required TimeSpan BatteryChargeRemainingTime { get; init; }
        }
    }
}
