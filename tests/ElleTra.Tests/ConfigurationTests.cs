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
            var version = IndicatorVersion.GetVersion(id, firmware);
            var configuration = IndicatorConfiguration.GetConfiguration(version.Model, version);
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
            Assert.Equal(bytes, read.GetBytes());
        }

        [Fact]
        public void TouchAlarmTriggerSurvivesBinaryData()
        {
            var configuration = (TouchConfiguration)IndicatorConfiguration.GetConfiguration(IndicatorModel.Touch);
            configuration.Settings[0][0].Trigger = TouchSettingTrigger.Lower;
            configuration.Settings[0][1].Trigger = TouchSettingTrigger.Raise;

            var read = (TouchConfiguration)IndicatorConfiguration.GetConfiguration(IndicatorModel.Touch);
            read.FromBinaryData(configuration.GetBytes());

            Assert.Equal(TouchSettingTrigger.Lower, read.Settings[0][0].Trigger);
            Assert.Equal(TouchSettingTrigger.Raise, read.Settings[0][1].Trigger);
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
        public void UnknownIdIsNotIdentified()
        {
            Assert.Null(IndicatorVersion.GetVersion(12345u, 1));
        }
    }
}
