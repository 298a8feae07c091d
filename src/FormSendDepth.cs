using System;

namespace depthMonitorPC
{
	/// <summary>
	/// Sends the depth the user enters to the selected unit through FormPpal's command queue.
	/// </summary>
	public class FormSendDepth : System.Windows.Forms.Form
	{
		private System.Windows.Forms.NumericUpDown numDepth;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnSend;

		public FormSendDepth()
		{
			InitializeComponent();
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			float valorLectura = (float)this.numDepth.Value;
			byte[] buffer = new byte[4];
			// A DTR takes the depth as a float; a DWMT as a UInt32 count of depth ×
			// encoderFactor / wheelFactor, as FormSimulation sends it.
			switch (FormPpal.device)
			{
				case FormPpal.DEVICE_TYPE_DTR:
					buffer = BitConverter.GetBytes(valorLectura);
					break;
				case FormPpal.DEVICE_TYPE_DWMT:
					// The float product is truncated toward zero by the cast: 2.5 m with
					// encoderFactor 400 and wheelFactor 3 gives 333.33, sent as 333.
					buffer = BitConverter.GetBytes((UInt32)((valorLectura * FormPpal.encoderFactor / FormPpal.wheelFactor)));
					break;
			}
			// The value is only queued here; sending is left to FormPpal's queue.
			FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_DEPTH, buffer);
			this.Close();
		}

		private void InitializeComponent()
		{
			this.numDepth = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnSend = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numDepth)).BeginInit();
			this.SuspendLayout();
			// 
			// numDepth
			// 
			this.numDepth.DecimalPlaces = 2;
			this.numDepth.Location = new System.Drawing.Point(96, 33);
			this.numDepth.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this.numDepth.Name = "numDepth";
			this.numDepth.Size = new System.Drawing.Size(142, 26);
			this.numDepth.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(34, 35);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(54, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Depth";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(244, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(23, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "m";
			// 
			// btnSend
			// 
			this.btnSend.Location = new System.Drawing.Point(96, 80);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(142, 55);
			this.btnSend.TabIndex = 3;
			this.btnSend.Text = "Send";
			this.btnSend.UseVisualStyleBackColor = true;
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// FormSendDepth
			// 
			this.AcceptButton = this.btnSend;
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(328, 160);
			this.Controls.Add(this.btnSend);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numDepth);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSendDepth";
			this.Text = "Set Depth";
			((System.ComponentModel.ISupportInitialize)(this.numDepth)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
