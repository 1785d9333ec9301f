/*
 * Tests indicator configurations: identifying a model and version from a device id and firmware
 * number, round-tripping configurations through their byte form, and reading resolution data. Each
 * round trip builds a configuration and changes some fields. It then serializes them with GetBytes
 * and reads the bytes into a fresh configuration of the same model with FromBinaryData.
 */
using IED;
using Xunit;

namespace ElleTra.Tests
{
    public class ConfigurationTests
    {
        [Theory]
        [InlineData(907481362u, 6)]
        [InlineData(3796046097u, 768)]
        [InlineData(327762u, 10100008)]
        [InlineData(3796046100u, 1024)]
        [InlineData(3796046103u, 66049)]
        public void BinaryDataRoundTrip(uint id, int firmware)
        {
            // Each case pairs a device id with a firmware number. Most of the same pairs appear in
            // IdentifiesModelAndVersion, which fixes the model each one resolves to.
            var version = IndicatorVersion.GetVersion(id, firmware);
            var configuration = IndicatorConfiguration.GetConfiguration(version.Model, version);
            // SetVersion is applied on both the writing and the reading side, so both use the same
            // version when the bytes are produced and parsed.
            configuration.SetVersion(version);
            configuration.Address = 17;
            configuration.RequestInterval = 700;
            configuration.VoltageScale = IndicatorScale.Kilo;
            byte[] bytes = configuration.GetBytes();

            var read = IndicatorConfiguration.GetConfiguration(version.Model, version);
            read.SetVersion(version);
            read.FromBinaryData(bytes);

            Assert.Equal(configuration.GetType(), read.GetType());
            Assert.Equal(17, read.Address);
            Assert.Equal(700, read.RequestInterval);
            Assert.Equal(IndicatorScale.Kilo, read.VoltageScale);
            // Comparing the re-serialized bytes checks that fields the test never set also survive
            // the round trip.
            Assert.Equal(bytes, read.GetBytes());
        }

        [Fact]
        public void TouchAlarmTriggerSurvivesBinaryData()
        {
            var configuration = (TouchConfiguration)IndicatorConfiguration.GetConfiguration(IndicatorModel.Touch);
            configuration.Settings[0][0].Trigger = TouchSettingTrigger.Lower;
            configuration.Settings[0][1].Trigger = TouchSettingTrigger.Raise;
            configuration.Settings[2][0].Value = -5;
            byte[] bytes = configuration.GetBytes();
            // Byte 1 is overwritten with MasterValue before reading. The last assertion expects
            // the read configuration to write its own MasterValue back at that position.
            bytes[1] = configuration.MasterValue;

            var read = (TouchConfiguration)IndicatorConfiguration.GetConfiguration(IndicatorModel.Touch);
            read.FromBinaryData(bytes);

            Assert.Equal(TouchSettingTrigger.Lower, read.Settings[0][0].Trigger);
            Assert.Equal(TouchSettingTrigger.Raise, read.Settings[0][1].Trigger);
            Assert.Equal(-5, read.Settings[2][0].Value);
            Assert.Equal(read.MasterValue, read.GetBytes()[1]);
        }

        [Fact]
        public void SevenKeepsItsUnitsAndDisplayMode()
        {
            var configuration = (SevenConfiguration)IndicatorConfiguration.GetConfiguration(IndicatorModel.Seven);
            configuration.UnitsEnmvAnalog[0] = new ENMVUnits { Type = 2, Order = 1 };
            configuration.OperationMode = 2;

            var read = (SevenConfiguration)IndicatorConfiguration.GetConfiguration(IndicatorModel.Seven);
            read.FromBinaryData(configuration.GetBytes());

            // OperationMode 2 on the written side is expected to come back as DisplayModeIndex 2
            // after reading.
            Assert.Equal((2, 1), (read.UnitsEnmvAnalog[0].Type, read.UnitsEnmvAnalog[0].Order));
            Assert.Equal(2, read.DisplayModeIndex);
        }

        [Fact]
        public void RatiosAndDividersFollowTheirValues()
        {
            var resolution = new EnipResolution(1000, 40);
            // The four bytes are read from offset 0 into a resolution built with 1000 and 40.
            resolution.RestoreFromBinaryData(new byte[] { 200, 0, 10, 0 }, 0);
            Assert.Equal(0.2f, resolution.Current.Normalization);
            Assert.Equal(1000, Normalization.Current.Divider);
        }

        [Theory]
        [InlineData(907481362u, 6, IndicatorModel.Full3, 3)]
        [InlineData(3796046100u, 1024, IndicatorModel.Mimic, 3)]
        [InlineData(327762u, 10100008, IndicatorModel.Touch, 3)]
        [InlineData(3796046103u, 66049, IndicatorModel.Seven, 2)]
        public void IdentifiesModelAndVersion(uint id, int firmware, IndicatorModel model, int number)
        {
            var version = IndicatorVersion.GetVersion(id, firmware);
            Assert.Equal(model, version.Model);
            Assert.Equal(number, version.Number);
        }

        [Fact]
        public void AConfigurationKeepsTheVersionAskedForAndLabelSupportNeedsFirmware()
        {
            var version = IndicatorVersion.GetVersion(IndicatorModel.Full3, 2);
            Assert.Equal(2, IndicatorConfiguration.GetConfiguration(IndicatorModel.Full3, version).Version.Number);
            // A Touch version at number 1 is expected to lack custom mimic label support.
            Assert.False(IndicatorVersion.GetVersion(IndicatorModel.Touch, 1).SupportMimicLabelCustom);
        }

        [Fact]
        public void UnknownIdIsNotIdentified()
        {
            // An id that matches no model yields null rather than an exception.
            Assert.Null(IndicatorVersion.GetVersion(12345u, 1));
        }
    }
}
