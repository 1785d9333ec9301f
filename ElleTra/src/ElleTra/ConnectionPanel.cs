/*
 * Runs connect, read and write operations against an EnipIndicator on a BackgroundWorker and shows
 * the outcome in its own buttons and status label and in the owning MainForm. Start packs every
 * value it takes from the UI into one tuple: the port, the baud rate, the configuration and, for a
 * write, the diagram taken from the main form's mimic or touch panel. DoWork returns either an
 * action/bool tuple or an action/exception tuple, and WorkCompleted tells them apart by type.
 * Which controls are enabled depends on _state and on whether the worker is busy, so
 * UpdateControls is called after each state change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using ElleTra.Properties;
using Es.Devices.Common;
using IED;
using IED.MimicDiagram;
using SolvoZa;

namespace ElleTra
{
    /// <summary>
    /// Связь с индикатором: порт и скорость, подключение с определением модели и версий,
    /// чтение и запись конфигурации и мнемосхемы, отключение. Обмен идёт в фоновом потоке.
    /// </summary>
    public class ConnectionPanel : UserControl
    {
        readonly ComboBox cmbPortName = new ComboBox { Width = 90 };
        readonly ComboBox cmbBaudRate = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 };
        readonly Button btnConnect = new Button { AutoSize = true }, btnRead = new Button { AutoSize = true },
            btnWrite = new Button { AutoSize = true }, btnDisconnect = new Button { AutoSize = true };
        readonly Label lState = new Label { AutoSize = true, Margin = new Padding(12, 8, 3, 0) };
        /// <summary>
        /// Only one operation runs at a time. Start and Disconnect return early while the worker is
        /// busy, and UpdateControls keeps the buttons disabled until it finishes.
        /// </summary>
        readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Becomes Connected only in WorkCompleted after a successful Connect. It returns to
        /// NotAvailable after a failed connect or after Disconnect.
        /// </summary>
        ConnectionState _state = ConnectionState.NotAvailable;

        public ConnectionPanel()
        {
            var resources = new ComponentResourceManager(typeof(ConnectionPanel));
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Padding = new Padding(3, 3, 3, 0) };
            foreach (var pair in new[] { Tuple.Create("lPortName", (Control)cmbPortName), Tuple.Create("lBaudRate", (Control)cmbBaudRate) })
            {
                var label = new Label { AutoSize = true, Margin = new Padding(3, 8, 0, 0) };
                resources.ApplyResources(label, pair.Item1);
                flow.Controls.Add(label);
                flow.Controls.Add(pair.Item2);
            }
            foreach (var button in new[] { Tuple.Create("btnConnect", btnConnect), Tuple.Create("btnRead", btnRead), Tuple.Create("btnWrite", btnWrite), Tuple.Create("btnDisconnect", btnDisconnect) })
            {
                resources.ApplyResources(button.Item2, button.Item1);
                flow.Controls.Add(button.Item2);
            }
            flow.Controls.Add(lState);
            Controls.Add(flow);
            Name = "ConnectionPanel";
            Size = new Size(800, 34);

            // Only port names that start with "COM" are listed. The combo stays editable, so
            // PortName can still hold any text that is typed in or assigned.
            cmbPortName.Items.AddRange(SerialPort.GetPortNames().Where(p => p.StartsWith("COM")).Cast<object>().ToArray());
            // The baud rates are stored as boxed ints. The BaudRate getter unboxes them as int,
            // and the setter must pass an int for an item to match.
            cmbBaudRate.Items.AddRange(Protocol.GetBaudRates().Cast<object>().ToArray());
            btnConnect.Click += (s, e) => Start(DeviceActionType.Connect);
            btnRead.Click += (s, e) => Start(DeviceActionType.ReadConfiguration);
            btnWrite.Click += (s, e) => Start(DeviceActionType.WriteConfiguration);
            btnDisconnect.Click += (s, e) => Disconnect();
            worker.DoWork += DoWork;
            worker.RunWorkerCompleted += WorkCompleted;
            UpdateControls();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EnipIndicator Indicator { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IndicatorConfiguration Configuration { get; set; }

        public string PortName
        {
            get { return cmbPortName.Text; }
            set { cmbPortName.Text = value; }
        }

        public int BaudRate
        {
            // 19200 is used when nothing is selected.
            get { return cmbBaudRate.SelectedItem == null ? 19200 : (int)cmbBaudRate.SelectedItem; }
            set { cmbBaudRate.SelectedItem = value; }
        }

        MainForm MainForm => FindForm() as MainForm;

        /// <summary>
        /// False while the indicator has no version, which also keeps Indicator.Version from being
        /// dereferenced in the model checks.
        /// </summary>
        bool HasDiagram => Indicator.Version != null && IndicatorVersion.SupportsMimicDiagram(Indicator.Version.Model, Indicator.Version.Number);

        /// <summary>
        /// Handles all three action buttons. It does nothing while a previous operation is running
        /// or when no Indicator is assigned.
        /// </summary>
        void Start(DeviceActionType action)
        {
            if (worker.IsBusy || Indicator == null)
                return;
            object diagram = null;
            // The diagram is taken from the main form's panels here, on the UI thread, before the
            // worker starts. A Mimic diagram is packed as a tuple of elements and table, and a
            // Touch diagram as an element array; DoWork tells the two apart by type.
            if (action == DeviceActionType.WriteConfiguration && HasDiagram)
            {
                if (Indicator.Version.Model == IndicatorModel.Mimic)
                    diagram = Tuple.Create(MainForm.pMimic.GetMimicElements(), MainForm.pMimic.GetMimicTable());
                else if (Indicator.Version.Model == IndicatorModel.Touch)
                    diagram = MainForm.pTouch.GetMimicElements();
            }
            if (action == DeviceActionType.Connect)
            {
                // Set before the worker starts so that UpdateControls below shows the connecting
                // text.
                _state = ConnectionState.Connecting;
                Notifier.Show(string.Format(Localization.ConnectionAttempt, PortName));
            }
            else
                Notifier.Show(action == DeviceActionType.ReadConfiguration ? Localization.StatusReadingConfiguration : Localization.StatusWritingConfiguration);
            UseWaitCursor = true;
            // PortName, BaudRate and Configuration are read at this point, so the worker uses the
            // values that were shown when the button was clicked.
            worker.RunWorkerAsync(Tuple.Create(action, diagram, Configuration, PortName, BaudRate));
            // Called after RunWorkerAsync, when IsBusy is already true, so every button and combo
            // stays disabled while the operation runs.
            UpdateControls();
        }

        /// <summary>
        /// Runs on the worker thread. An error while connecting or while transferring the
        /// configuration ends the whole action with an exception result. A failed diagram transfer
        /// only clears diagramDone, so the configuration result still counts.
        /// </summary>
        void DoWork(object sender, DoWorkEventArgs e)
        {
            var argument = (Tuple<DeviceActionType, object, IndicatorConfiguration, string, int>)e.Argument;
            DeviceActionType action = argument.Item1;
            bool diagramDone = true;
            try
            {
                switch (action)
                {
                    case DeviceActionType.Connect:
                        // The port and baud rate are applied and the configuration object is
                        // handed over before Connect is called.
                        Indicator.SetConnection(argument.Item4, argument.Item5);
                        Indicator.Configuration = argument.Item3;
                        Indicator.Connect();
                        break;
                    case DeviceActionType.ReadConfiguration:
                        Indicator.ReadConfiguration();
                        // The diagram is read only after the configuration read has succeeded. Any
                        // model other than Mimic goes through the touch reader.
                        diagramDone = Transfer(() =>
                        {
                            if (Indicator.Version.Model == IndicatorModel.Mimic)
                                Indicator.ReadMimicDiagram();
                            else
                                Indicator.ReadMimicTouchDiagram();
                        });
                        break;
                    case DeviceActionType.WriteConfiguration:
                        Indicator.WriteConfiguration(argument.Item3);
                        diagramDone = Transfer(() =>
                        {
                            // The type of the packed diagram picks the overload. A tuple means a
                            // Mimic diagram; anything else is cast to a touch element array and
                            // written together with the configuration.
                            var mimic = argument.Item2 as Tuple<MimicElement[], Table>;
                            if (mimic != null)
                                Indicator.WriteMimicDiagram(mimic.Item1, mimic.Item2);
                            else
                                Indicator.WriteMimicDiagram((TouchElement[])argument.Item2, argument.Item3);
                        });
                        break;
                }
                // For Connect the result is always true, because diagramDone keeps its initial
                // value.
                e.Result = Tuple.Create(action, diagramDone);
            }
            catch (Exception exception)
            {
                e.Result = Tuple.Create(action, exception);
            }
        }

        /// <summary>
        /// Передаёт мнемосхему, если версия её поддерживает; false - если передать не удалось
        /// </summary>
        bool Transfer(Action transfer)
        {
            if (!HasDiagram)
                return true;
            try
            {
                transfer();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the wait cursor that Start set, whatever the outcome, then chooses the messages
        /// and UI updates for the finished action.
        /// </summary>
        void WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UseWaitCursor = false;
            var failure = e.Result as Tuple<DeviceActionType, Exception>;
            if (failure != null)
                ShowError(failure.Item1, failure.Item2);
            else
            {
                var result = (Tuple<DeviceActionType, bool>)e.Result;
                // HasDiagram is checked again after the operation, so a version the indicator
                // reported during it is taken into account.
                bool diagram = HasDiagram;
                switch (result.Item1)
                {
                    case DeviceActionType.Connect:
                        _state = ConnectionState.Connected;
                        ShowConfiguration();
                        Notifier.Show(string.Format(Localization.StatusConnectionSuccess, Indicator.ModelName));
                        break;
                    case DeviceActionType.ReadConfiguration:
                        // The diagram panels are refreshed only when the diagram read succeeded;
                        // otherwise they keep their previous contents.
                        if (result.Item2 && diagram && Indicator.Version.Model == IndicatorModel.Mimic)
                            MainForm.pMimic.SetMimicDiagram(Indicator.MimicElements, Indicator.MimicTable);
                        else if (result.Item2 && diagram && Indicator.Version.Model == IndicatorModel.Touch)
                            MainForm.pTouch.SetMimicDiagram((TouchConfiguration)Indicator.Configuration, Indicator.MimicTouchElements);
                        ShowConfiguration();
                        // One of three messages is chosen: the version has no diagram, both
                        // configuration and diagram succeeded, or the configuration succeeded but
                        // the diagram failed. Writes below use the same choice.
                        Notifier.Show(!diagram ? Localization.StatusReadConfigurationSuccess :
                            result.Item2 ? Localization.StatusReadConfigurationAndMimicSuccess : Localization.StatusReadConfigurationSuccessMimicFail);
                        break;
                    case DeviceActionType.WriteConfiguration:
                        Notifier.Show(!diagram ? Localization.StatusWriteConfigurationSuccess :
                            result.Item2 ? Localization.StatusWriteConfigurationAndMimicSuccess : Localization.StatusWriteConfigurationSuccessMimicFail);
                        break;
                }
            }
            UpdateControls();
        }

        /// <summary>
        /// Passes the indicator's version and configuration to the main form and switches its view
        /// to match that version.
        /// </summary>
        void ShowConfiguration()
        {
            MainForm.SetConfiguration(Indicator.Version, Indicator.Configuration);
            MainForm.ChangeView(Indicator.Version);
        }

        void ShowError(DeviceActionType action, Exception exception)
        {
            // Only a failed connect resets _state. A failed read or write leaves the panel
            // connected.
            if (action == DeviceActionType.Connect)
            {
                _state = ConnectionState.NotAvailable;
                // An UnauthorizedAccessException wrapped in a ProviderException is reported as the
                // port already being in use. Other errors show the inner exception's message when
                // there is one, and otherwise their own message.
                if (exception is ProviderException && exception.InnerException is UnauthorizedAccessException)
                    Notifier.Show(string.Format(Localization.MessagePortAlreadyInUse, PortName));
                else
                    Notifier.Show(string.Format(Localization.MessagePortError, PortName, exception.InnerException?.Message ?? exception.Message));
            }
            else
                Notifier.Show(string.Format(action == DeviceActionType.ReadConfiguration ? Localization.ReadErrorMessage : Localization.WriteErrorMessage, exception.Message));
        }

        void Disconnect()
        {
            // Refused while an operation is running, so the connection is not closed while the
            // worker is using it.
            if (worker.IsBusy || Indicator == null)
                return;
            Indicator.Disconnect();
            _state = ConnectionState.NotAvailable;
            UpdateControls();
        }

        void UpdateControls()
        {
            // Counts as connected only when the panel state, an assigned indicator and the
            // indicator's own IsConnected all agree. If the link has dropped, the panel shows the
            // not-connected layout.
            bool connected = _state == ConnectionState.Connected && Indicator != null && Indicator.IsConnected;
            bool idle = !worker.IsBusy;
            btnConnect.Enabled = idle && !connected;
            btnRead.Enabled = btnWrite.Enabled = btnDisconnect.Enabled = idle && connected;
            cmbPortName.Enabled = cmbBaudRate.Enabled = idle && !connected;
            if (connected)
            {
                IndicatorVersion version = Indicator.Version;
                // Joins the model name, the firmware text and the hardware text with three spaces,
                // skipping any version part that is null. For example, with no firmware version
                // the label reads: model name, three spaces, hardware text.
                lState.Text = string.Join("   ", new[] { Indicator.ModelName,
                    version.FirmwareVersion == null ? null : string.Format(Localization.FirmwareVersion, version.FirmwareVersion),
                    version.HardwareVersion == null ? null : string.Format(Localization.HardwareVersion, version.HardwareVersion) }.Where(s => s != null));
            }
            else
                lState.Text = _state == ConnectionState.Connecting ? Localization.ConnectionStateConnecting : Localization.ConnectionStateNotAvailable;
        }

        /// <summary>
        /// Hooks the owning form's closing so that an open connection is closed on exit, unless an
        /// operation is still running. If the control has no form yet when its handle is created,
        /// nothing is hooked.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Form form = FindForm();
            if (form != null)
                form.FormClosing += (s, ea) =>
                {
                    if (Indicator != null && Indicator.IsConnected && !worker.IsBusy)
                        Indicator.Disconnect();
                };
        }
    }
}
