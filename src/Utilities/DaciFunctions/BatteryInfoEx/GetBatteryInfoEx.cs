using Torritix.TechHub.Sdk.Exceptions;
using System;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.BatteryInfoEx
{
    /// <summary>
    /// GetBatteryInfoEx gets extended battery information.
    /// </summary>
    public sealed class GetBatteryInfoEx : BaseDaciFunction
    {
        /// <inheritdoc/>
        public override IBaseDaciResult? GetResult(DaCallStandardInterface standardInterface)
        {
            // Only the low byte of cbArg1 is checked. It carries the sub-command as sent by
            // SetParameters, and only the ChargingMode command is decoded.
            if ((byte)standardInterface.cbArg1 == (byte)BatteryInfoExCommand.ChargingMode)
            {
                return new BatteryPropertyResult
                {
                    CurrentChargingMode = GetChargingMode(BitConverter.GetBytes(standardInterface.cbRes2)[0])
                };
            }

            throw new DtpException($"undefined or unsupported command {standardInterface.cbArg1}");
        }

        private static ChargingMode GetChargingMode(byte res2)
        {
            // There is no range check here, so an unknown byte becomes an unnamed ChargingMode
            // value.
            return (ChargingMode)res2;
        }

        /// <inheritdoc/>
        public override void SetParameters(IBaseDaciParameters? parameters)
        {
            // The null-forgiving operator does not guard anything, so a null parameters object
            // throws NullReferenceException here.
            BatteryInfoExCommand command = ((Parameters)parameters!).Command;
            // A command value outside the enum, such as an arbitrary cast integer, is rejected
            // before any call is built.
            if (!Enum.IsDefined(typeof(BatteryInfoExCommand), command))
            {
                throw new NotImplementedException($"Command {command} is undefined or not implemented");
            }

            uint batteryNumber = ((Parameters)parameters!).BatteryNumber;

            // This check is repeated here because a Parameters object built without BatteryNumber
            // still holds 0.
            if (!IsBatteryNumberValid((ushort)batteryNumber))
            {
                throw new ArgumentOutOfRangeException(nameof(parameters), $"Invalid battery index {batteryNumber}.");
            }

            // arg1 packs the command into bits 0 to 7 and the battery number into bits 8 and up.
            // For example, command 3 on battery 2 gives 0x0203.
            SetDaciParameters(
                daClass: 8,
                selector: 18,
                arg1: (byte)command | (batteryNumber << 8),
                arg2: DaciInterfaceSize,
                arg3: 0,
                arg4: 0,
                daCbArgAttribute: DaCbArgAttributeEnum.ArgAttribCbarg2AddressByte);
        }

        /// <summary>
        /// Battery numbers are 1-based, so 0 is rejected.
        /// </summary>
        private static bool IsBatteryNumberValid(ushort index) => index is >= 0x1 and <= 0xF;

        /// <summary>
        /// Parameters to call this function.
        /// </summary>
        public class Parameters : IBaseDaciParameters
        {
            private ushort _batteryNumber;

            /// <summary>
            /// Gets sub command.
            /// </summary>
            public required BatteryInfoExCommand Command { get; init; }

            /// <summary>
            /// Gets battery index: Valid value: [1h-Fh].
            /// </summary>
            public ushort BatteryNumber
            {
                get => _batteryNumber;
                init
                {
                    // The check runs only when the property is initialized; leaving BatteryNumber
                    // out keeps it at 0, which SetParameters rejects.
                    if (!IsBatteryNumberValid(value))
                    {
                        throw new ArgumentOutOfRangeException(nameof(value), $"Invalid battery index {value}.");
                    }

                    _batteryNumber = value;
                }
            }
        }

        /// <summary>
        /// Battery Property Result.
        /// </summary>
        public class BatteryPropertyResult : IBaseDaciResult
        {
            /// <summary>
            /// Gets charging mode.
            /// </summary>
            public required ChargingMode CurrentChargingMode { get; init; }
        }
    }
}
