/*
 * The main window of a configurator that keeps one configuration object per indicator model in an
 * array ordered like IndicatorVersion.Models. ChangeView takes the entry for the chosen version,
 * passes it to the communication component and to the matching panel, and shows only that panel.
 * OpenFile fills the array and the mimic and touch diagrams from a deserialized Settings object,
 * and SaveFile writes them back. RestoreDefaults replaces entries with default configurations. At
 * startup the form loads the autosave file or falls back to defaults, and on closing it saves to
 * the same path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using SolvoZa;
using IED;
using ElleTra.Properties;
using IED.MimicDiagram;

namespace ElleTra
{
    public class MainForm : Form
    {
        /// <summary>
        /// Public constructor
        /// </summary>
        public MainForm()
        {
            // Must run before the handlers below are attached, because it creates the menu items,
            // dialogs and panels.
            InitializeComponent();
            Icon = Resources.Icon;
            // Appends the assembly version and the build date, formatted day.month.year, to the
            // window title.
            Text = String.Format("{0} {1} ({2:dd.MM.yyyy})", Text, AssemblyInfo.Version, AssemblyInfo.DateTime);

            fileDrop = new FileDrop(".xml");
            indicator = new EnipIndicator();
            // One slot per model. Slots stay null until OpenFile or RestoreDefaults fills them.
            configurations = new IndicatorConfiguration[IndicatorVersion.Models.Count];

            miOpen.Click += (sender, e) =>
            {
                openFileDialog.ShowDialog();
            };
            miSave.Click += (sender, e) =>
            {
                saveFileDialog.ShowDialog();
            };
            miDefault.Click += (sender, e) =>
            {
                RestoreDefaults(true);
            };
            miExit.Click += (sender, e) =>
            {
                Close();
            };
            miAbout.Click += (sender, e) =>
            {
                EsApplication.ShowAboutBox();
            };

            // The check marks start from the current UI culture. The clicks below only move the
            // check mark, and SaveFile stores the checked language.
            miEnglishLanguage.Checked = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "en";
            miRussianLanguage.Checked = !miEnglishLanguage.Checked;

            miRussianLanguage.Click += (s, e) =>
            {
                miRussianLanguage.Checked = true;
                miEnglishLanguage.Checked = false;
            };
            miEnglishLanguage.Click += (s, e) =>
            {
                miRussianLanguage.Checked = false;
                miEnglishLanguage.Checked = true;
            };

            // FileOk fires only when the user confirms a file in the dialog.
            openFileDialog.FileOk += (sender, e) =>
            {
                OpenFile(openFileDialog.FileName);
            };
            saveFileDialog.FileOk += (sender, e) =>
            {
                SaveFile(saveFileDialog.FileName);
            };

            DragEnter += (sender, e) =>
            {
                fileDrop.OnDragEnter(e);
            };
            DragDrop += (sender, e) =>
            {
                OpenFile(fileDrop.FileName);
            };

            // Choosing a model in the view panel always switches to the latest version of that
            // model.
            pView.ViewChanged += (sender, e) =>
            {
                ChangeView(IndicatorVersion.GetLatestVersion(e.Model), false);
            };

            Notifier.Set(lStatus);

            // Saving on close writes the file that the constructor reads on the next start.
            FormClosing += (sender, e) =>
            {
                SaveFile(Program.AutosavePath);
            };

            pConnection.Indicator = indicator;
            miToggleConnectionPanel.Click += (sender, e) =>
            {
                // The assignment inside the condition flips visibility, and the caption is chosen
                // from the new state.
                miToggleConnectionPanel.Text = (pConnection.Visible = !pConnection.Visible) ? "5" : "6";
            };

            // OpenFile is tried only if the file exists, and with autoLoad set it also restores
            // the port and baud rate. Otherwise all slots get defaults. RestoreDefaults' own
            // ChangeView returns at once while _version is still null, so the next line picks the
            // initial view.
            if (!File.Exists(Program.AutosavePath) || !OpenFile(Program.AutosavePath, true))
            {
                RestoreDefaults(false);
                ChangeView(IndicatorVersion.GetLatestVersion(IndicatorModel.Full2));
            }

            // Registers this form with StatusProgress.
            StatusProgress.mainForm = this;
        }


        #region Attributes

        /// <summary>
        /// Компонент для перетаскивания файлов на форму
        /// </summary>
        private FileDrop fileDrop;
        /// <summary>
        /// Компонент связи с индикатором
        /// </summary>
        private EnipIndicator indicator;

        /// <summary>
        /// Конфигурации, хранящиеся под каждую модификацию индикатора
        /// </summary>
        private IndicatorConfiguration[] configurations;
        /// <summary>
        /// Версия текущего открытого конфигуратора
        /// </summary>
        private IndicatorVersion _version;

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip;
        private ToolStripMenuItem miFile;
        private ToolStripMenuItem miExit;
        private ToolStripMenuItem miHelp;
        private ToolStripMenuItem miAbout;
        private ConnectionPanel pConnection;
        private LedConfigurationPanel pLed;
        private StatusStrip statusStrip;
        private ViewPanel pView;
        private ToolStripMenuItem miOpen;
        private ToolStripMenuItem miSave;
        private ToolStripMenuItem miDefault;
        private ToolStripMenuItem miToggleConnectionPanel;
        private SaveFileDialog saveFileDialog;
        private OpenFileDialog openFileDialog;
        internal StatusLabel lStatus;
        private ToolStripMenuItem miLanguage;
        public ToolStripProgressBar progress;
        private ToolStripMenuItem miRussianLanguage;
        private ToolStripMenuItem miEnglishLanguage;
        internal MimicConfigurationPanel pMimic;
        internal TouchConfigurationPanel pTouch;

        private SevenConfigurationPanel pSeven;
        private SevenMimicConfigurationPanel pSevenMimic;
        #endregion

        #region Methods

        /// <summary>
        /// Maps a version to a slot through EnipIndicator.Slot. If the result is not in Models,
        /// IndexOf gives -1 and indexing the array with it throws IndexOutOfRangeException.
        /// </summary>
        private int GetConfigurationIndex(IndicatorVersion version)
        {
            return IndicatorVersion.Models.IndexOf(EnipIndicator.Slot(version));
        }

        /// <summary>
        /// Сброс конфигурационных параметров
        /// </summary>
        private void RestoreDefaults(bool dialog)
        {
            // Если диалог, то спрашиваем о необходимости сброса и для всех или только для текущей версии
            DialogResult dr = DialogResult.Yes;
            // The default button is the second one, No. Without a dialog, the result stays Yes, so
            // every slot is reset.
            if (dialog)
                dr = MessageBox.Show(Localization.DialogResetToDefault, Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

            // Сброс всех конфигураций
            if (dr == DialogResult.Yes)
            {
                for (int i = 0; i < configurations.Length; i++)
                    configurations[i] = IndicatorConfiguration.GetConfiguration(IndicatorVersion.Models[i]);
            }
            // Сброс для текущей модификации
            else if (dr == DialogResult.No)
            {
                // Only the slot of the version currently shown is replaced.
                int i = GetConfigurationIndex(_version);
                configurations[i] = IndicatorConfiguration.GetConfiguration(IndicatorVersion.Models[i]);
            }

            // Если не отмена, то перерисовываем текущую панель
            if (dr != DialogResult.Cancel)
                ChangeView(_version);
        }

        public void ChangeView(IndicatorVersion version)
        {
            ChangeView(version, true);
        }

        /// <summary>
        /// Обработка смены вида
        /// </summary>
        public void ChangeView(IndicatorVersion version, bool updateViewPanel)
        {
            // A null version is ignored.
            if (version == null)
                return;

            // Перенос верной конфигурации в компонент связи
            indicator.Configuration = configurations[GetConfigurationIndex(version)];
            pConnection.Configuration = indicator.Configuration;
            pView.View = version.Model;

            // Each "as" cast yields null when the slot holds a different configuration type, and
            // the panel then receives null.
            switch (version.Model)
            {
                case IndicatorModel.Touch:
                    pTouch.Configuration = pConnection.Configuration as TouchConfiguration;
                    pTouch.IndicatorVersionNumber = version.Number; 
                    break;

                case IndicatorModel.Mimic:
                    pMimic.Configuration = pConnection.Configuration as MimicConfiguration;
                    pMimic.IndicatorVersion = version;
                    break;

                case IndicatorModel.Seven:
                    if (version.SupportENMVDevices)
                    {
                        pSeven.Configuration = pConnection.Configuration as SevenConfiguration;
                        // Returns before the visibility switch below, so the panels shown earlier
                        // stay visible.
                        if (pSeven.Configuration == null)
                            return;
                        
                        // The version's firmware number is copied into the configuration as
                        // SoftVersion.
                        pSeven.Configuration.SoftVersion = (uint)version.FirmwareVersion;
                    }
                    else
                    {
                        pSevenMimic.Configuration = pConnection.Configuration as MimicConfiguration;
                    }
                    break;

                default:
                    pLed.SetVersion(version);
                    pLed.Configuration = pConnection.Configuration as LedConfiguration;
                    break;
            }


            //Если текущая и запрошенная версии не совпадают, меняем тип панелей конфигурации
            if (_version != null && _version.Model == version.Model
                && _version.SupportENMVDevices == version.SupportENMVDevices
                && _version.Number == version.Number)
            {
                return;
            }
            _version = version;

            SuspendLayout();

            if (indicator.Configuration == null)
                indicator.Configuration = pConnection.Configuration;

            // Every panel is hidden first, and three of them are reset, so exactly one becomes
            // visible below.
            pMimic.Visible = false;
            pSeven.Visible = false;
            pSevenMimic.Visible = false;
            pLed.Visible = false;
            pTouch.Visible = false;
            pTouch.ResetView();
            pMimic.ResetView();
            pLed.ResetView();

            switch (version.Model)
            {
                case IndicatorModel.Touch:
                    pTouch.Visible = true;
                    break;
                case IndicatorModel.Mimic:
                    pMimic.Visible = true;
                    break;
                case IndicatorModel.Seven:
                    if (version.SupportENMVDevices)
                    {
                        pSeven.Visible = true;
                        pSevenMimic.Visible = false;
                    }
                    else
                    {
                        pSevenMimic.Visible = true;
                        pSeven.Visible = false;
                    }
                    break;
                default:
                    pLed.Visible = true;
                    break;
            }

            // Layout is suspended during the switch and then performed once.
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Открытие файла сериализованных конфигурационных параметров
        /// </summary>
        private bool OpenFile(string fileName, bool autoLoad = false)
        {
            // A null result means the file could not be read. The status line reports the error
            // and false is returned, leaving the slots untouched.
            var settings = Serializer.Deserialize<Settings>(fileName);
            if (settings == null)
            {
                lStatus.Text = Localization.StatusOpenFileError;
                return false;
            }

            if (autoLoad)
            {
                pConnection.PortName = settings.PortName;
                pConnection.BaudRate = settings.BaudRate;
            }

            // For each model slot, the first saved entry with a configuration for that model wins.
            // A slot the file lacks keeps its current object, and only a slot that is still null
            // gets defaults.
            for (int i = 0; i < IndicatorVersion.Models.Count; i++)
            {
                foreach (var o in settings.Configurations)
                {
                    if (o.Configuration != null && IndicatorVersion.Models.Contains(o.Model) && o.Model == IndicatorVersion.Models[i])
                    {
                        configurations[i] = o.Configuration;
                        break;
                    }
                }

                if (configurations[i] == null)
                    configurations[i] = IndicatorConfiguration.GetConfiguration(IndicatorVersion.Models[i]);

                if (IndicatorVersion.Models[i] == IndicatorModel.Mimic)
                {
                    // Saved mimic elements, skipping null ones, and the saved table are handed to
                    // the mimic panel.
                    var mimicElements = new RestrictedList<MimicElement>(20);
                    foreach (var o in settings.MimicObjects)
                        if (o.MimicElement != null)
                            mimicElements.Add(o.MimicElement);
                    pMimic.SetMimicDiagram(mimicElements, settings.Table);
                }
                if (IndicatorVersion.Models[i] == IndicatorModel.Touch)
                {
                    var touchElements = new RestrictedList<TouchElement>(20);
                    foreach (var o in settings.TouchObjects)
                        if (o.TouchElement != null)
                            touchElements.Add(o.TouchElement);
                    // The slot is cast to TouchConfiguration, so a slot holding another type
                    // throws InvalidCastException.
                    pTouch.SetMimicDiagram((TouchConfiguration)configurations[i], touchElements);
                }
            }

            // The saved model becomes the view only if it is known. Otherwise the view shown
            // before stays.
            if (IndicatorVersion.Models.Contains(settings.Model))
                ChangeView(IndicatorVersion.GetLatestVersion(settings.Model));

            lStatus.Text = Localization.StatusOpenFileSuccess;
            return true;
        }

        /// <summary>
        /// Сохранение файла сериализованных конфигурационных параметров
        /// </summary>
        private void SaveFile(string fileName)
        {
            var settings = new Settings();
            // The port settings and language are always filled in, but the file is written only
            // when a view has been selected.
            settings.Language = miRussianLanguage.Checked ? "ru" : "en";
            settings.PortName = pConnection.PortName;
            settings.BaudRate = pConnection.BaudRate;
            if (_version != null)
            {
                settings.Model = _version.Model;
                for (int i = 0; i < configurations.Length; i++)
                {
                    // A slot without a configuration is written as a null entry.
                    if (configurations[i] != null)
                        settings.Configurations.Add(new SerializedConfiguration(configurations[i], IndicatorVersion.Models[i]));
                    else
                        settings.Configurations.Add(null);

                    if (IndicatorVersion.Models[i] == IndicatorModel.Mimic)
                    {
                        // The background element is left out of both diagrams by its Id. The mimic
                        // table is saved alongside the mimic elements.
                        foreach (var element in pMimic.GetMimicElements().Where(x => x.Id != MimicElement.BackgroundId))
                            settings.MimicObjects.Add(new SerializedMimicObject(element));

                        settings.Table = pMimic.GetMimicTable();
                    }
                    if (IndicatorVersion.Models[i] == IndicatorModel.Touch)
                    {
                        foreach (var element in pTouch.GetMimicElements().Where(x => x.Id != TouchElement.BackgroundId))
                            settings.TouchObjects.Add(new SerializedMimicObject(element));
                    }
                }

                // Serialize reports success as a bool, which selects the status message.
                if (Serializer.Serialize(fileName, settings))
                    lStatus.Text = Localization.StatusSaveFileSuccess;
                else
                    lStatus.Text = Localization.StatusSaveFileError;
            }
        }

        #endregion


        /// <summary>
        /// Выполнение требуемых действий при закрытии формы
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the communication component together with the designer container.
                indicator.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Установка измененной конфигурации показывающего устройства
        /// </summary>
        public void SetConfiguration(IndicatorVersion version, IndicatorConfiguration configuration)
        {
            // Stores the configuration in the version's model slot without redrawing any panel.
            configurations[GetConfigurationIndex(version)] = configuration;
        }


        /// <summary>
        /// Texts and layout come from the form's resources through ApplyResources. AllowDrop is
        /// what makes the DragEnter and DragDrop handlers fire.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.miFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.miSave = new System.Windows.Forms.ToolStripMenuItem();
            this.miDefault = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.miRussianLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.miEnglishLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.miToggleConnectionPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lStatus = new SolvoZa.StatusLabel();
            this.progress = new System.Windows.Forms.ToolStripProgressBar();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pLed = new ElleTra.LedConfigurationPanel();
            this.pTouch = new ElleTra.TouchConfigurationPanel();
            this.pMimic = new ElleTra.MimicConfigurationPanel();
            this.pSeven = new ElleTra.SevenConfigurationPanel();
            this.pSevenMimic = new ElleTra.SevenMimicConfigurationPanel();
            this.pView = new ElleTra.ViewPanel();
            this.pConnection = new ElleTra.ConnectionPanel();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFile,
            this.miLanguage,
            this.miHelp,
            this.miToggleConnectionPanel});
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.ShowItemToolTips = true;
            // 
            // miFile
            // 
            resources.ApplyResources(this.miFile, "miFile");
            this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOpen,
            this.miSave,
            this.miDefault,
            toolStripSeparator1,
            this.miExit});
            this.miFile.Name = "miFile";
            // 
            // miOpen
            // 
            resources.ApplyResources(this.miOpen, "miOpen");
            this.miOpen.Name = "miOpen";
            // 
            // miSave
            // 
            resources.ApplyResources(this.miSave, "miSave");
            this.miSave.Name = "miSave";
            // 
            // miDefault
            // 
            resources.ApplyResources(this.miDefault, "miDefault");
            this.miDefault.Name = "miDefault";
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // miExit
            // 
            resources.ApplyResources(this.miExit, "miExit");
            this.miExit.Name = "miExit";
            // 
            // miLanguage
            // 
            resources.ApplyResources(this.miLanguage, "miLanguage");
            this.miLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRussianLanguage,
            this.miEnglishLanguage});
            this.miLanguage.Name = "miLanguage";
            // 
            // miRussianLanguage
            // 
            resources.ApplyResources(this.miRussianLanguage, "miRussianLanguage");
            this.miRussianLanguage.Name = "miRussianLanguage";
            // 
            // miEnglishLanguage
            // 
            resources.ApplyResources(this.miEnglishLanguage, "miEnglishLanguage");
            this.miEnglishLanguage.Name = "miEnglishLanguage";
            // 
            // miHelp
            // 
            resources.ApplyResources(this.miHelp, "miHelp");
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAbout});
            this.miHelp.Name = "miHelp";
            // 
            // miAbout
            // 
            resources.ApplyResources(this.miAbout, "miAbout");
            this.miAbout.Name = "miAbout";
            // 
            // miToggleConnectionPanel
            // 
            resources.ApplyResources(this.miToggleConnectionPanel, "miToggleConnectionPanel");
            this.miToggleConnectionPanel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.miToggleConnectionPanel.Name = "miToggleConnectionPanel";
            this.miToggleConnectionPanel.Padding = new System.Windows.Forms.Padding(2);
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.BackColor = System.Drawing.Color.Transparent;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lStatus,
            this.progress});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // lStatus
            // 
            this.lStatus.Name = "lStatus";
            resources.ApplyResources(this.lStatus, "lStatus");
            // 
            // progress
            // 
            this.progress.Name = "progress";
            resources.ApplyResources(this.progress, "progress");
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // pLed
            // 
            resources.ApplyResources(this.pLed, "pLed");
            this.pLed.IndicatorVersionNumber = 0;
            this.pLed.Name = "pLed";
            // 
            // pTouch
            // 
            resources.ApplyResources(this.pTouch, "pTouch");
            this.pTouch.IndicatorVersionNumber = 0;
            this.pTouch.Name = "pTouch";
            // 
            // pMimic
            // 
            resources.ApplyResources(this.pMimic, "pMimic");
            this.pMimic.IndicatorVersion = null;
            this.pMimic.Name = "pMimic";
            // 
            // pSeven
            // 
            resources.ApplyResources(this.pSeven, "pSeven");
            this.pSeven.Name = "pSeven";
            // 
            // pSevenMimic
            // 
            resources.ApplyResources(this.pSevenMimic, "pSevenMimic");
            this.pSevenMimic.Name = "pSevenMimic";
            // 
            // pView
            // 
            resources.ApplyResources(this.pView, "pView");
            this.pView.BackColor = System.Drawing.SystemColors.Control;
            this.pView.Name = "pView";
            this.pView.View = IED.IndicatorModel.Full2;
            // 
            // pConnection
            // 
            resources.ApplyResources(this.pConnection, "pConnection");
            this.pConnection.BaudRate = 19200;
            this.pConnection.Configuration = null;
            this.pConnection.Indicator = null;
            this.pConnection.Name = "pConnection";
            this.pConnection.PortName = "COM1";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pLed);
            this.Controls.Add(this.pTouch);
            this.Controls.Add(this.pMimic);
            this.Controls.Add(this.pSeven);
            this.Controls.Add(this.pSevenMimic);
            this.Controls.Add(this.pView);
            this.Controls.Add(this.pConnection);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.statusStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
