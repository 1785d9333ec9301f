/*
 * Abstract base for indicator settings. It holds the values shared by the LED, mimic, touch and
 * Seven configurations and leaves the binary layout to subclasses through GetBytes,
 * FromBinaryData, ByteLength and the master and slave values. GetConfiguration picks the subclass
 * for a model and binds it to a version, using the model's latest version when none is given.
 */
namespace IED
{
    using System;
    using System.Drawing;

    public abstract class IndicatorConfiguration
    {
        public bool IsMaster { get; protected set; }

        public IndicatorVersion Version { get; protected set; }

        public IndicatorEnipDescriptionCollection EnipDescriptions { get; protected set; }

        public bool UseSleepMode { get; set; }
        
        public byte Address { get; set; }

        public uint SoftVersion { get; set; }

        public ushort BaudRate { get; set; }

        public ushort RequestInterval { get; set; }

        public ushort EnipTypeIndex { get; set; }

        public ushort OperationMode { get; set; }

        public ushort DiscreteInputsCount { get; set; }

        public ushort Brightness { get; set; }

        public ushort SleepModeBrightness { get; set; }

        public ushort SleepModeDelay { get; set; }

        public ushort SleepLite { get; set; }

        public int DisplayModeIndex { get; set; }

        public int AdditionalDisplayModeIndex { get; set; }

        public ushort VoltageCoefficient { get; set; }
        
        public ushort CurrentCoefficient { get; set; }

        public IndicatorDecimals VoltageDecimals { get; set; }

        public IndicatorDecimals CurrentDecimals { get; set; }

        public IndicatorDecimals PowerDecimals { get; set; }

        public IndicatorDecimals ActivePowerDecimals { get; set; }

        public IndicatorDecimals ReactivePowerDecimals { get; set; }

        public IndicatorDecimals ApparentPowerDecimals { get; set; }

        public IndicatorDecimals FrequencyDecimals { get; set; }

        public IndicatorDecimals PowerFactorDecimals { get; set; }

        public IndicatorScale VoltageScale { get; set; }

        public IndicatorScale CurrentScale { get; set; }

        public IndicatorScale PowerScale { get; set; }

        public IndicatorScale ActivePowerScale { get; set; }

        public IndicatorScale ReactivePowerScale { get; set; }

        public IndicatorScale ApparentPowerScale { get; set; }

        public IndicatorProtocolType ProtocolType { get; set; }

        public Color TouchMnemoUnitColor { get; set; }

        /// <summary>
        /// Written to the master/slave register by EnipIndicator: the master value on disconnect,
        /// and the slave value before touch diagram transfers.
        /// </summary>
        public abstract byte MasterValue { get; }

        public abstract byte SlaveValue { get; }

        /// <summary>
        /// Length of the register block in bytes; EnipIndicator reads ByteLength / 2 registers.
        /// </summary>
        public abstract int ByteLength { get; }

        public static IndicatorConfiguration GetConfiguration(IndicatorModel model, IndicatorVersion version = null)
        {
            IndicatorConfiguration configuration = null;
            switch (model)
            {
                case IndicatorModel.Touch:
                    configuration = new TouchConfiguration();
                    break;
                case IndicatorModel.Mimic:
                    configuration = new MimicConfiguration();
                    break;
                case IndicatorModel.Seven:
                   // A null version picks SevenConfiguration, while a version without ENMV support
                   // picks MimicConfiguration, matching EnipIndicator.Slot.
                   if (version == null || version.SupportENMVDevices)
                   {
                       configuration = new SevenConfiguration();
                   }
                   else
                   {
                       configuration = new MimicConfiguration();
                   }
                    break;
                default:
                    configuration = new LedConfiguration();
                    break;
            }
            
            // Without a version, the latest one for the model is used, so every returned
            // configuration is bound to some version.
            configuration.SetVersion(version ?? IndicatorVersion.GetLatestVersion(model));
            return configuration;
        }

        public abstract byte[] GetBytes();

        public abstract void FromBinaryData(byte[] data);

        public abstract void SetVersion(IndicatorVersion version);

        /// <summary>
        /// Shows the runtime type name, for example TouchConfiguration.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
