using System.Windows.Forms;

namespace depthMonitorPC
{
    public partial class FormPpal : Form
    {
        /// <summary>
        /// Builds the screen's controls; only the timers tmr100ms and tim200ms start enabled, while
        /// timerBLE (5000 ms) stays off until code enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPpal));
            this.btnMenu = new System.Windows.Forms.Button();
            this.btnSetDepth = new System.Windows.Forms.Button();
            this.lblDepthValue = new System.Windows.Forms.Label();
            this.lblTensionValue = new System.Windows.Forms.Label();
            this.lblSpeedValue = new System.Windows.Forms.Label();
            this.lblDepthUnit = new System.Windows.Forms.Label();
            this.lblSpeedUnit = new System.Windows.Forms.Label();
            this.lblTensionUnit = new System.Windows.Forms.Label();
            this.gbDepth = new System.Windows.Forms.GroupBox();
            this.lblGaugeTensionUnit = new System.Windows.Forms.Label();
            this.tmr100ms = new System.Windows.Forms.Timer(this.components);
            this.gbTension = new System.Windows.Forms.GroupBox();
            this.lblDiferencialUnit = new System.Windows.Forms.Label();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.sbValueDiferencial = new System.Windows.Forms.HScrollBar();
            this.lblDiferencial = new System.Windows.Forms.Label();
            this.gaugeDiferencial = new System.Windows.Forms.AGauge();
            this.gaugeTension = new System.Windows.Forms.AGauge();
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            this.tim200ms = new System.Windows.Forms.Timer(this.components);
            this.btnSendTime = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblLoggingSD = new System.Windows.Forms.Label();
            this.lblDataIn = new System.Windows.Forms.Label();
            this.btnLogging = new System.Windows.Forms.Button();
            this.lblLoggingPC = new System.Windows.Forms.Label();
            this.cbDTRList = new System.Windows.Forms.ComboBox();
            this.lblDTRSelect = new System.Windows.Forms.Label();
            this.lblBattery = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.gbAlarms = new System.Windows.Forms.GroupBox();
            this.btnRelay = new System.Windows.Forms.Button();
            this.btnMute = new System.Windows.Forms.Button();
            this.cbEnableAlarm = new System.Windows.Forms.CheckBox();
            this.btnMenuAlarmas = new System.Windows.Forms.Button();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.pbAlarmas = new System.Windows.Forms.PictureBox();
            this.lblAlertas = new System.Windows.Forms.Label();
            this.pbLowBatteryLed = new System.Windows.Forms.PictureBox();
            this.pbLedDataIn = new System.Windows.Forms.PictureBox();
            this.pbPCLoggingLed = new System.Windows.Forms.PictureBox();
            this.pbSDLogginLed = new System.Windows.Forms.PictureBox();
            this.timerBLE = new System.Windows.Forms.Timer(this.components);
            this.menuPpal = new System.Windows.Forms.MenuStrip();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simulateDepthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simulateDepthOnPCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setOutputPathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installDriverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbWellName = new System.Windows.Forms.TextBox();
            this.lblWellName = new System.Windows.Forms.Label();
            this.gbDepth.SuspendLayout();
            this.gbTension.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            this.gbAlarms.SuspendLayout();
            this.gbSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAlarmas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLowBatteryLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLedDataIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPCLoggingLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSDLogginLed)).BeginInit();
            this.menuPpal.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMenu
            // 
            this.btnMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnMenu.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu.FlatAppearance.BorderSize = 0;
            this.btnMenu.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.btnMenu.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.btnMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMenu.Font = new System.Drawing.Font("Roboto", 16.2F);
            this.btnMenu.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnMenu.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnMenu.Location = new System.Drawing.Point(95, 204);
            this.btnMenu.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Size = new System.Drawing.Size(200, 98);
            this.btnMenu.TabIndex = 2;
            this.btnMenu.Text = "MENU";
            this.btnMenu.UseVisualStyleBackColor = false;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // btnSetDepth
            // 
            this.btnSetDepth.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnSetDepth.FlatAppearance.BorderSize = 0;
            this.btnSetDepth.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.btnSetDepth.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.btnSetDepth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSetDepth.Font = new System.Drawing.Font("Roboto", 16.2F);
            this.btnSetDepth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSetDepth.Location = new System.Drawing.Point(403, 204);
            this.btnSetDepth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSetDepth.Name = "btnSetDepth";
            this.btnSetDepth.Size = new System.Drawing.Size(200, 98);
            this.btnSetDepth.TabIndex = 3;
            this.btnSetDepth.Text = "Set Depth";
            this.btnSetDepth.UseVisualStyleBackColor = false;
            this.btnSetDepth.Click += new System.EventHandler(this.btnDepthZero_Click);
            // 
            // lblDepthValue
            // 
            this.lblDepthValue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDepthValue.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblDepthValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDepthValue.Font = new System.Drawing.Font("Roboto", 31.8F, System.Drawing.FontStyle.Bold);
            this.lblDepthValue.ForeColor = System.Drawing.Color.Yellow;
            this.lblDepthValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDepthValue.Location = new System.Drawing.Point(204, 56);
            this.lblDepthValue.Name = "lblDepthValue";
            this.lblDepthValue.Size = new System.Drawing.Size(279, 79);
            this.lblDepthValue.TabIndex = 7;
            this.lblDepthValue.Text = "3578.8";
            this.lblDepthValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTensionValue
            // 
            this.lblTensionValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTensionValue.BackColor = System.Drawing.SystemColors.ControlText;
            this.lblTensionValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTensionValue.Font = new System.Drawing.Font("Roboto", 31.8F, System.Drawing.FontStyle.Bold);
            this.lblTensionValue.ForeColor = System.Drawing.Color.Yellow;
            this.lblTensionValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTensionValue.Location = new System.Drawing.Point(97, 361);
            this.lblTensionValue.Name = "lblTensionValue";
            this.lblTensionValue.Size = new System.Drawing.Size(696, 89);
            this.lblTensionValue.TabIndex = 8;
            this.lblTensionValue.Text = "1280";
            this.lblTensionValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSpeedValue
            // 
            this.lblSpeedValue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblSpeedValue.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblSpeedValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSpeedValue.Font = new System.Drawing.Font("Roboto", 31.8F, System.Drawing.FontStyle.Bold);
            this.lblSpeedValue.ForeColor = System.Drawing.Color.Yellow;
            this.lblSpeedValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSpeedValue.Location = new System.Drawing.Point(73, 350);
            this.lblSpeedValue.Name = "lblSpeedValue";
            this.lblSpeedValue.Size = new System.Drawing.Size(529, 89);
            this.lblSpeedValue.TabIndex = 9;
            this.lblSpeedValue.Text = "0.0";
            this.lblSpeedValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDepthUnit
            // 
            this.lblDepthUnit.AutoSize = true;
            this.lblDepthUnit.Font = new System.Drawing.Font("Roboto", 13.8F);
            this.lblDepthUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDepthUnit.Location = new System.Drawing.Point(264, 146);
            this.lblDepthUnit.Name = "lblDepthUnit";
            this.lblDepthUnit.Size = new System.Drawing.Size(175, 34);
            this.lblDepthUnit.TabIndex = 10;
            this.lblDepthUnit.Text = "DEPTH [mts]";
            // 
            // lblSpeedUnit
            // 
            this.lblSpeedUnit.AutoSize = true;
            this.lblSpeedUnit.Font = new System.Drawing.Font("Roboto", 13.8F);
            this.lblSpeedUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSpeedUnit.Location = new System.Drawing.Point(206, 462);
            this.lblSpeedUnit.Name = "lblSpeedUnit";
            this.lblSpeedUnit.Size = new System.Drawing.Size(294, 34);
            this.lblSpeedUnit.TabIndex = 11;
            this.lblSpeedUnit.Text = "LINE SPEED [mts/min]";
            // 
            // lblTensionUnit
            // 
            this.lblTensionUnit.AutoSize = true;
            this.lblTensionUnit.Font = new System.Drawing.Font("Roboto", 13.8F);
            this.lblTensionUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTensionUnit.Location = new System.Drawing.Point(383, 462);
            this.lblTensionUnit.Name = "lblTensionUnit";
            this.lblTensionUnit.Size = new System.Drawing.Size(177, 34);
            this.lblTensionUnit.TabIndex = 12;
            this.lblTensionUnit.Text = "TENSION [lb]";
            // 
            // gbDepth
            // 
            this.gbDepth.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbDepth.Controls.Add(this.lblSpeedValue);
            this.gbDepth.Controls.Add(this.lblSpeedUnit);
            this.gbDepth.Controls.Add(this.lblDepthValue);
            this.gbDepth.Controls.Add(this.lblDepthUnit);
            this.gbDepth.Controls.Add(this.btnSetDepth);
            this.gbDepth.Controls.Add(this.btnMenu);
            this.gbDepth.Font = new System.Drawing.Font("Roboto", 10.8F);
            this.gbDepth.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gbDepth.Location = new System.Drawing.Point(12, 35);
            this.gbDepth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbDepth.Name = "gbDepth";
            this.gbDepth.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbDepth.Size = new System.Drawing.Size(682, 506);
            this.gbDepth.TabIndex = 14;
            this.gbDepth.TabStop = false;
            this.gbDepth.Text = "Depth";
            // 
            // lblGaugeTensionUnit
            // 
            this.lblGaugeTensionUnit.AutoSize = true;
            this.lblGaugeTensionUnit.Font = new System.Drawing.Font("Roboto", 10F);
            this.lblGaugeTensionUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGaugeTensionUnit.Location = new System.Drawing.Point(216, 282);
            this.lblGaugeTensionUnit.Name = "lblGaugeTensionUnit";
            this.lblGaugeTensionUnit.Size = new System.Drawing.Size(85, 24);
            this.lblGaugeTensionUnit.TabIndex = 15;
            this.lblGaugeTensionUnit.Text = "Lb x 100";
            // 
            // tmr100ms
            // 
            this.tmr100ms.Enabled = true;
            this.tmr100ms.Tick += new System.EventHandler(this.tmr100msec_Tick);
            // 
            // gbTension
            // 
            this.gbTension.Controls.Add(this.lblDiferencialUnit);
            this.gbTension.Controls.Add(this.btnZoomOut);
            this.gbTension.Controls.Add(this.btnZoomIn);
            this.gbTension.Controls.Add(this.sbValueDiferencial);
            this.gbTension.Controls.Add(this.lblDiferencial);
            this.gbTension.Controls.Add(this.gaugeDiferencial);
            this.gbTension.Controls.Add(this.lblTensionValue);
            this.gbTension.Controls.Add(this.lblGaugeTensionUnit);
            this.gbTension.Controls.Add(this.lblTensionUnit);
            this.gbTension.Controls.Add(this.gaugeTension);
            this.gbTension.Font = new System.Drawing.Font("Roboto", 12F);
            this.gbTension.Location = new System.Drawing.Point(700, 35);
            this.gbTension.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbTension.Name = "gbTension";
            this.gbTension.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbTension.Size = new System.Drawing.Size(854, 506);
            this.gbTension.TabIndex = 20;
            this.gbTension.TabStop = false;
            this.gbTension.Text = "Tension";
            // 
            // lblDiferencialUnit
            // 
            this.lblDiferencialUnit.AutoSize = true;
            this.lblDiferencialUnit.Font = new System.Drawing.Font("Roboto", 10F);
            this.lblDiferencialUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDiferencialUnit.Location = new System.Drawing.Point(544, 238);
            this.lblDiferencialUnit.Name = "lblDiferencialUnit";
            this.lblDiferencialUnit.Size = new System.Drawing.Size(42, 24);
            this.lblDiferencialUnit.TabIndex = 28;
            this.lblDiferencialUnit.Text = "Lbs";
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnZoomOut.Location = new System.Drawing.Point(718, 204);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(75, 54);
            this.btnZoomOut.TabIndex = 27;
            this.btnZoomOut.Text = "-";
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Visible = false;
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnZoomIn.Location = new System.Drawing.Point(718, 121);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(75, 53);
            this.btnZoomIn.TabIndex = 26;
            this.btnZoomIn.Text = "+";
            this.btnZoomIn.UseVisualStyleBackColor = true;
            this.btnZoomIn.Visible = false;
            // 
            // sbValueDiferencial
            // 
            this.sbValueDiferencial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sbValueDiferencial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sbValueDiferencial.Location = new System.Drawing.Point(491, 287);
            this.sbValueDiferencial.Maximum = 500;
            this.sbValueDiferencial.Minimum = 100;
            this.sbValueDiferencial.Name = "sbValueDiferencial";
            this.sbValueDiferencial.Size = new System.Drawing.Size(247, 53);
            this.sbValueDiferencial.SmallChange = 10;
            this.sbValueDiferencial.TabIndex = 25;
            this.sbValueDiferencial.Value = 100;
            // 
            // lblDiferencial
            // 
            this.lblDiferencial.AutoSize = true;
            this.lblDiferencial.Font = new System.Drawing.Font("Roboto", 10F);
            this.lblDiferencial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDiferencial.Location = new System.Drawing.Point(544, 32);
            this.lblDiferencial.Name = "lblDiferencial";
            this.lblDiferencial.Size = new System.Drawing.Size(105, 24);
            this.lblDiferencial.TabIndex = 23;
            this.lblDiferencial.Text = "Diferencial";
            // 
            // gaugeDiferencial
            // 
            this.gaugeDiferencial.BackColor = System.Drawing.SystemColors.Window;
            this.gaugeDiferencial.BaseArcColor = System.Drawing.Color.IndianRed;
            this.gaugeDiferencial.BaseArcRadius = 70;
            this.gaugeDiferencial.BaseArcStart = 135;
            this.gaugeDiferencial.BaseArcSweep = 270;
            this.gaugeDiferencial.BaseArcWidth = 2;
            this.gaugeDiferencial.Center = new System.Drawing.Point(108, 100);
            this.gaugeDiferencial.GaugeAutoSize = false;
            this.gaugeDiferencial.Location = new System.Drawing.Point(481, 55);
            this.gaugeDiferencial.MaxValue = 200F;
            this.gaugeDiferencial.MinValue = -200F;
            this.gaugeDiferencial.Name = "gaugeDiferencial";
            this.gaugeDiferencial.NeedleColor1 = System.Windows.Forms.AGaugeNeedleColor.Red;
            this.gaugeDiferencial.NeedleColor2 = System.Drawing.Color.IndianRed;
            this.gaugeDiferencial.NeedleRadius = 70;
            this.gaugeDiferencial.NeedleType = System.Windows.Forms.NeedleType.Advance;
            this.gaugeDiferencial.NeedleWidth = 2;
            this.gaugeDiferencial.ScaleLinesInterColor = System.Drawing.Color.IndianRed;
            this.gaugeDiferencial.ScaleLinesInterInnerRadius = 65;
            this.gaugeDiferencial.ScaleLinesInterOuterRadius = 70;
            this.gaugeDiferencial.ScaleLinesInterWidth = 1;
            this.gaugeDiferencial.ScaleLinesMajorColor = System.Drawing.Color.Black;
            this.gaugeDiferencial.ScaleLinesMajorInnerRadius = 60;
            this.gaugeDiferencial.ScaleLinesMajorOuterRadius = 70;
            this.gaugeDiferencial.ScaleLinesMajorStepValue = 50F;
            this.gaugeDiferencial.ScaleLinesMajorWidth = 2;
            this.gaugeDiferencial.ScaleLinesMinorColor = System.Drawing.Color.Gray;
            this.gaugeDiferencial.ScaleLinesMinorInnerRadius = 65;
            this.gaugeDiferencial.ScaleLinesMinorOuterRadius = 70;
            this.gaugeDiferencial.ScaleLinesMinorTicks = 9;
            this.gaugeDiferencial.ScaleLinesMinorWidth = 1;
            this.gaugeDiferencial.ScaleNumbersColor = System.Drawing.Color.Black;
            this.gaugeDiferencial.ScaleNumbersFormat = null;
            this.gaugeDiferencial.ScaleNumbersRadius = 90;
            this.gaugeDiferencial.ScaleNumbersRotation = 0;
            this.gaugeDiferencial.ScaleNumbersStartScaleLine = 0;
            this.gaugeDiferencial.ScaleNumbersStepScaleLines = 1;
            this.gaugeDiferencial.Size = new System.Drawing.Size(370, 298);
            this.gaugeDiferencial.TabIndex = 24;
            this.gaugeDiferencial.Text = "aGauge21";
            this.gaugeDiferencial.Value = 0F;
            // 
            // gaugeTension
            // 
            this.gaugeTension.BaseArcColor = System.Drawing.Color.Gray;
            this.gaugeTension.BaseArcRadius = 80;
            this.gaugeTension.BaseArcStart = 135;
            this.gaugeTension.BaseArcSweep = 270;
            this.gaugeTension.BaseArcWidth = 2;
            this.gaugeTension.Center = new System.Drawing.Point(116, 116);
            this.gaugeTension.GaugeAutoSize = false;
            this.gaugeTension.Location = new System.Drawing.Point(105, 55);
            this.gaugeTension.Margin = new System.Windows.Forms.Padding(4);
            this.gaugeTension.MaxValue = 50F;
            this.gaugeTension.MinValue = 0F;
            this.gaugeTension.Name = "gaugeTension";
            this.gaugeTension.NeedleColor1 = System.Windows.Forms.AGaugeNeedleColor.Gray;
            this.gaugeTension.NeedleColor2 = System.Drawing.Color.DimGray;
            this.gaugeTension.NeedleRadius = 80;
            this.gaugeTension.NeedleType = System.Windows.Forms.NeedleType.Advance;
            this.gaugeTension.NeedleWidth = 2;
            this.gaugeTension.ScaleLinesInterColor = System.Drawing.Color.Black;
            this.gaugeTension.ScaleLinesInterInnerRadius = 73;
            this.gaugeTension.ScaleLinesInterOuterRadius = 80;
            this.gaugeTension.ScaleLinesInterWidth = 1;
            this.gaugeTension.ScaleLinesMajorColor = System.Drawing.Color.Black;
            this.gaugeTension.ScaleLinesMajorInnerRadius = 70;
            this.gaugeTension.ScaleLinesMajorOuterRadius = 80;
            this.gaugeTension.ScaleLinesMajorStepValue = 5F;
            this.gaugeTension.ScaleLinesMajorWidth = 2;
            this.gaugeTension.ScaleLinesMinorColor = System.Drawing.Color.Gray;
            this.gaugeTension.ScaleLinesMinorInnerRadius = 75;
            this.gaugeTension.ScaleLinesMinorOuterRadius = 80;
            this.gaugeTension.ScaleLinesMinorTicks = 9;
            this.gaugeTension.ScaleLinesMinorWidth = 1;
            this.gaugeTension.ScaleNumbersColor = System.Drawing.Color.Black;
            this.gaugeTension.ScaleNumbersFormat = null;
            this.gaugeTension.ScaleNumbersRadius = 95;
            this.gaugeTension.ScaleNumbersRotation = 0;
            this.gaugeTension.ScaleNumbersStartScaleLine = 0;
            this.gaugeTension.ScaleNumbersStepScaleLines = 1;
            this.gaugeTension.Size = new System.Drawing.Size(324, 251);
            this.gaugeTension.TabIndex = 22;
            this.gaugeTension.Text = "aGauge1";
            this.gaugeTension.Value = 0F;
            // 
            // fileSystemWatcher1
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.SynchronizingObject = this;
            // 
            // tim200ms
            // 
            this.tim200ms.Enabled = true;
            this.tim200ms.Interval = 200;
            this.tim200ms.Tick += new System.EventHandler(this.tim200msec_Tick);
            // 
            // btnSendTime
            // 
            this.btnSendTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnSendTime.FlatAppearance.BorderSize = 0;
            this.btnSendTime.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(229)))), ((int)(((byte)(253)))));
            this.btnSendTime.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(229)))), ((int)(((byte)(253)))));
            this.btnSendTime.Font = new System.Drawing.Font("Roboto", 16.2F);
            this.btnSendTime.ForeColor = System.Drawing.SystemColors.MenuText;
            this.btnSendTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSendTime.Location = new System.Drawing.Point(1270, 57);
            this.btnSendTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSendTime.Name = "btnSendTime";
            this.btnSendTime.Size = new System.Drawing.Size(233, 114);
            this.btnSendTime.TabIndex = 21;
            this.btnSendTime.Text = "Send Current Time";
            this.btnSendTime.UseVisualStyleBackColor = false;
            this.btnSendTime.Click += new System.EventHandler(this.btnSendtime_Click);
            // 
            // btnTest
            // 
            this.btnTest.Font = new System.Drawing.Font("Roboto", 12F);
            this.btnTest.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTest.Location = new System.Drawing.Point(440, 182);
            this.btnTest.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(142, 62);
            this.btnTest.TabIndex = 6;
            this.btnTest.Text = "Test Button";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Visible = false;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Font = new System.Drawing.Font("Roboto", 16.2F);
            this.btnConnect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnConnect.Location = new System.Drawing.Point(440, 110);
            this.btnConnect.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(142, 61);
            this.btnConnect.TabIndex = 5;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Visible = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Font = new System.Drawing.Font("Roboto", 16.2F);
            this.lblDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDate.Location = new System.Drawing.Point(1219, 210);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(335, 39);
            this.lblDate.TabIndex = 13;
            this.lblDate.Text = "01/01/2000 14:57:13";
            // 
            // lblLoggingSD
            // 
            this.lblLoggingSD.AutoSize = true;
            this.lblLoggingSD.Font = new System.Drawing.Font("Roboto", 10.2F);
            this.lblLoggingSD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLoggingSD.Location = new System.Drawing.Point(82, 200);
            this.lblLoggingSD.Name = "lblLoggingSD";
            this.lblLoggingSD.Size = new System.Drawing.Size(165, 25);
            this.lblLoggingSD.TabIndex = 24;
            this.lblLoggingSD.Text = "SD: Not Logging";
            // 
            // lblDataIn
            // 
            this.lblDataIn.AutoSize = true;
            this.lblDataIn.Font = new System.Drawing.Font("Roboto", 10.2F);
            this.lblDataIn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDataIn.Location = new System.Drawing.Point(548, 50);
            this.lblDataIn.Name = "lblDataIn";
            this.lblDataIn.Size = new System.Drawing.Size(80, 25);
            this.lblDataIn.TabIndex = 25;
            this.lblDataIn.Text = "Data In";
            // 
            // btnLogging
            // 
            this.btnLogging.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnLogging.FlatAppearance.BorderSize = 0;
            this.btnLogging.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(229)))), ((int)(((byte)(253)))));
            this.btnLogging.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(229)))), ((int)(((byte)(253)))));
            this.btnLogging.Font = new System.Drawing.Font("Roboto", 16.2F);
            this.btnLogging.ForeColor = System.Drawing.SystemColors.MenuText;
            this.btnLogging.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnLogging.Location = new System.Drawing.Point(995, 57);
            this.btnLogging.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnLogging.Name = "btnLogging";
            this.btnLogging.Size = new System.Drawing.Size(233, 117);
            this.btnLogging.TabIndex = 4;
            this.btnLogging.Text = "Start Logging";
            this.btnLogging.UseVisualStyleBackColor = false;
            this.btnLogging.Click += new System.EventHandler(this.btnLogging_Click);
            // 
            // lblLoggingPC
            // 
            this.lblLoggingPC.AutoSize = true;
            this.lblLoggingPC.Font = new System.Drawing.Font("Roboto", 10.2F);
            this.lblLoggingPC.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLoggingPC.Location = new System.Drawing.Point(82, 248);
            this.lblLoggingPC.Name = "lblLoggingPC";
            this.lblLoggingPC.Size = new System.Drawing.Size(164, 25);
            this.lblLoggingPC.TabIndex = 28;
            this.lblLoggingPC.Text = "PC: Not Logging";
            // 
            // cbDTRList
            // 
            this.cbDTRList.Font = new System.Drawing.Font("Roboto", 16.2F);
            this.cbDTRList.FormattingEnabled = true;
            this.cbDTRList.Location = new System.Drawing.Point(258, 39);
            this.cbDTRList.Name = "cbDTRList";
            this.cbDTRList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbDTRList.Size = new System.Drawing.Size(205, 46);
            this.cbDTRList.TabIndex = 30;
            this.cbDTRList.SelectionChangeCommitted += new System.EventHandler(this.cbDTRList_SelectionChangeCommitted);
            // 
            // lblDTRSelect
            // 
            this.lblDTRSelect.AutoSize = true;
            this.lblDTRSelect.Font = new System.Drawing.Font("Roboto", 16.2F);
            this.lblDTRSelect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDTRSelect.Location = new System.Drawing.Point(29, 42);
            this.lblDTRSelect.Name = "lblDTRSelect";
            this.lblDTRSelect.Size = new System.Drawing.Size(222, 39);
            this.lblDTRSelect.TabIndex = 31;
            this.lblDTRSelect.Text = "DTR Selected:";
            // 
            // lblBattery
            // 
            this.lblBattery.AutoSize = true;
            this.lblBattery.Font = new System.Drawing.Font("Roboto", 10.2F);
            this.lblBattery.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBattery.Location = new System.Drawing.Point(82, 104);
            this.lblBattery.Name = "lblBattery";
            this.lblBattery.Size = new System.Drawing.Size(125, 25);
            this.lblBattery.TabIndex = 32;
            this.lblBattery.Text = "Low Battery";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Roboto", 12F);
            this.lblVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblVersion.Location = new System.Drawing.Point(1435, 259);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(97, 29);
            this.lblVersion.TabIndex = 34;
            this.lblVersion.Text = "vX.X.XX";
            // 
            // gbAlarms
            // 
            this.gbAlarms.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gbAlarms.Controls.Add(this.btnRelay);
            this.gbAlarms.Controls.Add(this.btnMute);
            this.gbAlarms.Controls.Add(this.cbEnableAlarm);
            this.gbAlarms.Controls.Add(this.btnMenuAlarmas);
            this.gbAlarms.Font = new System.Drawing.Font("Roboto", 10.2F);
            this.gbAlarms.Location = new System.Drawing.Point(691, 42);
            this.gbAlarms.Name = "gbAlarms";
            this.gbAlarms.Size = new System.Drawing.Size(260, 158);
            this.gbAlarms.TabIndex = 37;
            this.gbAlarms.TabStop = false;
            this.gbAlarms.Text = "Alarms";
            // 
            // btnRelay
            // 
            this.btnRelay.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnRelay.Location = new System.Drawing.Point(29, 84);
            this.btnRelay.Name = "btnRelay";
            this.btnRelay.Size = new System.Drawing.Size(100, 58);
            this.btnRelay.TabIndex = 38;
            this.btnRelay.Text = "Close Relay";
            this.btnRelay.UseVisualStyleBackColor = true;
            this.btnRelay.Click += new System.EventHandler(this.btnRelay_Click);
            // 
            // btnMute
            // 
            this.btnMute.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnMute.Location = new System.Drawing.Point(135, 84);
            this.btnMute.Name = "btnMute";
            this.btnMute.Size = new System.Drawing.Size(100, 58);
            this.btnMute.TabIndex = 37;
            this.btnMute.Text = "Mute Alarm";
            this.btnMute.UseVisualStyleBackColor = true;
            this.btnMute.Click += new System.EventHandler(this.btnMute_Click);
            // 
            // cbEnableAlarm
            // 
            this.cbEnableAlarm.AutoSize = true;
            this.cbEnableAlarm.Font = new System.Drawing.Font("Roboto", 12F);
            this.cbEnableAlarm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbEnableAlarm.Location = new System.Drawing.Point(29, 40);
            this.cbEnableAlarm.MaximumSize = new System.Drawing.Size(500, 25);
            this.cbEnableAlarm.MinimumSize = new System.Drawing.Size(10, 5);
            this.cbEnableAlarm.Name = "cbEnableAlarm";
            this.cbEnableAlarm.Size = new System.Drawing.Size(112, 25);
            this.cbEnableAlarm.TabIndex = 36;
            this.cbEnableAlarm.Text = "Enable";
            this.cbEnableAlarm.UseVisualStyleBackColor = true;
            this.cbEnableAlarm.CheckedChanged += new System.EventHandler(this.cbEnableAlarm_CheckedChanged);
            // 
            // btnMenuAlarmas
            // 
            this.btnMenuAlarmas.Font = new System.Drawing.Font("Roboto", 10.2F);
            this.btnMenuAlarmas.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnMenuAlarmas.Location = new System.Drawing.Point(135, 27);
            this.btnMenuAlarmas.Name = "btnMenuAlarmas";
            this.btnMenuAlarmas.Size = new System.Drawing.Size(100, 51);
            this.btnMenuAlarmas.TabIndex = 35;
            this.btnMenuAlarmas.Text = "Menu";
            this.btnMenuAlarmas.UseVisualStyleBackColor = true;
            this.btnMenuAlarmas.Click += new System.EventHandler(this.btnMenuAlarmas_Click);
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.lblWellName);
            this.gbSettings.Controls.Add(this.tbWellName);
            this.gbSettings.Controls.Add(this.pbAlarmas);
            this.gbSettings.Controls.Add(this.lblAlertas);
            this.gbSettings.Controls.Add(this.gbAlarms);
            this.gbSettings.Controls.Add(this.lblVersion);
            this.gbSettings.Controls.Add(this.pbLowBatteryLed);
            this.gbSettings.Controls.Add(this.lblBattery);
            this.gbSettings.Controls.Add(this.lblDTRSelect);
            this.gbSettings.Controls.Add(this.cbDTRList);
            this.gbSettings.Controls.Add(this.pbLedDataIn);
            this.gbSettings.Controls.Add(this.lblLoggingPC);
            this.gbSettings.Controls.Add(this.pbPCLoggingLed);
            this.gbSettings.Controls.Add(this.btnLogging);
            this.gbSettings.Controls.Add(this.lblDataIn);
            this.gbSettings.Controls.Add(this.lblLoggingSD);
            this.gbSettings.Controls.Add(this.pbSDLogginLed);
            this.gbSettings.Controls.Add(this.lblDate);
            this.gbSettings.Controls.Add(this.btnConnect);
            this.gbSettings.Controls.Add(this.btnTest);
            this.gbSettings.Controls.Add(this.btnSendTime);
            this.gbSettings.Location = new System.Drawing.Point(9, 548);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.Size = new System.Drawing.Size(1542, 294);
            this.gbSettings.TabIndex = 26;
            this.gbSettings.TabStop = false;
            // 
            // pbAlarmas
            // 
            this.pbAlarmas.ErrorImage = null;
            this.pbAlarmas.Image = global::depthMonitorPC.Properties.Resources.yellowApagado;
            this.pbAlarmas.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbAlarmas.InitialImage = null;
            this.pbAlarmas.Location = new System.Drawing.Point(34, 142);
            this.pbAlarmas.Margin = new System.Windows.Forms.Padding(4);
            this.pbAlarmas.Name = "pbAlarmas";
            this.pbAlarmas.Size = new System.Drawing.Size(41, 39);
            this.pbAlarmas.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbAlarmas.TabIndex = 39;
            this.pbAlarmas.TabStop = false;
            this.pbAlarmas.WaitOnLoad = true;
            // 
            // lblAlertas
            // 
            this.lblAlertas.AutoSize = true;
            this.lblAlertas.Font = new System.Drawing.Font("Roboto", 10.2F);
            this.lblAlertas.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAlertas.Location = new System.Drawing.Point(82, 151);
            this.lblAlertas.Name = "lblAlertas";
            this.lblAlertas.Size = new System.Drawing.Size(78, 25);
            this.lblAlertas.TabIndex = 38;
            this.lblAlertas.Text = "Alarms";
            // 
            // pbLowBatteryLed
            // 
            this.pbLowBatteryLed.ErrorImage = null;
            this.pbLowBatteryLed.Image = global::depthMonitorPC.Properties.Resources.yellowApagado;
            this.pbLowBatteryLed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbLowBatteryLed.InitialImage = null;
            this.pbLowBatteryLed.Location = new System.Drawing.Point(34, 95);
            this.pbLowBatteryLed.Margin = new System.Windows.Forms.Padding(4);
            this.pbLowBatteryLed.Name = "pbLowBatteryLed";
            this.pbLowBatteryLed.Size = new System.Drawing.Size(41, 39);
            this.pbLowBatteryLed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLowBatteryLed.TabIndex = 33;
            this.pbLowBatteryLed.TabStop = false;
            this.pbLowBatteryLed.WaitOnLoad = true;
            // 
            // pbLedDataIn
            // 
            this.pbLedDataIn.ErrorImage = null;
            this.pbLedDataIn.Image = ((System.Drawing.Image)(resources.GetObject("pbLedDataIn.Image")));
            this.pbLedDataIn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbLedDataIn.InitialImage = null;
            this.pbLedDataIn.Location = new System.Drawing.Point(501, 42);
            this.pbLedDataIn.Margin = new System.Windows.Forms.Padding(4);
            this.pbLedDataIn.Name = "pbLedDataIn";
            this.pbLedDataIn.Size = new System.Drawing.Size(40, 38);
            this.pbLedDataIn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLedDataIn.TabIndex = 29;
            this.pbLedDataIn.TabStop = false;
            this.pbLedDataIn.WaitOnLoad = true;
            // 
            // pbPCLoggingLed
            // 
            this.pbPCLoggingLed.ErrorImage = null;
            this.pbPCLoggingLed.Image = ((System.Drawing.Image)(resources.GetObject("pbPCLoggingLed.Image")));
            this.pbPCLoggingLed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbPCLoggingLed.InitialImage = null;
            this.pbPCLoggingLed.Location = new System.Drawing.Point(36, 235);
            this.pbPCLoggingLed.Margin = new System.Windows.Forms.Padding(4);
            this.pbPCLoggingLed.Name = "pbPCLoggingLed";
            this.pbPCLoggingLed.Size = new System.Drawing.Size(40, 38);
            this.pbPCLoggingLed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPCLoggingLed.TabIndex = 27;
            this.pbPCLoggingLed.TabStop = false;
            this.pbPCLoggingLed.WaitOnLoad = true;
            // 
            // pbSDLogginLed
            // 
            this.pbSDLogginLed.ErrorImage = null;
            this.pbSDLogginLed.Image = ((System.Drawing.Image)(resources.GetObject("pbSDLogginLed.Image")));
            this.pbSDLogginLed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbSDLogginLed.InitialImage = null;
            this.pbSDLogginLed.Location = new System.Drawing.Point(35, 189);
            this.pbSDLogginLed.Margin = new System.Windows.Forms.Padding(4);
            this.pbSDLogginLed.Name = "pbSDLogginLed";
            this.pbSDLogginLed.Size = new System.Drawing.Size(40, 38);
            this.pbSDLogginLed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSDLogginLed.TabIndex = 23;
            this.pbSDLogginLed.TabStop = false;
            this.pbSDLogginLed.WaitOnLoad = true;
            // 
            // timerBLE
            // 
            this.timerBLE.Interval = 5000;
            this.timerBLE.Tick += new System.EventHandler(this.timerBLE_Tick);
            // 
            // menuPpal
            // 
            this.menuPpal.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.menuPpal.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.menuPpal.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuPpal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuPpal.Location = new System.Drawing.Point(0, 0);
            this.menuPpal.Name = "menuPpal";
            this.menuPpal.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuPpal.Size = new System.Drawing.Size(1577, 33);
            this.menuPpal.TabIndex = 27;
            this.menuPpal.Text = "menuStrip1";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.simulateDepthToolStripMenuItem,
            this.simulateDepthOnPCToolStripMenuItem,
            this.setOutputPathToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(69, 29);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // simulateDepthToolStripMenuItem
            // 
            this.simulateDepthToolStripMenuItem.Enabled = false;
            this.simulateDepthToolStripMenuItem.Name = "simulateDepthToolStripMenuItem";
            this.simulateDepthToolStripMenuItem.Size = new System.Drawing.Size(288, 34);
            this.simulateDepthToolStripMenuItem.Text = "Simulate Depth";
            this.simulateDepthToolStripMenuItem.Click += new System.EventHandler(this.simulateDepthToolStripMenuItem_Click);
            // 
            // simulateDepthOnPCToolStripMenuItem
            // 
            this.simulateDepthOnPCToolStripMenuItem.Name = "simulateDepthOnPCToolStripMenuItem";
            this.simulateDepthOnPCToolStripMenuItem.Size = new System.Drawing.Size(288, 34);
            this.simulateDepthOnPCToolStripMenuItem.Text = "Simulate Depth on PC";
            this.simulateDepthOnPCToolStripMenuItem.Click += new System.EventHandler(this.simulateDepthOnPCToolStripMenuItem_Click);
            // 
            // setOutputPathToolStripMenuItem
            // 
            this.setOutputPathToolStripMenuItem.Name = "setOutputPathToolStripMenuItem";
            this.setOutputPathToolStripMenuItem.Size = new System.Drawing.Size(288, 34);
            this.setOutputPathToolStripMenuItem.Text = "Set Output Path";
            this.setOutputPathToolStripMenuItem.Click += new System.EventHandler(this.setOutputPathToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.installDriverToolStripMenuItem,
            this.checkUpdatesToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(65, 29);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // installDriverToolStripMenuItem
            // 
            this.installDriverToolStripMenuItem.Enabled = false;
            this.installDriverToolStripMenuItem.Name = "installDriverToolStripMenuItem";
            this.installDriverToolStripMenuItem.Size = new System.Drawing.Size(232, 34);
            this.installDriverToolStripMenuItem.Text = "Install Driver";
            // 
            // checkUpdatesToolStripMenuItem
            // 
            this.checkUpdatesToolStripMenuItem.Enabled = false;
            this.checkUpdatesToolStripMenuItem.Name = "checkUpdatesToolStripMenuItem";
            this.checkUpdatesToolStripMenuItem.Size = new System.Drawing.Size(232, 34);
            this.checkUpdatesToolStripMenuItem.Text = "Check Updates";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Enabled = false;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(232, 34);
            this.aboutToolStripMenuItem.Text = "About";
            // 
            // tbWellName
            // 
            this.tbWellName.Location = new System.Drawing.Point(995, 221);
            this.tbWellName.Name = "tbWellName";
            this.tbWellName.Size = new System.Drawing.Size(218, 26);
            this.tbWellName.TabIndex = 40;
            // 
            // lblWellName
            // 
            this.lblWellName.AutoSize = true;
            this.lblWellName.Location = new System.Drawing.Point(991, 189);
            this.lblWellName.Name = "lblWellName";
            this.lblWellName.Size = new System.Drawing.Size(102, 24);
            this.lblWellName.TabIndex = 41;
            this.lblWellName.Text = "Well Name";
            // 
            // FormPpal
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1577, 858);
            this.Controls.Add(this.gbSettings);
            this.Controls.Add(this.gbTension);
            this.Controls.Add(this.gbDepth);
            this.Controls.Add(this.menuPpal);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(50, 50);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FormPpal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = " Depth Monitor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPpal_FormClosed);
            this.ResizeBegin += new System.EventHandler(this.FormPpal_ResizeBegin);
            this.gbDepth.ResumeLayout(false);
            this.gbDepth.PerformLayout();
            this.gbTension.ResumeLayout(false);
            this.gbTension.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
            this.gbAlarms.ResumeLayout(false);
            this.gbAlarms.PerformLayout();
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAlarmas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLowBatteryLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLedDataIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPCLoggingLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSDLogginLed)).EndInit();
            this.menuPpal.ResumeLayout(false);
            this.menuPpal.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.Button btnMenu;
        private System.Windows.Forms.Button btnSetDepth;
        private System.Windows.Forms.Label lblDepthValue;
        private System.Windows.Forms.Label lblTensionValue;
        private System.Windows.Forms.Label lblSpeedValue;
        private System.Windows.Forms.Label lblDepthUnit;
        private System.Windows.Forms.Label lblSpeedUnit;
        private System.Windows.Forms.Label lblTensionUnit;
        private System.Windows.Forms.GroupBox gbDepth;
        private System.Windows.Forms.Label lblGaugeTensionUnit;
        internal System.Windows.Forms.Timer tmr100ms;
        private System.Windows.Forms.GroupBox gbTension;
        private System.Windows.Forms.Label lblDiferencialUnit;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.Button btnZoomIn;
        private System.Windows.Forms.HScrollBar sbValueDiferencial;
        private System.Windows.Forms.Label lblDiferencial;
        private System.Windows.Forms.AGauge gaugeDiferencial;
        private System.Windows.Forms.AGauge gaugeTension;
        private System.IO.FileSystemWatcher fileSystemWatcher1;
        internal System.Windows.Forms.Timer tim200ms;
        private System.Windows.Forms.Button btnSendTime;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblLoggingSD;
        private System.Windows.Forms.Label lblDataIn;
        private System.Windows.Forms.Button btnLogging;
        private System.Windows.Forms.Label lblLoggingPC;
        private System.Windows.Forms.ComboBox cbDTRList;
        private System.Windows.Forms.Label lblDTRSelect;
        private System.Windows.Forms.Label lblBattery;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.GroupBox gbAlarms;
        private System.Windows.Forms.Button btnRelay;
        private System.Windows.Forms.Button btnMute;
        private System.Windows.Forms.CheckBox cbEnableAlarm;
        private System.Windows.Forms.Button btnMenuAlarmas;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.PictureBox pbAlarmas;
        private System.Windows.Forms.Label lblAlertas;
        private System.Windows.Forms.PictureBox pbLowBatteryLed;
        private System.Windows.Forms.PictureBox pbLedDataIn;
        private System.Windows.Forms.PictureBox pbPCLoggingLed;
        private System.Windows.Forms.PictureBox pbSDLogginLed;
        private System.Windows.Forms.Timer timerBLE;
        private System.Windows.Forms.MenuStrip menuPpal;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simulateDepthToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simulateDepthOnPCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setOutputPathToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installDriverToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.TextBox tbWellName;
        private System.Windows.Forms.Label lblWellName;
    }
}
