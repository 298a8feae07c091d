using System;
using System.Windows.Forms;

namespace depthMonitorPC
{
	/// <summary>
	/// Simulates a line on the PC alone: while started, FormPpal.depth moves at the chosen speed
	/// (m/min, Up negative) and FormPpal.speed shows it; pausing or closing holds the depth.
	/// </summary>
	public class FormSimulacionPC : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnStartSimulation;
		private System.Windows.Forms.NumericUpDown numSpeed;
		private System.Windows.Forms.RadioButton rbUp;
		private System.Windows.Forms.RadioButton rbDown;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Timer tmr100ms;
		private DateTime ultimoPaso;

		public FormSimulacionPC()
		{
			InitializeComponent();
			this.FormClosing += new FormClosingEventHandler(FormSimulacionPC_FormClosing);
		}

		private void btnStartSimulation_Click(object sender, EventArgs e)
		{
			// Restarting the clock keeps time spent paused from counting as movement.
			ultimoPaso = DateTime.Now;
			this.tmr100ms.Start();
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			this.tmr100ms.Stop();
			FormPpal.speed = 0;
		}

		private void tmr100ms_Tick(object sender, EventArgs e)
		{
			// Read on every tick, so speed and direction changes apply while running.
			float speed = (float)this.numSpeed.Value;
			// Up is a negative speed, as FormSimulation sends it.
			if (this.rbUp.Checked) speed *= -1;

			DateTime ahora = DateTime.Now;
			FormPpal.speed = speed;
			// Elapsed wall time, not the tick count, drives the step, so late ticks cause no
			// drift: 30 m/min over 0.1 s adds 0.05 m.
			FormPpal.depth += speed * (float)(ahora - ultimoPaso).TotalMinutes;
			ultimoPaso = ahora;
		}

		private void FormSimulacionPC_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.tmr100ms.Stop();
			// Closing also stops the timer, so depth stops changing once the form is gone.
			FormPpal.speed = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnStartSimulation = new System.Windows.Forms.Button();
			this.numSpeed = new System.Windows.Forms.NumericUpDown();
			this.rbUp = new System.Windows.Forms.RadioButton();
			this.rbDown = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnStop = new System.Windows.Forms.Button();
			this.tmr100ms = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.numSpeed)).BeginInit();
			this.SuspendLayout();
			// 
			// btnStartSimulation
			// 
			this.btnStartSimulation.Location = new System.Drawing.Point(38, 148);
			this.btnStartSimulation.Name = "btnStartSimulation";
			this.btnStartSimulation.Size = new System.Drawing.Size(115, 55);
			this.btnStartSimulation.TabIndex = 0;
			this.btnStartSimulation.Text = "Start";
			this.btnStartSimulation.UseVisualStyleBackColor = true;
			this.btnStartSimulation.Click += new System.EventHandler(this.btnStartSimulation_Click);
			// 
			// numSpeed
			// 
			this.numSpeed.DecimalPlaces = 1;
			this.numSpeed.Location = new System.Drawing.Point(96, 33);
			this.numSpeed.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
			this.numSpeed.Name = "numSpeed";
			this.numSpeed.Size = new System.Drawing.Size(142, 26);
			this.numSpeed.TabIndex = 1;
			// 
			// rbUp
			// 
			this.rbUp.AutoSize = true;
			this.rbUp.Location = new System.Drawing.Point(127, 74);
			this.rbUp.Name = "rbUp";
			this.rbUp.Size = new System.Drawing.Size(55, 24);
			this.rbUp.TabIndex = 2;
			this.rbUp.Text = "Up";
			this.rbUp.UseVisualStyleBackColor = true;
			// 
			// rbDown
			// 
			this.rbDown.AutoSize = true;
			this.rbDown.Checked = true;
			this.rbDown.Location = new System.Drawing.Point(127, 104);
			this.rbDown.Name = "rbDown";
			this.rbDown.Size = new System.Drawing.Size(75, 24);
			this.rbDown.TabIndex = 3;
			this.rbDown.TabStop = true;
			this.rbDown.Text = "Down";
			this.rbDown.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(34, 35);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 20);
			this.label1.TabIndex = 4;
			this.label1.Text = "Speed";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(244, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(51, 20);
			this.label2.TabIndex = 5;
			this.label2.Text = "m/min";
			// 
			// btnStop
			// 
			this.btnStop.Location = new System.Drawing.Point(159, 148);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(119, 55);
			this.btnStop.TabIndex = 6;
			this.btnStop.Text = "Pause";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// tmr100ms
			// 
			this.tmr100ms.Tick += new System.EventHandler(this.tmr100ms_Tick);
			// 
			// FormSimulacionPC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(328, 231);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.rbDown);
			this.Controls.Add(this.rbUp);
			this.Controls.Add(this.numSpeed);
			this.Controls.Add(this.btnStartSimulation);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSimulacionPC";
			this.Text = "Simulation on PC";
			((System.ComponentModel.ISupportInitialize)(this.numSpeed)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
