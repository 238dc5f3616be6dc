/*
 * Unit tests for the embedded controller scenarios: each builds a scenario from hand-made MmioData
 * and checks the fields of its decoded Data. The bytes are chosen so that each expected flag
 * traces back to a single bit, and multi-byte counts are read little-endian. The Type-C port
 * status also takes its port from SubCmds. Short payloads or too few sub-commands must throw
 * DtpException.
 */
using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using Torritix.TechHub.Plugins.CommonPlatformServices.Utilities;
using Torritix.TechHub.Sdk.Exceptions;
using Xunit;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Tests
{
    public class EcScenarioTests
    {
        /// <summary>
        /// Builds MmioData with a payload only; SubCmds stays empty.
        /// </summary>
        private static MmioData Mmio(params byte[] data) => new() { Data = data };

        [Fact]
        public void AcpiWakeupSourceDecodesWakeBitsAndSkipsBit3()
        {
            // 0x3A sets bits 1, 3, 4 and 5: PWRB, LID and USB come from bits 0 to 2, bit 3 is
            // skipped, and PME and RTC come from bits 4 and 5.
            var data = new AcpiWakeupSource(Mmio(0x3A)).Data;

            Assert.Equal([false, true, false, true, true], [data.PWRB, data.LID, data.USB, data.PME, data.RTC]);
        }

        [Fact]
        public void BootFlagsDecodesEachBit()
        {
            // 0xA5 sets bits 0, 2, 5 and 7, which map in order onto the eight flags below.
            var data = new BootFlags(Mmio(0xA5)).Data;

            Assert.Equal(
                [true, false, true, false, false, true, false, true],
                [data.QuickbootEnabled, data.EdiagsEnabled, data.SplashEnabled, data.WakeFromDockLan,
                 data.RtcPowerOn, data.BiosFlashed, data.WakeFromLan, data.FlashRecovery]);
        }

        [Fact]
        public void CableOcpDecodesFlagBytesAndCount()
        {
            // Each of the first three bytes holds cable 1 in bit 0 and cable 2 in bit 1 (support,
            // currently detected, previously detected); 0x10, 0x01 is the count, 0x0110 = 272.
            var data = new CableOcp(Mmio(0x01, 0x02, 0x03, 0x10, 0x01)).Data;

            Assert.Equal(
                [true, false, false, true, true, true],
                [data.Cable1Support, data.Cable2Support, data.Cable1CurrentlyDetected, data.Cable2CurrentlyDetected,
                 data.Cable1PreviouslyDetected, data.Cable2PreviouslyDetected]);
            Assert.Equal(272, data.TotalCount);
        }

        [Fact]
        public void KbBacklightDecodesLittleEndianCounter()
        {
            // 0x2C, 0x01 read little-endian is 0x012C = 300.
            Assert.Equal(300, new KbBacklight(Mmio(0x2C, 0x01)).Data.HotkeyCounter);
        }

        [Fact]
        public void NonTorritixBattStatusDecodesSupportAndBothCounts()
        {
            // 0x02 sets only the secondary-support bit; 0x05, 0x00 gives 5 and 0x07, 0x01 gives
            // 0x0107 = 263.
            var data = new NonTorritixBattStatus(Mmio(0x02, 0x05, 0x00, 0x07, 0x01)).Data;

            Assert.False(data.PrimaryBatterySupported);
            Assert.True(data.SecondaryBatterySupported);
            Assert.Equal(5, data.PrimaryBatteryDetectionCount);
            Assert.Equal(263, data.SecondaryBatteryDetectionCount);
        }

        [Fact]
        public void PlxDecodesFirstByteFlagsAndCount()
        {
            // 0x84 sets bits 2 and 7, HighThermal and PowerGuard; the 0xFF second byte sets none
            // of these flags; 0x10, 0x00 gives the count 16.
            var data = new Plx(Mmio(0x84, 0xFF, 0x10, 0x00)).Data;

            Assert.Equal(
                [false, false, true, false, false, false, false, true],
                [data.IPCC, data.BPCC, data.HighThermal, data.BatteryThermal, data.BatteryAuthFailure,
                 data.BatteryCriticalCondition, data.UnknownAdapter, data.PowerGuard]);
            Assert.Equal(16, data.Total_Trigger_Count);
        }

        [Fact]
        public void ProchotDecodesSupportTriggerAndCount()
        {
            // 0x05 gives support bits 0 and 2, Bpcc and PowerGuard; 0x1A in the third byte gives
            // trigger bits 1, 3 and 4; the 0xFF second byte sets neither list; 0x2C, 0x01 gives
            // 300.
            var data = new Prochot(Mmio(0x05, 0xFF, 0x1A, 0x00, 0x2C, 0x01)).Data;

            Assert.Equal(
                [true, false, true, false, false],
                [data.BpccSupported, data.IpccSupported, data.PowerGuardSupported, data.DptcSupported, data.ChargerSupported]);
            Assert.Equal(
                [false, true, false, true, true],
                [data.BpccTriggered, data.IpccTriggered, data.PowerGuardTriggered, data.DptcTriggered, data.ChargerTriggered]);
            Assert.Equal(300, data.Total_Trigger_Count);
        }

        [Fact]
        public void TypeCPdModeStatusDecodesPortAndModes()
        {
            // The port index, 2, comes from the second sub-command; 0x09 sets bits 0 and 3, which
            // give Usb3Mode and Usb4Mode.
            var data = new TypeCPdModeStatus(new MmioData { Data = [0x09, 0x00], SubCmds = [0x00, 0x02] }).Data;

            Assert.Equal(2, data.PortIndex);
            Assert.Equal(
                [false, false, true, false, false, true],
                [data.InvalidIndex, data.Disconnected, data.Usb3Mode, data.DisplayPortMode, data.ThunderboltMode, data.Usb4Mode]);
        }

        [Theory]
        [InlineData(0xFF, true, false)]
        [InlineData(0xFE, false, true)]
        public void TypeCPdModeStatusSentinelsSetNoMode(byte status, bool invalidIndex, bool disconnected)
        {
            // 0xFF and 0xFE are read as sentinels, not as mode bits, so even 0xFF with every bit
            // set leaves all four modes false.
            var data = new TypeCPdModeStatus(new MmioData { Data = [status, 0x00], SubCmds = [0x00, 0x01] }).Data;

            Assert.Equal(
                [invalidIndex, disconnected, false, false, false, false],
                [data.InvalidIndex, data.Disconnected, data.Usb3Mode, data.DisplayPortMode, data.ThunderboltMode, data.Usb4Mode]);
        }

        [Fact]
        public void TypeCPdModeStatusNeedsTwoSubCommands()
        {
            // One sub-command is too few, since the port index is read from the second.
            Assert.Throws<DtpException>(() => new TypeCPdModeStatus(new MmioData { Data = [0x01, 0x00], SubCmds = [0x00] }));
        }

        [Fact]
        public void TypeCTotalPortDecodesCount()
        {
            Assert.Equal(3, new TypeCTotalPort(Mmio(0x03)).Data.PowerDeliveryTypeCPortCount);
        }

        [Fact]
        public void AcAdapterIdDecodesPowerAndFlags()
        {
            // 0x5A, 0x00 gives 90; 0x02 in the third byte sets PsidIsRead but not AcIsPresent.
            var data = new AcAdapterId(Mmio(0x5A, 0x00, 0x02)).Data;

            Assert.Equal(90, data.AcAdapterDesignPower);
            Assert.False(data.AcIsPresent);
            Assert.True(data.PsidIsRead);
        }

        [Fact]
        public void ShortPayloadThrowsNamingTheData()
        {
            // Four bytes are one short of the five-byte CableOcp layout.
            var exception = Assert.Throws<DtpException>(() => new CableOcp(Mmio(0x01, 0x02, 0x03, 0x10)));

            // The message starts with the data type's name, EcCableOcpData, not the scenario's.
            Assert.StartsWith(nameof(EcCableOcpData), exception.Message);
        }
    }
}
