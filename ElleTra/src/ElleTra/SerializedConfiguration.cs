/*
 * Stores one indicator configuration and its model as XML, as a Model name attribute and a Base64
 * BinaryData attribute. WriteXml packs the serialization version, type name, model, latest version
 * number and configuration bytes, and ends the block with a 2-byte checksum. ReadXml checks that
 * checksum, then unpacks the same fields in the same order, creates the configuration by type name
 * and loads its bytes into it. Any change to the layout must be made in both methods together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ElleTra
{
	public class SerializedConfiguration : IXmlSerializable
	{
		private IED.IndicatorConfiguration configuration;
		private IED.IndicatorModel model;

		public IED.IndicatorConfiguration Configuration
		{
			get
			{
				return configuration;
			}
		}

		public IED.IndicatorModel Model
		{
			get
			{
				return model;
			}
		}
	
		public	SerializedConfiguration()
		{
		}

		/// <summary>
		/// The model must be one of IndicatorVersion.Models, so a model written by WriteXml always
		/// has a known name.
		/// </summary>
		public	SerializedConfiguration(IED.IndicatorConfiguration indicatorConfiguration, IED.IndicatorModel indicatorModel)
		{
			if (indicatorConfiguration == null)
				throw new ArgumentNullException("indicatorConfiguration");
			if (!IED.IndicatorVersion.Models.Contains(indicatorModel))
				throw new ArgumentException("Invalid IndicatorModel", "indicatorModel");

			model = indicatorModel;
			configuration = indicatorConfiguration;
		}


		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// The attribute is read before reader.Read moves past the element. The last two bytes, as
		/// BitConverter reads them, must equal the checksum of everything before them.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			// detect the type of the IED.IndicatorConfiguration
			if (reader["BinaryData"] == null)
				throw new Exception("Configuration data missing (BinaryData attribute)");

			byte[] buffer = Convert.FromBase64String(reader["BinaryData"]);
			reader.Read();
			if (BitConverter.ToUInt16(buffer, buffer.Length-2) != Crc(buffer, 0, buffer.Length-2))
				throw new Exception("Configuration is corrupt");

			// Fields are read at the offsets WriteXml used; with a 20-character type name the
			// header is 4+4+20+4+4 = 36 bytes, and the configuration bytes run from offset 36 up
			// to the final two.
			int cnt = 0;
			int serializationVersion = 0;
			int typeLen = 0;
			int cfgModel = 0;
			int cfgVersion = 0;
			string typeinf = null;
			byte[] cfgBuffer = null;

			serializationVersion = BitConverter.ToInt32(buffer, cnt);
			cnt += 4;
			typeLen = BitConverter.ToInt32(buffer, cnt);
			cnt += 4;
			typeinf = Encoding.Default.GetString(buffer, cnt, typeLen);
			cnt += typeLen;
			cfgModel = BitConverter.ToInt32(buffer, cnt);
			cnt += 4;
			cfgVersion = BitConverter.ToInt32(buffer, cnt);
			cnt += 4;
			cfgBuffer = new byte[buffer.Length - cnt - 2];
			Array.Copy(buffer, cnt, cfgBuffer, 0, cfgBuffer.Length);


			Type configurationType = Type.GetType(typeinf);
			IED.IndicatorVersion indicatorVersion = IED.IndicatorVersion.GetVersion((IED.IndicatorModel)cfgModel, cfgVersion);

			// If GetVersion finds no match for the stored model and version, model stays 0 and
			// configuration is left as it was.
			model = (IED.IndicatorModel)0; // unknown

			if (configurationType == null || !typeof(IED.IndicatorConfiguration).IsAssignableFrom(configurationType))
				throw new	Exception("Unknown configuration type (" + typeinf + ")");

			if (indicatorVersion != null)
			{
				model = (IED.IndicatorModel)cfgModel;
				configuration = Activator.CreateInstance(configurationType) as IED.IndicatorConfiguration;
				configuration.SetVersion(indicatorVersion);
				configuration.FromBinaryData(cfgBuffer);
			}
		}
	

		public void WriteXml(XmlWriter writer)
		{
			int cnt = 0;
			string typeinf = configuration.GetType().FullName;
			byte[] buffer = null;

//			first 4 bytes is serialization version
//			second 4 bytes is the length of the configuration type info
//			3'th part 'configuration type info' (Encoding.Default.GetBytes)
//			4'th 4 bytes 'model' (IndicatorVersion.Model)
//			5'th 4 bytes 'version' (IndicatorVersion.Version)
//			6'th part 'configuration buffer'
//			7'th last 2 bytes crc

			// the file holds the latest version's format; the configuration keeps its own version
			IED.IndicatorVersion version = configuration.Version;
			configuration.SetVersion(IED.IndicatorVersion.GetLatestVersion(model));
			// 18 covers the four 4-byte integers plus the 2 checksum bytes; the type name and the
			// configuration's byte length at the latest version make up the rest.
			buffer = new byte[18 + typeinf.Length + configuration.Version.ByteLength];

			BitConverter.GetBytes(Settings.SettingsVersion).CopyTo(buffer, cnt);
			cnt += 4;
			BitConverter.GetBytes(typeinf.Length).CopyTo(buffer, cnt);
			cnt += 4;
			Encoding.Default.GetBytes(typeinf).CopyTo(buffer, cnt);
			cnt += typeinf.Length;
			BitConverter.GetBytes((int)model).CopyTo(buffer, cnt);
			cnt += 4;
			BitConverter.GetBytes(configuration.Version.Number).CopyTo(buffer, cnt);
			cnt += 4;
			configuration.GetBytes().CopyTo(buffer, cnt);
			// The original version is restored as soon as the bytes are copied; the checksum and
			// attributes do not need the configuration again.
			configuration.SetVersion(version);
			BitConverter.GetBytes(Crc(buffer, 0, buffer.Length-2)).CopyTo(buffer, buffer.Length-2);


			writer.WriteAttributeString("Model", IED.IndicatorVersion.GetModelName(model));
			writer.WriteAttributeString("BinaryData", Convert.ToBase64String(buffer));
		}


		/// <summary>
		/// Feeds one byte into the running value one bit at a time, low bit first: the value shifts
		/// right, the byte's low bit enters bit 15, and 0x8408 is XORed in when the bit shifted out
		/// was 1.
		/// </summary>
		private	static	UInt16	Crc16(byte	octet, UInt16	crc)
		{
			for (int cnt = 8	;	cnt	>	0	;	cnt--)
			{
				if((crc	& 0x0001)	>	0)
				{
					crc	>>=	1;
					if((octet	& 0x01)	>	0)
						crc	|=	0x8000;
					crc	^=	0x8408;
					octet >>=	1;
				}
				else
				{
					crc	>>=	1;
					if((octet	& 0x01)	>	0)
						crc	|=	0x8000;
					octet >>=	1;
				}
			}
			return(crc);
		}

		/// <summary>
		/// Seeds the value from the complemented first two bytes at index, feeds the later bytes
		/// below length, then two zero bytes, and finally complements and byte-swaps the result.
		/// With index 0, as both callers pass, this covers bytes 2 through length-1.
		/// </summary>
		static private UInt16 Crc(byte[] data, int index, int length)
		{
			UInt16 crc = (UInt16)((((uint)~data[index+1]) << 8) | (~data[index] & 0xff));

			for (int cnt = index + 2; cnt < length; ++cnt)
				crc = Crc16(data[cnt], crc);
	
			crc = Crc16(0, crc);
			crc = Crc16(0, crc);
			crc = (UInt16)~crc;
			crc = (UInt16)((crc >> 8) | (crc << 8));

			return(crc);
		}

		#endregion
	}
}
