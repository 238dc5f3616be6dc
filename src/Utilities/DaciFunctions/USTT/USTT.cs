/*
 * Issues the DACI call with class 17 and selector 19 to read or set the thermal mode. GetUSTT
 * fixes its parameters in the constructor with arg1 0. Its GetResult decodes three fields from the
 * returned registers: a bitmask of supported modes, the current mode and the fan failure mode.
 * SetUSTT sends the same class and selector with arg1 1 and the desired mode in arg2, and its
 * result carries no data.
 */
using Torritix.TechHub.Sdk.Exceptions;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.USTT
{
    /// <summary>
    /// GetUSTT gets current USTT.
    /// </summary>
    public sealed class GetUSTT : BaseDaciFunction
    {
        /// <summary>
        /// Each mask tests one bit of the supported-mode byte and is a key in the table that
        /// GetSupportedThermalMode builds.
        /// </summary>
        private const byte OptimizedModeMask = 0b_1;
        private const byte CoolModeMask = 0b_10;
        private const byte QuietModeMask = 0b_100;
        private const byte PerformanceModeMask = 0b_1000;
        private const byte BatteryModeMask = 0b_1_0000;
        private const byte GraphicsOptimizedMask = 0b_10_0000;

        /// <inheritdoc/>
        public GetUSTT()
        {
            // The parameters are set here because SetParameters only throws, so a GetUSTT is ready
            // to call once it is constructed.
            SetDaciParameters(
                daClass: 17,
                selector: 19,
                arg1: 0,
                arg2: 0,
                arg3: 0,
                arg4: 0,
                daCbArgAttribute: 0);
        }

        /// <inheritdoc/>
        public override Result? GetResult(DaCallStandardInterface standardInterface)
        {
            // Only the first byte of cbRes2 is read. cbRes3 carries two fields, byte 0 for the
            // current mode and byte 3 for the fan failure mode; bytes 1 and 2 are not read. A
            // DtpException from either decoder ends the whole result.
            return new Result
            {
                SupportedThermalModes = GetSupportedThermalMode(BitConverter.GetBytes(standardInterface.cbRes2)[0]),
                CurrentThermalMode = GetCurrentThermalMode(BitConverter.GetBytes(standardInterface.cbRes3)[0]),
                CurrentFanFailureMode = GetCurrentFanFailureMode(BitConverter.GetBytes(standardInterface.cbRes3)[3]),
            };
        }

        private static List<ThermalMode> GetSupportedThermalMode(byte b)
        {
            Dictionary<byte, ThermalMode> maskToThermalMode = new()
            {
                {OptimizedModeMask, ThermalMode.Optimized },
                {CoolModeMask, ThermalMode.Cool},
                {QuietModeMask, ThermalMode.Quiet},
                {PerformanceModeMask, ThermalMode.Performance},
                {BatteryModeMask, ThermalMode.Battery},
                {GraphicsOptimizedMask, ThermalMode.GraphicsOptimized}
            };

            List<ThermalMode> supportedThermalModes = [];

            BitVector32 byteBitVector = new(b);

            // For example, b = 0b0000_0101 yields Optimized and Quiet. Bits 6 and 7 have no mask
            // and are ignored, and a zero byte gives an empty list.
            foreach (byte key in maskToThermalMode.Keys)
            {
                // The BitVector32 indexer with a mask is true when all of the mask's bits are set;
                // each mask here has a single bit.
                if (byteBitVector[key])
                {
                    supportedThermalModes.Add(maskToThermalMode[key]);
                }
            }

            return supportedThermalModes;
        }

        private static ThermalMode GetCurrentThermalMode(byte b)
        {
            // An undefined raw byte raises DtpException instead of turning into an unnamed enum
            // value.
            if (!Enum.IsDefined(typeof(ThermalMode), (uint)b))
            {
                throw new DtpException($"Undefined {nameof(ThermalMode)} while {nameof(GetCurrentThermalMode)}: raw value is {b}");
            }

            return (ThermalMode)b;
        }

        private static FanFailureMode GetCurrentFanFailureMode(byte b)
        {
            if (!Enum.IsDefined(typeof(FanFailureMode), (uint)b))
            {
                throw new DtpException($"Undefined {nameof(FanFailureMode)} while {nameof(GetCurrentFanFailureMode)}: raw value is {b}");
            }

            return (FanFailureMode)b;
        }

        /// <inheritdoc/>
        public override void SetParameters(IBaseDaciParameters? parameter)
        {
            // GetUSTT takes no parameters; its call is fully set up in the constructor.
            throw new NotImplementedException();
        }

        /// <summary>
        /// The Result of this DACI function.
        /// </summary>
        public class Result : IBaseDaciResult
        {
            /// <summary>
            /// Gets list of supported thermal modes.
            /// </summary>
            public required List<ThermalMode> SupportedThermalModes { get; init; }

            /// <summary>
            /// Gets current thermal mode.
            /// </summary>
            public required ThermalMode CurrentThermalMode { get; init; }

            /// <summary>
            /// Gets current fan failure mode.
            /// </summary>
            public required FanFailureMode CurrentFanFailureMode { get; init; }
        }
    }

    /// <summary>
    /// SetUSTT set the fan cooling mode to the input parameter.
    /// </summary>
    public sealed class SetUSTT : BaseDaciFunction
    {
        /// <inheritdoc/>
        public override Result? GetResult(DaCallStandardInterface standardInterface)
        {
            // The set call returns nothing to decode, so the registers are ignored.
            return new Result();
        }

        /// <inheritdoc/>
        public override void SetParameters(IBaseDaciParameters? parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // The enum's numeric value goes into arg2 unchecked, unlike GetUSTT's decoders, which
            // reject undefined modes.
            uint desiredThermalMode = (uint)((Parameters)parameters).DesiredThermalMode;
            
            SetDaciParameters(
                daClass: 17,
                selector: 19,
                arg1: 1,
                arg2: desiredThermalMode,
                arg3: 0,
                arg4: 0,
                daCbArgAttribute: 0);
        }

        /// <summary>
        /// Empty result.
        /// </summary>
        public class Result : IBaseDaciResult 
        { 
        }

        /// <summary>
        /// Parameters to call this function.
        /// </summary>
        public class Parameters : IBaseDaciParameters
        {
            /// <summary>
            /// Gets desired thermal mode.
            /// </summary>
            public required ThermalMode DesiredThermalMode { get; init; }
        }
    }
}
