/*
 * XML-serialized application settings: serial port, language, stored configurations, mimic and
 * touch objects, and a table. View and Model are two views of one selection kept in step; View is
 * written as the model name, and Model is not serialized. Both setters ignore values not found in
 * IndicatorVersion.Models. The constructor defaults to Full2 with empty lists, and view stays null
 * until it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ElleTra
{
	public class Settings
	{
		/// <summary>
		/// Written as the first 4 bytes of every SerializedConfiguration binary block.
		/// </summary>
		internal const int SettingsVersion = 1;

		public string PortName { get; set; }
		public int BaudRate { get; set; }
		private string view;
		private IED.IndicatorModel model;

		public	string View
		{
			get
			{
				return view;
			}
			set
			{
				foreach (IED.IndicatorModel item in IED.IndicatorVersion.Models)
					if (value == IED.IndicatorVersion.GetModelName(item))
					{
						view = value;
						model = item;
						break;
					}
			}
		}

		[XmlIgnore]
		public IED.IndicatorModel Model
		{
			get
			{
				return model;
			}
			set
			{
				if (IED.IndicatorVersion.Models.Contains(value))
				{
					model = value;
					view = IED.IndicatorVersion.GetModelName(value);
				}
			}
		}
		public string Language { get; set; }
		public List<SerializedConfiguration> Configurations { get; set; }
		public List<SerializedMimicObject> MimicObjects { get; set; }
		public List<SerializedMimicObject> TouchObjects { get; set; }
		public IED.MimicDiagram.Table Table { get; set; }

		public Settings()
		{
			model = IED.IndicatorModel.Full2;
			Configurations = new List<SerializedConfiguration>();
			MimicObjects = new List<SerializedMimicObject>();
			TouchObjects = new List<SerializedMimicObject>();
		}
	}
}
