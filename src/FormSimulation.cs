/*
 * Drives a device simulation through FormPpal's command queue. Start queues CMD_START_SIMULACION
 * with a signed two-byte speed, and Pause queues the same command with zero. Closing during
 * FormPpal.simulandoDepth asks for confirmation, zeroes the speed, can write FormPpal.depth back
 * to the device, and then queues CMD_STOP_SIMULACION.
 */
using System;
using System.Windows.Forms;

namespace depthMonitorPC
{
	public class FormSimulation : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnStartSimulation;
		private System.Windows.Forms.NumericUpDown numSpeed;
		private System.Windows.Forms.RadioButton rbUp;
		private System.Windows.Forms.RadioButton rbDown;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnStop;

		public FormSimulation()
		{
			InitializeComponent();
			this.FormClosing += new FormClosingEventHandler(FormSimulation_FormClosing);

		}

		private void btnStartSimulation_Click(object sender, EventArgs e)
		{
			float speed = (float)this.numSpeed.Value;

			// Up is sent as a negative value; Down, the default selection, stays positive.
			if(this.rbUp.Checked) speed *= -1;


			// round(speed × encoderFactor ÷ (300 × wheelFactor)), which must fit in Int16; with
			// encoderFactor 600 and wheelFactor 1, a speed of 10 gives 20, or −20 for Up.
			Int16 rpm = (Int16)(int)Math.Round((double)(speed * FormPpal.encoderFactor / (300f * FormPpal.wheelFactor)));

			byte[] b = BitConverter.GetBytes(rpm);
			// BitConverter gives host order, little-endian on usual Windows machines, so reversing
			// puts the high byte first.
			Array.Reverse(b);
			FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_START_SIMULACION, b);

		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			// Zero has the same bytes in either order, so no reversal is needed.
			byte[] b = BitConverter.GetBytes((Int16)0);
			FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_START_SIMULACION, b);
		}

		private void FormSimulation_FormClosing(object sender, FormClosingEventArgs e)
		{

			// Only a running depth simulation gets the confirmation and shutdown steps; otherwise
			// the form closes at once.
			if (!FormPpal.simulandoDepth) return;

			if(MessageBox.Show("Are you sure you want to exit simulation?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				e.Cancel = true;
				return;
			}
			byte[] b = BitConverter.GetBytes((Int16)0);
			FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_START_SIMULACION, b);

			FormMessageBox formMessageBox = new FormMessageBox("Do you want to set the simulation depth in the device?", "Yes", "No", 16) 
			{ 
				StartPosition = FormStartPosition.Manual, 
				Left = this.Left + 50, 
				Top = this.Top + 50 
			};
			formMessageBox.ShowDialog();

			if(formMessageBox.DialogResult == DialogResult.Yes)
			{
				float valorLectura = FormPpal.depth;
				byte[] buffer = new byte[4];
				// For any other device type, the four zero bytes allocated above are sent.
				switch (FormPpal.device)
				{
					case FormPpal.DEVICE_TYPE_DTR:
						buffer = BitConverter.GetBytes(valorLectura);
						break;
					case FormPpal.DEVICE_TYPE_DWMT:
						buffer = BitConverter.GetBytes((UInt32)((valorLectura * FormPpal.encoderFactor / FormPpal.wheelFactor)));
						break;
				}
				// The stop command goes before the depth is set, and is queued again below in
				// either case.
				FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_STOP_SIMULACION);
				FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_DEPTH, buffer);
			}
			FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_STOP_SIMULACION);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.btnStartSimulation = new System.Windows.Forms.Button();
			this.numSpeed = new System.Windows.Forms.NumericUpDown();
			this.rbUp = new System.Windows.Forms.RadioButton();
			this.rbDown = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnStop = new System.Windows.Forms.Button();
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
			this.rbUp.TabStop = true;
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
			// FormSimulation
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
			this.Name = "FormSimulation";
			this.Text = "Simulation";
			((System.ComponentModel.ISupportInitialize)(this.numSpeed)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
