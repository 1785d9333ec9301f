/*
 * Runs EnipIndicator against an external indicator process that IndicatorStandIn starts with the
 * profile given as command-line arguments. Each test opens a link at 19200 through Connect. The
 * nested using blocks dispose the indicator before the process is killed. The tests cover model
 * identification, configuration round trips, mimic and touch diagram round trips, and the failure
 * paths: silence, an unknown id, and a Modbus exception reply.
 */
using System;
using System.Linq;
using Es.Devices.Common.Protocols.Modbus;
using IED;
using IED.MimicDiagram;
using Xunit;

namespace ElleTra.Tests
{
    public class EnipIndicatorTests
    {
        /// <summary>
        /// SetConnection has to come before Connect. Any exception from Connect leaves this method
        /// before the indicator is returned, so no indicator reaches a using block; the failure
        /// tests rely on this to assert on the thrown exception.
        /// </summary>
        static EnipIndicator Connect(IndicatorStandIn standIn)
        {
            var indicator = new EnipIndicator();
            indicator.SetConnection(standIn.Port, 19200);
            indicator.Connect();
            return indicator;
        }

        /// <summary>
        /// Each row pairs an identification profile with the model and the configuration subtype
        /// that Connect is expected to pick. Configuration is checked straight after Connect,
        /// before any ReadConfiguration, so identification alone must create it.
        /// </summary>
        [Theory]
        [InlineData("0x36171112 --fw 6", IndicatorModel.Full3, typeof(LedConfiguration))]
        [InlineData("0xE2431114 --fw 131332", IndicatorModel.Mimic, typeof(MimicConfiguration))]
        [InlineData("0x00050052 --fw 10100008", IndicatorModel.Touch, typeof(TouchConfiguration))]
        [InlineData("0xE2431117 --fw 66049", IndicatorModel.Seven, typeof(SevenConfiguration))]
        public void ConnectsAndIdentifies(string profile, IndicatorModel model, Type configurationType)
        {
            using (var standIn = new IndicatorStandIn("--id " + profile))
            using (var indicator = Connect(standIn))
            {
                Assert.True(indicator.IsConnected);
                Assert.Equal(model, indicator.Version.Model);
                Assert.IsType(configurationType, indicator.Configuration);
                // Disconnect is checked on its own; the using block then disposes an indicator
                // that is already disconnected.
                indicator.Disconnect();
                Assert.False(indicator.IsConnected);
            }
        }

        [Fact]
        public void WritesAndReadsBackConfiguration()
        {
            using (var standIn = new IndicatorStandIn("--id 0xE2431113 --fw 67330"))
            using (var indicator = Connect(standIn))
            {
                indicator.ReadConfiguration();
                // The process starts with address 1, which is why 42 later can only come from the
                // write.
                Assert.Equal(1, indicator.Configuration.Address);

                indicator.Configuration.Address = 42;
                indicator.Configuration.RequestInterval = 900;
                indicator.WriteConfiguration(indicator.Configuration);
                // Zeroing the local address before reading back means the assertion on 42 can't
                // pass from the object that was just written; only the device's copy can supply
                // it.
                indicator.Configuration.Address = 0;
                indicator.ReadConfiguration();

                Assert.Equal(42, indicator.Configuration.Address);
                Assert.Equal(900, indicator.Configuration.RequestInterval);
            }
        }

        [Fact]
        public void WritesAndReadsBackMimicDiagramAndTable()
        {
            using (var standIn = new IndicatorStandIn("--id 0xE2431114 --fw 131332"))
            using (var indicator = Connect(standIn))
            {
                var element = MimicElement.Create(2, ElementSize.Medium);
                element.X = 10;
                element.Y = 20;
                element.Labels[0] = "Q1";
                element.States[0].Discretes.Add(new Discrete(3, true));
                var table = Initializer.CreateTable();
                table.Rows.Add(Initializer.CreateRow("Line 1", "on", "off", 5));
                table.Screens.Add(Initializer.CreateScreen("Main"));

                // The second element keeps its default position. The order of ids, 2 then 1, must
                // survive the write and read.
                indicator.WriteMimicDiagram(new[] { element, MimicElement.Create(1, ElementSize.Large) }, table);
                indicator.ReadMimicDiagram();

                Assert.Equal(new byte[] { 2, 1 }, indicator.MimicElements.Select(e => e.Id));
                var read = indicator.MimicElements[0];
                Assert.Equal(ElementSize.Medium, read.Size);
                Assert.Equal((10, 20, "Q1"), (read.X, read.Y, read.Labels[0]));
                Assert.Equal(new Discrete(3, true), read.States[0].Discretes.Single());
                Assert.Equal("Line 1", indicator.MimicTable.Rows.Single().Cells[0].Text);
                Assert.Equal("Main", indicator.MimicTable.Screens.Single().Header);
            }
        }

        [Fact]
        public void WritesAndReadsBackTouchDiagram()
        {
            using (var standIn = new IndicatorStandIn("--id 0x00050052 --fw 10100008"))
            using (var indicator = Connect(standIn))
            {
                // Twenty elements with distinct positions (X up to 19 * 10 = 190, still a byte),
                // discrete numbers 1 to 20 and ten-character labels such as "QF00000000".
                var elements = Enumerable.Range(0, 20).Select(i =>
                {
                    var element = TouchElement.Create(49, ElementSize.All);
                    element.X = (byte)(i * 10);
                    element.Y = (byte)(i + 1);
                    element.States[0].Discretes.Add(new Discrete(i + 1, true));
                    element.Labels[0] = "QF" + i.ToString("D8");
                    return element;
                }).ToArray();

                // The touch overload takes the connected configuration instead of a mimic table.
                indicator.WriteMimicDiagram(elements, indicator.Configuration);
                indicator.ReadMimicTouchDiagram();

                Assert.Equal(elements.Select(e => (e.Id, e.X, e.Y)), indicator.MimicTouchElements.Select(e => (e.Id, e.X, e.Y)));
                // The last element is i = 19, so its discrete is 19 + 1 = 20 and its label is "QF"
                // + "00000019".
                Assert.Equal(20, indicator.MimicTouchElements.Last().States[0].Discretes.Single().Number);
                Assert.Equal("QF00000019", indicator.MimicTouchElements.Last().Labels[0]);
            }
        }

        [Fact]
        public void TouchDiagramWriteToADeviceThatStoppedReplyingFails()
        {
            // With this profile, Connect must still succeed and only the diagram write may time
            // out. 0x27 is also the first argument given to ModbusWriteMimicTouchDataRequest in
            // ModbusFramingTests.
            using (var standIn = new IndicatorStandIn("--id 0x00050052 --fw 10100008 --silent-to 0x27"))
            using (var indicator = Connect(standIn))
                Assert.Throws<TimeoutException>(() => indicator.WriteMimicDiagram(new[] { TouchElement.Create(49, ElementSize.All) }, indicator.Configuration));
        }

        [Fact]
        public void SilentDeviceTimesOut()
        {
            // Here Connect itself throws, so there is no indicator to dispose; only the process is
            // cleaned up.
            using (var standIn = new IndicatorStandIn("--id 0x36171112 --fw 6 --silent"))
                Assert.Throws<TimeoutException>(() => Connect(standIn));
        }

        [Fact]
        public void UnknownIdIsRefused()
        {
            // The exact message is asserted, so changing the text in EnipIndicator breaks this
            // test.
            using (var standIn = new IndicatorStandIn("--id 0x12345678"))
                Assert.Equal("Failed to identify device", Assert.Throws<InvalidOperationException>(() => Connect(standIn)).Message);
        }

        [Fact]
        public void ExceptionReplyFailsTheRead()
        {
            // The reply's error code reaches the caller as ModbusException.ErrorCode; Connect
            // doesn't wrap it in another exception.
            using (var standIn = new IndicatorStandIn("--id 0x36171112 --fw 6 --exception 3=2"))
                Assert.Equal(ModbusExceptionErrorCode.IllegalDataAddress, Assert.Throws<ModbusException>(() => Connect(standIn)).ErrorCode);
        }
    }
}
