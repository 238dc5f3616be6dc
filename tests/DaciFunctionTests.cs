/*
 * Unit tests for the calling-interface functions. Each test builds a function, checks the request
 * it puts in StandardInterface, then copies that request as a response, fills the result fields by
 * hand and checks what GetResult decodes. Because DaCallStandardInterface is a struct, changing
 * the copy leaves the function's own request as it was. Other tests check which exceptions bad
 * parameters or responses raise.
 */
using System;
using System.Runtime.InteropServices;
using Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions;
using Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.BatteryInfo;
using Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.BatteryInfoEx;
using Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.USTT;
using Torritix.TechHub.Sdk.Exceptions;
using Xunit;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Tests
{
    public class DaciFunctionTests
    {
        /// <summary>
        /// Compares only class, selector and the first two arguments; cbArg3 and cbArg4 are not
        /// checked by any test here.
        /// </summary>
        private static void AssertRequest(BaseDaciFunction function, ushort daClass, ushort selector, uint arg1, uint arg2)
        {
            var request = function.StandardInterface;
            Assert.Equal((daClass, selector, arg1, arg2), (request.cbClass, request.cbSelect, request.cbArg1, request.cbArg2));
        }

        [Fact]
        public void GetUsttReadsModesFromTheResponse()
        {
            var function = new GetUSTT();
            // SetParameters is never called, so the constructor alone must set class 17, selector
            // 19 and zero arguments.
            AssertRequest(function, 17, 19, 0, 0);

            var response = function.StandardInterface;
            // 0b0101 holds the values 1 and 4, so the supported list is Optimized and Quiet.
            response.cbRes2 = 0b_0000_0101;
            // The low byte 0x08 decodes as Performance and the top byte 0x01 as
            // FanFailureMode.Active.
            response.cbRes3 = 0x01_00_00_08;
            var result = function.GetResult(response)!;

            Assert.Equal([ThermalMode.Optimized, ThermalMode.Quiet], result.SupportedThermalModes);
            Assert.Equal(ThermalMode.Performance, result.CurrentThermalMode);
            Assert.Equal(FanFailureMode.Active, result.CurrentFanFailureMode);
        }

        [Fact]
        public void GetUsttRejectsUndefinedCurrentMode()
        {
            // 3 sets both the Optimized and Cool bits, which is no single ThermalMode value, so
            // decoding the current mode throws.
            Assert.Throws<DtpException>(() => new GetUSTT().GetResult(new DaCallStandardInterface { cbRes3 = 3 }));
        }

        [Fact]
        public void SetUsttSendsTheModeBit()
        {
            var function = new SetUSTT();
            function.SetParameters(new SetUSTT.Parameters { DesiredThermalMode = ThermalMode.Quiet });

            // Same class and selector as GetUSTT, but arg1 is 1 and arg2 carries the Quiet bit, 4.
            AssertRequest(function, 17, 19, 1, 4);
            Assert.Throws<ArgumentNullException>(() => function.SetParameters(null));
        }

        [Fact]
        public void GetBatteryInfoSendsBatteryAsSelectorAndDecodesResponse()
        {
            var function = new GetBatteryInfo();
            function.SetParameters(new GetBatteryInfo.Parameters { BatteryNumber = 2 });
            // Battery 2 goes into the selector, not into an argument, under class 8.
            AssertRequest(function, 8, 2, 0, 0);

            var response = function.StandardInterface;
            // Low byte 0x03 and next byte 0x01 give Charging and Online, as in the example
            // program; the upper bytes give CellImbalance.
            response.cbRes2 = 0x02_AA_01_03;
            // From low byte to high: 0x50 is 80 % charge, 0x08 the charging flag, 0x03 Normal
            // health and 0x5F is 95 % health.
            response.cbRes3 = 0x5F_03_08_50;
            // Bit 15 (0x8000) marks the low bits as minutes, so 0x1E gives 30 minutes.
            response.cbRes4 = 0x80_1E;
            var result = (GetBatteryInfo.Result)function.GetResult(response)!;

            Assert.Equal(GetBatteryInfo.BatteryStatus.Charging, result.BatteryStatus);
            Assert.Equal(GetBatteryInfo.AcLineStatus.Online, result.AcLineStatus);
            Assert.Equal(GetBatteryInfo.PermanentFailureCode.CellImbalance, result.PermanentFailureCode);
            Assert.Equal(80, result.BatteryChargeRemaining);
            Assert.Equal(GetBatteryInfo.BatteryFlag.Charging, result.BatteryFlag);
            Assert.Equal(GetBatteryInfo.BatteryHealthInformation.Normal, result.BatteryHealthInformation);
            Assert.Equal(95, result.BatteryHealthAsPercentage);
            Assert.Equal(TimeSpan.FromMinutes(30), result.BatteryChargeRemainingTime);
        }

        [Fact]
        public void GetBatteryInfoRemainingTimeWithoutBit15IsSeconds()
        {
            // Bit 15 is clear, so 0x1E counts seconds; the 0xFFFF in the upper half doesn't change
            // the result.
            var result = (GetBatteryInfo.Result)new GetBatteryInfo().GetResult(new DaCallStandardInterface { cbRes4 = 0xFFFF_001E })!;

            Assert.Equal(TimeSpan.FromSeconds(30), result.BatteryChargeRemainingTime);
        }

        [Fact]
        public void GetBatteryInfoRejectsBatteryZero()
        {
            // Default Parameters leave BatteryNumber at 0, which is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => new GetBatteryInfo().SetParameters(new GetBatteryInfo.Parameters()));
        }

        [Fact]
        public void GetBatteryInfoExPacksCommandAndBatteryAndDecodesChargingMode()
        {
            var function = new GetBatteryInfoEx();
            function.SetParameters(new GetBatteryInfoEx.Parameters { Command = BatteryInfoExCommand.ChargingMode, BatteryNumber = 2 });
            // arg1 packs battery 2 in the second byte and command 3 in the low byte; arg2 is the
            // struct's marshalled size, 36 bytes, equal to DaciInterfaceSize.
            AssertRequest(function, 8, 18, 0x0203, (uint)Marshal.SizeOf<DaCallStandardInterface>());
            // With this attribute arg2 is a byte address counted from the start of the interface,
            // so 36 points just past its end.
            Assert.Equal(DaCbArgAttributeEnum.ArgAttribCbarg2AddressByte, function.DaCbArgAttribute);

            var response = function.StandardInterface;
            response.cbRes2 = 4;
            var result = (GetBatteryInfoEx.BatteryPropertyResult)function.GetResult(response)!;

            Assert.Equal(ChargingMode.Adaptive, result.CurrentChargingMode);
        }

        [Fact]
        public void GetBatteryInfoExRejectsOtherCommands()
        {
            var function = new GetBatteryInfoEx();

            // GetResult reads the command from the response's cbArg1; its low byte 4 is not
            // ChargingMode, so it throws even though SetParameters was never called.
            Assert.Throws<DtpException>(() => function.GetResult(new DaCallStandardInterface { cbArg1 = 0x0204 }));
            // An undefined command fails while building the request, with NotImplementedException
            // rather than DtpException.
            Assert.Throws<NotImplementedException>(() => function.SetParameters(new GetBatteryInfoEx.Parameters { Command = (BatteryInfoExCommand)7 }));
        }

        [Fact]
        public void GetBatteryInfoExRejectsBatteryZero()
        {
            // A valid command does not make up for battery 0, which still throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => new GetBatteryInfoEx().SetParameters(new GetBatteryInfoEx.Parameters { Command = BatteryInfoExCommand.ChargingMode }));
        }
    }
}
