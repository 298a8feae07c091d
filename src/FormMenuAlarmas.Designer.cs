namespace depthMonitorPC
{
    partial class FormMenuAlarmas
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnTensionAlarm = new System.Windows.Forms.Button();
            this.lblLowTensionLimit = new System.Windows.Forms.Label();
            this.lblTopDepthLimit = new System.Windows.Forms.Label();
            this.lblHighTensionLimit = new System.Windows.Forms.Label();
            this.lblBottomDepthLimit = new System.Windows.Forms.Label();
            this.lblHighDifferentialLimit = new System.Windows.Forms.Label();
            this.numLTA = new System.Windows.Forms.NumericUpDown();
            this.numTDA = new System.Windows.Forms.NumericUpDown();
            this.numHTA = new System.Windows.Forms.NumericUpDown();
            this.numHDA = new System.Windows.Forms.NumericUpDown();
            this.numBDA = new System.Windows.Forms.NumericUpDown();
            this.btnDiffAlarm = new System.Windows.Forms.Button();
            this.btnDepthAlarm = new System.Windows.Forms.Button();
            this.gbTensionAlarm = new System.Windows.Forms.GroupBox();
            this.gbDifferentialAlarm = new System.Windows.Forms.GroupBox();
            this.gbDepthAlarm = new System.Windows.Forms.GroupBox();
            this.tmr100ms = new System.Windows.Forms.Timer(this.components);
            this.gbTensionWinch = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numTDW = new System.Windows.Forms.NumericUpDown();
            this.btnWinchDepth = new System.Windows.Forms.Button();
            this.numBDW = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.btnWinchDiff = new System.Windows.Forms.Button();
            this.numHDW = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numLTW = new System.Windows.Forms.NumericUpDown();
            this.numHTW = new System.Windows.Forms.NumericUpDown();
            this.btnWinchTension = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numLTA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTDA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHTA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHDA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBDA)).BeginInit();
            this.gbTensionAlarm.SuspendLayout();
            this.gbDifferentialAlarm.SuspendLayout();
            this.gbDepthAlarm.SuspendLayout();
            this.gbTensionWinch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTDW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBDW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHDW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLTW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHTW)).BeginInit();
            this.SuspendLayout();
            // 
            // btnTensionAlarm
            // 
            this.btnTensionAlarm.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTensionAlarm.Location = new System.Drawing.Point(371, 28);
            this.btnTensionAlarm.Name = "btnTensionAlarm";
            this.btnTensionAlarm.Size = new System.Drawing.Size(130, 61);
            this.btnTensionAlarm.TabIndex = 0;
            this.btnTensionAlarm.Text = "Send";
            this.btnTensionAlarm.UseVisualStyleBackColor = true;
            this.btnTensionAlarm.Click += new System.EventHandler(this.btnTensionAlarm_Click);
            // 
            // lblLowTensionLimit
            // 
            this.lblLowTensionLimit.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLowTensionLimit.Location = new System.Drawing.Point(32, 28);
            this.lblLowTensionLimit.Name = "lblLowTensionLimit";
            this.lblLowTensionLimit.Size = new System.Drawing.Size(170, 32);
            this.lblLowTensionLimit.TabIndex = 1;
            this.lblLowTensionLimit.Text = "Low Tension";
            // 
            // lblTopDepthLimit
            // 
            this.lblTopDepthLimit.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTopDepthLimit.Location = new System.Drawing.Point(61, 35);
            this.lblTopDepthLimit.Name = "lblTopDepthLimit";
            this.lblTopDepthLimit.Size = new System.Drawing.Size(141, 33);
            this.lblTopDepthLimit.TabIndex = 2;
            this.lblTopDepthLimit.Text = "Top Depth";
            // 
            // lblHighTensionLimit
            // 
            this.lblHighTensionLimit.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHighTensionLimit.Location = new System.Drawing.Point(32, 69);
            this.lblHighTensionLimit.Name = "lblHighTensionLimit";
            this.lblHighTensionLimit.Size = new System.Drawing.Size(170, 34);
            this.lblHighTensionLimit.TabIndex = 4;
            this.lblHighTensionLimit.Text = "High Tension";
            // 
            // lblBottomDepthLimit
            // 
            this.lblBottomDepthLimit.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBottomDepthLimit.Location = new System.Drawing.Point(26, 76);
            this.lblBottomDepthLimit.Name = "lblBottomDepthLimit";
            this.lblBottomDepthLimit.Size = new System.Drawing.Size(176, 33);
            this.lblBottomDepthLimit.TabIndex = 5;
            this.lblBottomDepthLimit.Text = "Bottom Depth";
            // 
            // lblHighDifferentialLimit
            // 
            this.lblHighDifferentialLimit.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHighDifferentialLimit.Location = new System.Drawing.Point(11, 51);
            this.lblHighDifferentialLimit.Name = "lblHighDifferentialLimit";
            this.lblHighDifferentialLimit.Size = new System.Drawing.Size(204, 32);
            this.lblHighDifferentialLimit.TabIndex = 6;
            this.lblHighDifferentialLimit.Text = "High Differential";
            // 
            // numLTA
            // 
            this.numLTA.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numLTA.Location = new System.Drawing.Point(223, 26);
            this.numLTA.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numLTA.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
            this.numLTA.Name = "numLTA";
            this.numLTA.Size = new System.Drawing.Size(129, 35);
            this.numLTA.TabIndex = 7;
            // 
            // numTDA
            // 
            this.numTDA.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numTDA.Location = new System.Drawing.Point(218, 33);
            this.numTDA.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numTDA.Minimum = new decimal(new int[] { 999999, 0, 0, -2147483648 });
            this.numTDA.Name = "numTDA";
            this.numTDA.Size = new System.Drawing.Size(133, 35);
            this.numTDA.TabIndex = 9;
            // 
            // numHTA
            // 
            this.numHTA.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numHTA.Location = new System.Drawing.Point(221, 67);
            this.numHTA.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numHTA.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
            this.numHTA.Name = "numHTA";
            this.numHTA.Size = new System.Drawing.Size(130, 35);
            this.numHTA.TabIndex = 10;
            // 
            // numHDA
            // 
            this.numHDA.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numHDA.Location = new System.Drawing.Point(221, 48);
            this.numHDA.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numHDA.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
            this.numHDA.Name = "numHDA";
            this.numHDA.Size = new System.Drawing.Size(130, 35);
            this.numHDA.TabIndex = 11;
            // 
            // numBDA
            // 
            this.numBDA.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numBDA.Location = new System.Drawing.Point(218, 74);
            this.numBDA.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numBDA.Minimum = new decimal(new int[] { 999999, 0, 0, -2147483648 });
            this.numBDA.Name = "numBDA";
            this.numBDA.Size = new System.Drawing.Size(133, 35);
            this.numBDA.TabIndex = 12;
            // 
            // btnDiffAlarm
            // 
            this.btnDiffAlarm.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDiffAlarm.Location = new System.Drawing.Point(371, 31);
            this.btnDiffAlarm.Name = "btnDiffAlarm";
            this.btnDiffAlarm.Size = new System.Drawing.Size(130, 66);
            this.btnDiffAlarm.TabIndex = 13;
            this.btnDiffAlarm.Text = "Send";
            this.btnDiffAlarm.UseVisualStyleBackColor = true;
            this.btnDiffAlarm.Click += new System.EventHandler(this.btnDiffAlarm_Click);
            // 
            // btnDepthAlarm
            // 
            this.btnDepthAlarm.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDepthAlarm.Location = new System.Drawing.Point(371, 35);
            this.btnDepthAlarm.Name = "btnDepthAlarm";
            this.btnDepthAlarm.Size = new System.Drawing.Size(130, 66);
            this.btnDepthAlarm.TabIndex = 14;
            this.btnDepthAlarm.Text = "Send";
            this.btnDepthAlarm.UseVisualStyleBackColor = true;
            this.btnDepthAlarm.Click += new System.EventHandler(this.btnDepthAlarm_Click);
            // 
            // gbTensionAlarm
            // 
            this.gbTensionAlarm.Controls.Add(this.lblLowTensionLimit);
            this.gbTensionAlarm.Controls.Add(this.lblHighTensionLimit);
            this.gbTensionAlarm.Controls.Add(this.numLTA);
            this.gbTensionAlarm.Controls.Add(this.numHTA);
            this.gbTensionAlarm.Controls.Add(this.btnTensionAlarm);
            this.gbTensionAlarm.Location = new System.Drawing.Point(12, 12);
            this.gbTensionAlarm.Name = "gbTensionAlarm";
            this.gbTensionAlarm.Size = new System.Drawing.Size(513, 126);
            this.gbTensionAlarm.TabIndex = 15;
            this.gbTensionAlarm.TabStop = false;
            this.gbTensionAlarm.Text = "Tension Alarm";
            // 
            // gbDifferentialAlarm
            // 
            this.gbDifferentialAlarm.Controls.Add(this.lblHighDifferentialLimit);
            this.gbDifferentialAlarm.Controls.Add(this.btnDiffAlarm);
            this.gbDifferentialAlarm.Controls.Add(this.numHDA);
            this.gbDifferentialAlarm.Location = new System.Drawing.Point(12, 144);
            this.gbDifferentialAlarm.Name = "gbDifferentialAlarm";
            this.gbDifferentialAlarm.Size = new System.Drawing.Size(513, 124);
            this.gbDifferentialAlarm.TabIndex = 16;
            this.gbDifferentialAlarm.TabStop = false;
            this.gbDifferentialAlarm.Text = "Differential Alarm";
            // 
            // gbDepthAlarm
            // 
            this.gbDepthAlarm.Controls.Add(this.lblTopDepthLimit);
            this.gbDepthAlarm.Controls.Add(this.lblBottomDepthLimit);
            this.gbDepthAlarm.Controls.Add(this.numTDA);
            this.gbDepthAlarm.Controls.Add(this.btnDepthAlarm);
            this.gbDepthAlarm.Controls.Add(this.numBDA);
            this.gbDepthAlarm.Location = new System.Drawing.Point(12, 274);
            this.gbDepthAlarm.Name = "gbDepthAlarm";
            this.gbDepthAlarm.Size = new System.Drawing.Size(513, 125);
            this.gbDepthAlarm.TabIndex = 17;
            this.gbDepthAlarm.TabStop = false;
            this.gbDepthAlarm.Text = "Depth Alarm";
            // 
            // tmr100ms
            // 
            this.tmr100ms.Enabled = true;
            this.tmr100ms.Interval = 300;
            this.tmr100ms.Tick += new System.EventHandler(this.tmr100ms_Tick);
            // 
            // gbTensionWinch
            // 
            this.gbTensionWinch.Controls.Add(this.label4);
            this.gbTensionWinch.Controls.Add(this.label5);
            this.gbTensionWinch.Controls.Add(this.numTDW);
            this.gbTensionWinch.Controls.Add(this.btnWinchDepth);
            this.gbTensionWinch.Controls.Add(this.numBDW);
            this.gbTensionWinch.Controls.Add(this.label3);
            this.gbTensionWinch.Controls.Add(this.btnWinchDiff);
            this.gbTensionWinch.Controls.Add(this.numHDW);
            this.gbTensionWinch.Controls.Add(this.label1);
            this.gbTensionWinch.Controls.Add(this.label2);
            this.gbTensionWinch.Controls.Add(this.numLTW);
            this.gbTensionWinch.Controls.Add(this.numHTW);
            this.gbTensionWinch.Controls.Add(this.btnWinchTension);
            this.gbTensionWinch.Location = new System.Drawing.Point(551, 12);
            this.gbTensionWinch.Name = "gbTensionWinch";
            this.gbTensionWinch.Size = new System.Drawing.Size(499, 382);
            this.gbTensionWinch.TabIndex = 18;
            this.gbTensionWinch.TabStop = false;
            this.gbTensionWinch.Text = "Winch Trigger Values";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(37, 289);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(169, 33);
            this.label4.TabIndex = 17;
            this.label4.Text = "Top Depth";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(37, 330);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(164, 33);
            this.label5.TabIndex = 18;
            this.label5.Text = "Bottom Depth";
            // 
            // numTDW
            // 
            this.numTDW.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numTDW.Location = new System.Drawing.Point(212, 287);
            this.numTDW.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numTDW.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
            this.numTDW.Name = "numTDW";
            this.numTDW.Size = new System.Drawing.Size(130, 35);
            this.numTDW.TabIndex = 19;
            // 
            // btnWinchDepth
            // 
            this.btnWinchDepth.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWinchDepth.Location = new System.Drawing.Point(349, 295);
            this.btnWinchDepth.Name = "btnWinchDepth";
            this.btnWinchDepth.Size = new System.Drawing.Size(130, 66);
            this.btnWinchDepth.TabIndex = 21;
            this.btnWinchDepth.Text = "Send";
            this.btnWinchDepth.UseVisualStyleBackColor = true;
            this.btnWinchDepth.Click += new System.EventHandler(this.btnWinchDepth_Click);
            // 
            // numBDW
            // 
            this.numBDW.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numBDW.Location = new System.Drawing.Point(212, 328);
            this.numBDW.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numBDW.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
            this.numBDW.Name = "numBDW";
            this.numBDW.Size = new System.Drawing.Size(130, 35);
            this.numBDW.TabIndex = 20;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(42, 161);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(147, 68);
            this.label3.TabIndex = 14;
            this.label3.Text = "High Differential";
            // 
            // btnWinchDiff
            // 
            this.btnWinchDiff.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWinchDiff.Location = new System.Drawing.Point(349, 155);
            this.btnWinchDiff.Name = "btnWinchDiff";
            this.btnWinchDiff.Size = new System.Drawing.Size(130, 66);
            this.btnWinchDiff.TabIndex = 16;
            this.btnWinchDiff.Text = "Send";
            this.btnWinchDiff.UseVisualStyleBackColor = true;
            this.btnWinchDiff.Click += new System.EventHandler(this.btnWinchDiff_Click);
            // 
            // numHDW
            // 
            this.numHDW.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numHDW.Location = new System.Drawing.Point(212, 172);
            this.numHDW.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numHDW.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
            this.numHDW.Name = "numHDW";
            this.numHDW.Size = new System.Drawing.Size(130, 35);
            this.numHDW.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(32, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(174, 32);
            this.label1.TabIndex = 1;
            this.label1.Text = "Low Tension";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(32, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(174, 34);
            this.label2.TabIndex = 4;
            this.label2.Text = "High Tension";
            // 
            // numLTW
            // 
            this.numLTW.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numLTW.Location = new System.Drawing.Point(213, 26);
            this.numLTW.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numLTW.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.numLTW.Name = "numLTW";
            this.numLTW.Size = new System.Drawing.Size(129, 35);
            this.numLTW.TabIndex = 7;
            // 
            // numHTW
            // 
            this.numHTW.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numHTW.Location = new System.Drawing.Point(212, 67);
            this.numHTW.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numHTW.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
            this.numHTW.Name = "numHTW";
            this.numHTW.Size = new System.Drawing.Size(130, 35);
            this.numHTW.TabIndex = 10;
            // 
            // btnWinchTension
            // 
            this.btnWinchTension.Font = new System.Drawing.Font("Roboto", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWinchTension.Location = new System.Drawing.Point(348, 28);
            this.btnWinchTension.Name = "btnWinchTension";
            this.btnWinchTension.Size = new System.Drawing.Size(131, 61);
            this.btnWinchTension.TabIndex = 0;
            this.btnWinchTension.Text = "Send";
            this.btnWinchTension.UseVisualStyleBackColor = true;
            this.btnWinchTension.Click += new System.EventHandler(this.btnWinchTension_Click);
            // 
            // FormMenuAlarmas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1062, 406);
            this.Controls.Add(this.gbTensionWinch);
            this.Controls.Add(this.gbDepthAlarm);
            this.Controls.Add(this.gbDifferentialAlarm);
            this.Controls.Add(this.gbTensionAlarm);
            this.MaximumSize = new System.Drawing.Size(1080, 453);
            this.Name = "FormMenuAlarmas";
            this.Text = "FormMenuAlarmas";
            ((System.ComponentModel.ISupportInitialize)(this.numLTA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTDA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHTA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHDA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBDA)).EndInit();
            this.gbTensionAlarm.ResumeLayout(false);
            this.gbDifferentialAlarm.ResumeLayout(false);
            this.gbDepthAlarm.ResumeLayout(false);
            this.gbTensionWinch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numTDW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBDW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHDW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLTW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHTW)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnTensionAlarm;
        private System.Windows.Forms.Label lblLowTensionLimit;
        private System.Windows.Forms.Label lblTopDepthLimit;
        private System.Windows.Forms.Label lblHighTensionLimit;
        private System.Windows.Forms.Label lblBottomDepthLimit;
        private System.Windows.Forms.Label lblHighDifferentialLimit;
        private System.Windows.Forms.NumericUpDown numLTA;
        private System.Windows.Forms.NumericUpDown numTDA;
        private System.Windows.Forms.NumericUpDown numHTA;
        private System.Windows.Forms.NumericUpDown numHDA;
        private System.Windows.Forms.NumericUpDown numBDA;
        private System.Windows.Forms.Button btnDiffAlarm;
        private System.Windows.Forms.Button btnDepthAlarm;
        private System.Windows.Forms.GroupBox gbTensionAlarm;
        private System.Windows.Forms.GroupBox gbDifferentialAlarm;
        private System.Windows.Forms.GroupBox gbDepthAlarm;
        private System.Windows.Forms.Timer tmr100ms;
        private System.Windows.Forms.GroupBox gbTensionWinch;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numTDW;
        private System.Windows.Forms.Button btnWinchDepth;
        private System.Windows.Forms.NumericUpDown numBDW;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnWinchDiff;
        private System.Windows.Forms.NumericUpDown numHDW;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numLTW;
        private System.Windows.Forms.NumericUpDown numHTW;
        private System.Windows.Forms.Button btnWinchTension;
    }
}
