/*
 * Controls an indicator over a serial Modbus link. It identifies the device, chooses and binds a
 * matching configuration object, and reads or writes configuration registers, mimic diagrams,
 * tables and touch diagrams. The constructor registers response parsers for the custom function
 * codes, so later request calls can decode those replies. ReadIdentifier sets Version and
 * Configuration, and most other methods dereference one of them, so identification has to succeed
 * first. Disconnect writes the master value back to the master/slave register, and touch diagram
 * reads and writes write the slave value to it first.
 */
namespace IED
{
    using System;
    using System.Drawing;
    using System.Text;
    using SolvoZa;
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols;
    using Es.Devices.Common.Protocols.FT3;
    using Es.Devices.Common.Protocols.Modbus;
    using Es.Devices.Common.Serial;
    using IED.MimicDiagram;

    public class EnipIndicator : ModbusDeviceBase
    {
        /// <summary>
        /// Shares address 0 with ConfigurationRegister, so the master/slave write and the
        /// configuration block start at the same register.
        /// </summary>
        private static readonly ushort MasterSlaveRegister = 0;
        private static readonly ushort ConfigurationRegister = 0;
        private static readonly ushort VersionRegister = 0x1400;
        private static readonly ushort FirmwareVersionRegister = 0x1404;
        private static readonly ushort FlashMemoryRegister = 0x2800;
        /// <summary>
        /// Read timeout that WriteMimicDataWithTimeout swaps in for element and table writes, in
        /// place of the 300 set by the constructor.
        /// </summary>
        private static readonly int LongTimeout = 2000;

        /// <summary>
        /// Function codes for mimic, table and touch transfers; each one gets a response parser in
        /// the constructor.
        /// </summary>
        private static readonly byte WriteMimicElementCommand = 34;
        private static readonly byte WriteMimicElementImageCommand = 35;
        private static readonly byte ReadMimicElementCommand = 36;
        private static readonly byte WriteTableCommand = 37;
        private static readonly byte ReadTableCommand = 38;
        private static readonly byte ReadMimicTouchElementCommand = 40; //чтение сенсорной мнемосхемы
        private static readonly byte WriteMimicTouchElementCommand = 39; //запись сенсорной мнемосхемы

        public string ModelName
        {
            // Returns an empty string both before identification and when the version has no name.
            get { return Version != null ? Version.Name ?? "" : ""; }
        }

        public IndicatorVersion Version { get; private set; }

        public IndicatorConfiguration Configuration { get; set; }

        public MimicDiagram.MimicElement[] MimicElements { get; private set; }

        public MimicDiagram.TouchElement[] MimicTouchElements { get; private set; }
        
        public MimicDiagram.Table MimicTable { get; private set; }

        public EnipIndicator()
            : base(new SerialProvider() {ReadTimeout = 300})
        {
            // The cast assumes the base created a Modbus processor. The table codes reuse the
            // mimic element write and read parsers.
            var modbusProcessor = (Modbus) _processor;
            modbusProcessor.RegisterResponse(WriteMimicElementCommand, new ModbusWriteMimicElementResponse());
            modbusProcessor.RegisterResponse(WriteMimicElementImageCommand, new ModbusWriteMimicElementImageResponse());
            modbusProcessor.RegisterResponse(ReadMimicElementCommand, new ModbusReadMimicElementResponse());
            modbusProcessor.RegisterResponse(WriteTableCommand, new ModbusWriteMimicElementResponse());
            modbusProcessor.RegisterResponse(ReadTableCommand, new ModbusReadMimicElementResponse());
            modbusProcessor.RegisterResponse(ReadMimicTouchElementCommand, new ModbusReadMimicTouchResponse());
            modbusProcessor.RegisterResponse(WriteMimicTouchElementCommand, new ModbusWriteMimicTouchResponse());
        }
        
        /// <summary>
        /// A null or empty port name falls back to COM1.
        /// </summary>
        public void SetConnection(string portName, int baudRate)
        {
            ((SerialProvider) _provider).SetConnection(new SerialConnection
            {
                PortName = String.IsNullOrEmpty(portName) ? "COM1" : portName,
                BaudRate = baudRate
            });
        }
        
        public override void Connect()
        {
            // Cleared first so that a failed identification leaves no stale version from an
            // earlier device.
            Version = null;
            base.Connect();
        }
        
        protected override void ReadIdentifier()
        {
            // Timed preamble before the first Modbus exchange: pause, send a raw FT3 frame without
            // reading a reply, pause, reopen the provider, then write 0 to the master/slave
            // register.
            System.Threading.Thread.Sleep(750);
            Write(new FT3Request(0, 89).GetBytes());
            System.Threading.Thread.Sleep(100);
            CloseProvider();
            OpenProvider();
            WriteSingleRegister(MasterSlaveRegister, 0x0);
            System.Threading.Thread.Sleep(25);

            // Two registers from 0x1400 are joined high word first, so registers 0x1234 and 0x5678
            // give 0x12345678.
            uint versionId = ModbusBitConverter.ToUInt32(ReadHoldingRegisters(VersionRegister, 2), 0, WordOrder.HighFirst);
            
            // Each mask test needs every bit of the mask set. Only ids that equal the constant and
            // fit neither mask need the extra firmware read.
            if (versionId != 0x36171112 && (versionId & 0xE2431110) != 0xE2431110 && (versionId & 0x00050050) != 0x00050050)
            {
                Version = IndicatorVersion.GetVersion(versionId);
            }
            else
            {
                int firmwareVersion = ReadFirmwareVersion(versionId);
                Version = IndicatorVersion.GetVersion(versionId, firmwareVersion);
            }

            // GetVersion returning null for an unknown id ends the connection attempt with an
            // exception.
            if (Version == null)
            {
                throw new InvalidOperationException("Failed to identify device");
            }

            // only a configuration of the device's own slot is reused
            if (Configuration != null && Slot(Configuration.Version) != Slot(Version))
                Configuration = null;
            // An existing configuration is kept only if its runtime type fits the model; otherwise
            // a new one is created. A Seven without ENMV support gets a MimicConfiguration, which
            // matches Slot.
            switch (Version.Model)
            {
                case IndicatorModel.Touch:
                    Configuration = Configuration as TouchConfiguration ?? new TouchConfiguration();
                    break;
                case IndicatorModel.Mimic:
                    Configuration = Configuration as MimicConfiguration ?? new MimicConfiguration();
                    break;
                case IndicatorModel.Seven:
                    if (Version.SupportENMVDevices)
                    {
                        Configuration = Configuration as SevenConfiguration ?? new SevenConfiguration();
                    }
                    else
                    {
                        Configuration = Configuration as MimicConfiguration ?? new MimicConfiguration();
                    }
                    break;
                default:
                    Configuration = Configuration as LedConfiguration ?? new LedConfiguration();
                    break;
            }

            // Binds the kept or new configuration to the version that was just read.
            Configuration.SetVersion(Version);
        }

        /// <summary>
        /// Модель, под которой хранится конфигурация версии: Seven без ENMV хранится как Mimic
        /// </summary>
        internal static IndicatorModel Slot(IndicatorVersion version)
        {
            // Decides whether a configuration from an earlier device can be reused after
            // re-identification.
            return version.Model == IndicatorModel.Seven && !version.SupportENMVDevices ? IndicatorModel.Mimic : version.Model;
        }

        private int ReadFirmwareVersion(uint versionId)
        {
            // Read as a signed value from two registers at 0x1404, high word first.
            int firmwareVersion = ModbusBitConverter.ToInt32(ReadHoldingRegisters(FirmwareVersionRegister, 2), 0, WordOrder.HighFirst);

            // For matching ids, small values are shifted into the high byte: 3 becomes 768 (3 ×
            // 256) and 4 becomes 1024.
            if ((versionId & 0xE2431110) == 0xE2431110 && firmwareVersion == 3)
            {
                firmwareVersion = 768;
            }

            if ((versionId & 0x36171110) == 0x36171110 && firmwareVersion == 4)
            {
                firmwareVersion = 1024;
            }

            return firmwareVersion;
        }

        /// <summary>
        /// Every exception from restoring the master value is swallowed, including one from a null
        /// Configuration, so base.Disconnect always runs.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                if (IsConnected)
                {
                    WriteSingleRegister(MasterSlaveRegister, Configuration.MasterValue);
                }
            }
            catch { }
            finally
            {
                base.Disconnect();
            }
        }

        public void ReadConfiguration()
        {
            // Reads ByteLength / 2 registers, so a ByteLength of 40 reads 20 registers. Integer
            // division drops a trailing odd byte.
            byte[] data = ReadHoldingRegisters(ConfigurationRegister, Configuration.ByteLength / 2);
            Configuration.FromBinaryData(data);
        }

        /// <summary>
        /// Element reading must succeed, but a table timeout only leaves MimicTable null.
        /// </summary>
        public void ReadMimicDiagram()
        {
            ReadElements();
            try
            {
                ReadTable();
            }
            catch (TimeoutException)
            {
                MimicTable = null;
            }
        }

        public void ReadMimicTouchDiagram()
        {
            // The request constructor takes address, dataLength and chunkLength by reference. The
            // loop depends on it moving address forward, because nothing else changes it.
            WriteSingleRegister(MasterSlaveRegister, Configuration.SlaveValue);
            
            ushort address = 0x0;
            ushort dataLength = Modbus.MNEMO_LEN;
            ushort chunkLength = 0;
            try
            {
                byte[] bytes = new byte[dataLength];
                while (address < dataLength)
                {
                    byte[] answerBytes = SendRequestAndReadReplyTouch(new ModbusReadMimicTouchDataRequest(ReadMimicTouchElementCommand, ref address, ref dataLength, ref chunkLength));
                    // address is the end offset after each chunk, so the reply is copied to end
                    // there. A full-size reply is placed MAX_BYTES_MODBUS before it.
                    if (answerBytes.Length < Modbus.MAX_BYTES_MODBUS)
                    {
                        Array.Copy(answerBytes, 0x00, bytes, address - answerBytes.Length, answerBytes.Length);
                    }
                    else
                    {
                        Array.Copy(answerBytes, 0x00, bytes, address - Modbus.MAX_BYTES_MODBUS, answerBytes.Length);
                    }
                    // Progress in percent; for example, address 512 of 2048 gives 25.
                    StatusProgress.Value = address * 100 / dataLength;
                }
                MimicTouchElements = ElementTouchSerializer.Deserialize(bytes);
            }
            catch (TimeoutException)
            {
                // A timeout at any chunk discards the partial buffer and leaves MimicTouchElements
                // null instead of throwing.
                MimicTouchElements = null;
            }
        }

        private void ReadElements()
        {
            byte[] answerBytes = SendRequestAndReadReply(new ModbusReadMimicDataRequest(ReadMimicElementCommand));
            MimicElements = ElementSerializer.Deserialize(answerBytes, 1);
        }

        private void ReadTable()
        {
            byte[] answerBytes = SendRequestAndReadReply(new ModbusReadMimicDataRequest(ReadTableCommand));
            MimicTable = TableSerializer.Deserialize(answerBytes, 1);
        }
        
        /// <summary>
        /// Writes the configuration passed in, not the Configuration property, which stays
        /// unchanged.
        /// </summary>
        public void WriteConfiguration(IndicatorConfiguration configuration)
        {
            var bytes = configuration.GetBytes();
            WriteMultipleRegisters(ConfigurationRegister, bytes);
            System.Threading.Thread.Sleep(10);

            // Touch devices also get a 1 written to FlashMemoryRegister after a short pause.
            if (Version.Model == IndicatorModel.Touch)
            {
                WriteSingleRegister(FlashMemoryRegister, 1);
            }
        }

        /// <summary>
        /// The order is elements, then table, then images. A table timeout is ignored, but element
        /// and image failures propagate.
        /// </summary>
        public void WriteMimicDiagram(MimicDiagram.MimicElement[] elements, MimicDiagram.Table table)
        {
            WriteElements(elements);
            try
            {
                WriteTable(table);
            }
            catch (TimeoutException)
            { }
            WriteElementImages(elements);
        }

        /// <summary>
        /// The slave value comes from the current Configuration, while the unit colour comes from
        /// the configuration passed in.
        /// </summary>
        public void WriteMimicDiagram(MimicDiagram.TouchElement[] elements, IndicatorConfiguration configuration)
        {
            WriteSingleRegister(MasterSlaveRegister, Configuration.SlaveValue);
            WriteElements(elements, configuration.TouchMnemoUnitColor);
        }

        private void WriteElements(MimicDiagram.MimicElement[] elements)
        {
            var bytes = ElementSerializer.Serialize(elements);
            WriteMimicDataWithTimeout(WriteMimicElementCommand, bytes, LongTimeout, IndicatorModel.Mimic);
        }

        private void WriteElements(MimicDiagram.TouchElement[] elements, Color color)
        {
            var bytes = ElementTouchSerializer.Serialize(elements, color);
            WriteMimicDataWithTimeout(WriteMimicTouchElementCommand, bytes, LongTimeout, IndicatorModel.Touch);
        }

        private void WriteTable(MimicDiagram.Table table)
        {
            var bytes = TableSerializer.Serialize(table);
            WriteMimicDataWithTimeout(WriteTableCommand, bytes, LongTimeout, IndicatorModel.Mimic);
        }

        /// <summary>
        /// One request is sent per state in element order, so two elements with three states each
        /// send six requests. These use the default read timeout. A state image that is not a
        /// Bitmap throws InvalidCastException.
        /// </summary>
        private void WriteElementImages(MimicDiagram.MimicElement[] elements)
        {
            foreach (MimicDiagram.MimicElement element in elements)
            {
                foreach (MimicDiagram.State state in element.States)
                {
                    byte[] imageBytes = EsImage.GetBytes((Bitmap)state.Image);
                    WriteMimicData(WriteMimicElementImageCommand, imageBytes);
                }
            }
        }
        

        private void WriteElementImages(MimicDiagram.TouchElement[] elements)
        {
            foreach (MimicDiagram.TouchElement element in elements)
            {
                foreach (MimicDiagram.State state in element.States)
                {
                    byte[] imageBytes = EsImage.GetBytes((Bitmap)state.Image);
                    WriteMimicData(WriteMimicElementImageCommand, imageBytes);
                }
            }
        }
        
        /// <summary>
        /// The original ReadTimeout is restored in finally, even when the write throws. A model
        /// other than Mimic or Touch sends nothing.
        /// </summary>
        private void WriteMimicDataWithTimeout(byte command, byte[] bytes, int timeout, IndicatorModel model)
        {
            var serialProvider = ((SerialProvider)_provider);
            var readTimeout = serialProvider.ReadTimeout;
            serialProvider.ReadTimeout = timeout;
            try
            {
                if (model == IndicatorModel.Mimic)
                    WriteMimicData(command, bytes);
                if (model == IndicatorModel.Touch)
                    WriteMimicTouchData(command, bytes);
            }
            finally
            {
                serialProvider.ReadTimeout = readTimeout;
            }
        }

        private void WriteMimicData(byte command, byte[] bytes)
        {
            SendRequestAndReadReply(new ModbusWriteMimicDataRequest(command, bytes));
        }

        private void WriteMimicTouchData(byte command, byte[] bytes)
        {
            ushort address = 0x0;
            try
            {
                // The first request goes out before the loop, so even an empty array sends one
                // request. Each request advances address by reference.
                SendRequestAndReadReplyTouch(new ModbusWriteMimicTouchDataRequest(WriteMimicTouchElementCommand, bytes, ref address));
                while (address < bytes.Length)
                {
                    SendRequestAndReadReplyTouch(new ModbusWriteMimicTouchDataRequest(WriteMimicTouchElementCommand, bytes, ref address));
                    StatusProgress.Value = address * 100 / bytes.Length;
                }
            }
            catch (TimeoutException)
            {
                // On timeout the cached touch elements are cleared and the exception is rethrown
                // to the caller.
                MimicTouchElements = null;
                throw;
            }

        }
    }
}
