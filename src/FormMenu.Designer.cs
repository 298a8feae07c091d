using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;

namespace depthMonitorPC
{
    partial class FormMenu
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Label lblName;
        private TextBox txtboxName;
        private Button btnSaveDTRName;
        private Label lblChangeNumber;
        private Button btnSaveDTRNumber;
        private NumericUpDown numericDTR;
        private Label label1;
        private Label lblFirmware;
        private Button btnGetFirmware;
        private Button btnMultiplier;
        private Label lblMultiplier;
        private Button btnDivider;
        private Label lblDivider;
        private NumericUpDown numMultiplier;
        private NumericUpDown numDivider;
        private NumericUpDown numOffset;
        private Button btnOffset;
        private Label label2;
        private NumericUpDown numGainTension;
        private Button btnGainTension;
        private Label label3;
        private GroupBox gbDTRINFO;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private System.Windows.Forms.Timer tmr500ms;
        private GroupBox gbToolList;
        private CheckBox cbGIST;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblName = new System.Windows.Forms.Label();
            this.txtboxName = new System.Windows.Forms.TextBox();
            this.btnSaveDTRName = new System.Windows.Forms.Button();
            this.lblChangeNumber = new System.Windows.Forms.Label();
            this.btnSaveDTRNumber = new System.Windows.Forms.Button();
            this.numericDTR = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.lblFirmware = new System.Windows.Forms.Label();
            this.btnGetFirmware = new System.Windows.Forms.Button();
            this.btnMultiplier = new System.Windows.Forms.Button();
            

            this.lblMultiplier = new System.Windows.Forms.Label();
            this.btnDivider = new System.Windows.Forms.Button();
            this.lblDivider = new System.Windows.Forms.Label();
            this.numMultiplier = new System.Windows.Forms.NumericUpDown();
            this.numDivider = new System.Windows.Forms.NumericUpDown();
            this.numOffset = new System.Windows.Forms.NumericUpDown();
            this.btnOffset = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numGainTension = new System.Windows.Forms.NumericUpDown();
            this.btnGainTension = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.gbDTRINFO = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tmr500ms = new System.Windows.Forms.Timer(this.components);
            this.gbToolList = new System.Windows.Forms.GroupBox();
            this.cbGIST = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericDTR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiplier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDivider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGainTension)).BeginInit();
            this.gbDTRINFO.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbToolList.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblName.Location = new System.Drawing.Point(18, 39);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(124, 28);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "DTR Name";
            // 
            // txtboxName
            // 
            this.txtboxName.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.txtboxName.Location = new System.Drawing.Point(200, 35);
            this.txtboxName.MaxLength = 20;
            this.txtboxName.Name = "txtboxName";
            this.txtboxName.Size = new System.Drawing.Size(316, 32);
            this.txtboxName.TabIndex = 2;
            this.txtboxName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnSaveDTRName
            // 
            this.btnSaveDTRName.Font = new System.Drawing.Font("Roboto", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnSaveDTRName.Location = new System.Drawing.Point(550, 21);
            this.btnSaveDTRName.Name = "btnSaveDTRName";
            this.btnSaveDTRName.Size = new System.Drawing.Size(144, 60);
            this.btnSaveDTRName.TabIndex = 3;
            this.btnSaveDTRName.Text = "Send Name";
            this.btnSaveDTRName.UseVisualStyleBackColor = true;
            this.btnSaveDTRName.Click += new System.EventHandler(this.btnSaveDTRName_Click);
            // 
            // lblChangeNumber
            // 
            this.lblChangeNumber.AutoSize = true;
            this.lblChangeNumber.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblChangeNumber.Location = new System.Drawing.Point(18, 117);
            this.lblChangeNumber.Name = "lblChangeNumber";
            this.lblChangeNumber.Size = new System.Drawing.Size(145, 28);
            this.lblChangeNumber.TabIndex = 4;
            this.lblChangeNumber.Text = "DTR Number";
            // 
            // btnSaveDTRNumber
            // 
            this.btnSaveDTRNumber.Font = new System.Drawing.Font("Roboto", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnSaveDTRNumber.Location = new System.Drawing.Point(550, 97);
            this.btnSaveDTRNumber.Name = "btnSaveDTRNumber";
            this.btnSaveDTRNumber.Size = new System.Drawing.Size(144, 62);
            this.btnSaveDTRNumber.TabIndex = 6;
            this.btnSaveDTRNumber.Text = "Send Number";
            this.btnSaveDTRNumber.UseVisualStyleBackColor = true;
            this.btnSaveDTRNumber.Click += new System.EventHandler(this.btnSaveDTRNumber_Click);
            // 
            // numericDTR
            // 
            this.numericDTR.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.numericDTR.Location = new System.Drawing.Point(200, 113);
            this.numericDTR.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericDTR.Name = "numericDTR";
            this.numericDTR.Size = new System.Drawing.Size(316, 32);
            this.numericDTR.TabIndex = 7;
            this.numericDTR.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label1.Location = new System.Drawing.Point(18, 195);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 28);
            this.label1.TabIndex = 10;
            this.label1.Text = "DTR Firmware";
            // 
            // lblFirmware
            // 
            this.lblFirmware.BackColor = System.Drawing.SystemColors.Window;
            this.lblFirmware.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFirmware.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblFirmware.Location = new System.Drawing.Point(200, 194);
            this.lblFirmware.Name = "lblFirmware";
            this.lblFirmware.Size = new System.Drawing.Size(316, 32);
            this.lblFirmware.TabIndex = 11;
            this.lblFirmware.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnGetFirmware
            // 
            this.btnGetFirmware.Font = new System.Drawing.Font("Roboto", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnGetFirmware.Location = new System.Drawing.Point(550, 181);
            this.btnGetFirmware.Name = "btnGetFirmware";
            this.btnGetFirmware.Size = new System.Drawing.Size(144, 60);
            this.btnGetFirmware.TabIndex = 12;
            this.btnGetFirmware.Text = "Get Firmware";
            this.btnGetFirmware.UseVisualStyleBackColor = true;
            this.btnGetFirmware.Click += new System.EventHandler(this.btnGetFirmware_Click);
            // 
            // btnMultiplier
            // 
            this.btnMultiplier.Font = new System.Drawing.Font("Roboto", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnMultiplier.Location = new System.Drawing.Point(550, 20);
            this.btnMultiplier.Name = "btnMultiplier";
            this.btnMultiplier.Size = new System.Drawing.Size(144, 60);
            this.btnMultiplier.TabIndex = 15;
            this.btnMultiplier.Text = "Send Multiplier";
            this.btnMultiplier.UseVisualStyleBackColor = true;
            this.btnMultiplier.Click += new System.EventHandler(this.btnMultiplier_Click);
            // 
            // lblMultiplier
            // 
            this.lblMultiplier.AutoSize = true;
            this.lblMultiplier.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblMultiplier.Location = new System.Drawing.Point(18, 39);
            this.lblMultiplier.Name = "lblMultiplier";
            this.lblMultiplier.Size = new System.Drawing.Size(161, 28);
            this.lblMultiplier.TabIndex = 13;
            this.lblMultiplier.Text = "DTR Multiplier";
            // 
            // btnDivider
            // 
            this.btnDivider.Font = new System.Drawing.Font("Roboto", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnDivider.Location = new System.Drawing.Point(550, 98);
            this.btnDivider.Name = "btnDivider";
            this.btnDivider.Size = new System.Drawing.Size(144, 60);
            this.btnDivider.TabIndex = 18;
            this.btnDivider.Text = "Send Divider";
            this.btnDivider.UseVisualStyleBackColor = true;
            this.btnDivider.Click += new System.EventHandler(this.btnDivider_Click);
            // 
            // lblDivider
            // 
            this.lblDivider.AutoSize = true;
            this.lblDivider.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblDivider.Location = new System.Drawing.Point(18, 117);
            this.lblDivider.Name = "lblDivider";
            this.lblDivider.Size = new System.Drawing.Size(136, 28);
            this.lblDivider.TabIndex = 16;
            this.lblDivider.Text = "DTR Divider";
            // 
            // numMultiplier
            // 
            this.numMultiplier.DecimalPlaces = 1;
            this.numMultiplier.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.numMultiplier.Location = new System.Drawing.Point(200, 35);
            this.numMultiplier.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numMultiplier.Name = "numMultiplier";
            this.numMultiplier.Size = new System.Drawing.Size(316, 32);
            this.numMultiplier.TabIndex = 19;
            this.numMultiplier.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // numDivider
            // 
            this.numDivider.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.numDivider.Location = new System.Drawing.Point(200, 113);
            this.numDivider.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numDivider.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.numDivider.Name = "numDivider";
            this.numDivider.Size = new System.Drawing.Size(316, 32);
            this.numDivider.TabIndex = 20;
            this.numDivider.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // numOffset
            // 
            this.numOffset.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.numOffset.Location = new System.Drawing.Point(200, 35);
            this.numOffset.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numOffset.Minimum = new decimal(new int[] {
            65535,
            0,
            0,
            -2147483648});
            this.numOffset.Name = "numOffset";
            this.numOffset.Size = new System.Drawing.Size(316, 32);
            this.numOffset.TabIndex = 23;
            this.numOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnOffset
            // 
            this.btnOffset.Font = new System.Drawing.Font("Roboto", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnOffset.Location = new System.Drawing.Point(550, 20);
            this.btnOffset.Name = "btnOffset";
            this.btnOffset.Size = new System.Drawing.Size(144, 60);
            this.btnOffset.TabIndex = 22;
            this.btnOffset.Text = "Send Offset";
            this.btnOffset.UseVisualStyleBackColor = true;
            this.btnOffset.Click += new System.EventHandler(this.btnOffset_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label2.Location = new System.Drawing.Point(18, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(164, 28);
            this.label2.TabIndex = 21;
            this.label2.Text = "DTR Offset [lb]";
            // 
            // numGainTension
            // 
            this.numGainTension.DecimalPlaces = 3;
            this.numGainTension.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.numGainTension.Location = new System.Drawing.Point(306, 101);
            this.numGainTension.Maximum = new decimal(new int[] {
            691011584,
            1129716360,
            16,
            0});
            this.numGainTension.Name = "numGainTension";
            this.numGainTension.Size = new System.Drawing.Size(210, 32);
            this.numGainTension.TabIndex = 26;
            this.numGainTension.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnGainTension
            // 
            this.btnGainTension.Font = new System.Drawing.Font("Roboto", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnGainTension.Location = new System.Drawing.Point(550, 86);
            this.btnGainTension.Name = "btnGainTension";
            this.btnGainTension.Size = new System.Drawing.Size(144, 60);
            this.btnGainTension.TabIndex = 25;
            this.btnGainTension.Text = "Send Gain Tension";
            this.btnGainTension.UseVisualStyleBackColor = true;
            this.btnGainTension.Click += new System.EventHandler(this.btnGainTension_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label3.Location = new System.Drawing.Point(18, 105);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(262, 28);
            this.label3.TabIndex = 24;
            this.label3.Text = "DTR Gain Tension [lb/V]";
            // 
            // gbDTRINFO
            // 
            this.gbDTRINFO.Controls.Add(this.lblName);
            this.gbDTRINFO.Controls.Add(this.lblChangeNumber);
            this.gbDTRINFO.Controls.Add(this.txtboxName);
            this.gbDTRINFO.Controls.Add(this.btnSaveDTRName);
            this.gbDTRINFO.Controls.Add(this.numericDTR);
            this.gbDTRINFO.Controls.Add(this.btnSaveDTRNumber);
            this.gbDTRINFO.Controls.Add(this.btnGetFirmware);
            this.gbDTRINFO.Controls.Add(this.lblFirmware);
            this.gbDTRINFO.Controls.Add(this.label1);
            this.gbDTRINFO.Location = new System.Drawing.Point(27, 12);
            this.gbDTRINFO.Name = "gbDTRINFO";
            this.gbDTRINFO.Size = new System.Drawing.Size(720, 255);
            this.gbDTRINFO.TabIndex = 27;
            this.gbDTRINFO.TabStop = false;
            this.gbDTRINFO.Text = "DTR Info";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblMultiplier);
            this.groupBox1.Controls.Add(this.numMultiplier);
            this.groupBox1.Controls.Add(this.btnMultiplier);
            this.groupBox1.Controls.Add(this.btnDivider);
            this.groupBox1.Controls.Add(this.numDivider);
            this.groupBox1.Controls.Add(this.lblDivider);
            this.groupBox1.Location = new System.Drawing.Point(27, 273);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(720, 179);
            this.groupBox1.TabIndex = 28;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Encoder";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnOffset);
            this.groupBox2.Controls.Add(this.numOffset);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.numGainTension);
            this.groupBox2.Controls.Add(this.btnGainTension);
            this.groupBox2.Location = new System.Drawing.Point(27, 458);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(720, 167);
            this.groupBox2.TabIndex = 29;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Tension";
            // 
            // tmr500ms
            // 
            this.tmr500ms.Enabled = true;
            this.tmr500ms.Interval = 500;
            this.tmr500ms.Tick += new System.EventHandler(this.tmr500ms_Tick);
            // 
            // gbToolList
            // 
            this.gbToolList.Controls.Add(cbGIST);
            this.gbToolList.Location = new System.Drawing.Point(27, 630);
            this.gbToolList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbToolList.Name = "gbToolList";
            this.gbToolList.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbToolList.Size = new System.Drawing.Size(720, 75);
            this.gbToolList.TabIndex = 30;
            this.gbToolList.TabStop = false;
            this.gbToolList.Text = "Tool List";
            // 
            // cbGIST
            // 
            this.cbGIST.AutoSize = true;
            this.cbGIST.Location = new System.Drawing.Point(66, 34);
            this.cbGIST.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbGIST.Name = "cbGIST";
            this.cbGIST.Size = new System.Drawing.Size(60, 20);
            this.cbGIST.TabIndex = 0;
            this.cbGIST.Text = "GIST";
            this.cbGIST.UseVisualStyleBackColor = true;
            this.cbGIST.CheckedChanged += new System.EventHandler(this.cbGIST_CheckedChanged);
            // 
            // FormMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(773, 730);
            this.Controls.Add(this.gbToolList);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbDTRINFO);
            this.MaximumSize = new System.Drawing.Size(793, 785);
            this.MinimumSize = new System.Drawing.Size(791, 777);
            this.Name = "FormMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "DTR Menu";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMenu_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.numericDTR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiplier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDivider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGainTension)).EndInit();
            this.gbDTRINFO.ResumeLayout(false);
            this.gbDTRINFO.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbToolList.ResumeLayout(false);
            this.gbToolList.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
