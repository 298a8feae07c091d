namespace depthMonitorPC
{
	/// <summary>
	/// Modal question with two answers; the button pressed leaves DialogResult.Yes or
	/// DialogResult.No, which the caller reads after ShowDialog.
	/// </summary>
	public class FormMessageBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMensaje;
		private System.Windows.Forms.Button btnSi;
		private System.Windows.Forms.Button btnNo;

		public FormMessageBox(string mensaje, string textoSi, string textoNo, float fontSize)
		{
			// Must run first: the label and buttons set below are created only inside
			// InitializeComponent.
			InitializeComponent();
			this.lblMensaje.Text = mensaje;
			this.lblMensaje.Font = new System.Drawing.Font("Roboto", fontSize);
			this.btnSi.Text = textoSi;
			this.btnNo.Text = textoNo;
		}

		/// <summary>
		/// Enter answers Yes and Escape answers No, through AcceptButton and CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMensaje = new System.Windows.Forms.Label();
			this.btnSi = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMensaje
			// 
			this.lblMensaje.Location = new System.Drawing.Point(12, 9);
			this.lblMensaje.Name = "lblMensaje";
			this.lblMensaje.Size = new System.Drawing.Size(536, 150);
			this.lblMensaje.TabIndex = 0;
			this.lblMensaje.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnSi
			// 
			this.btnSi.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnSi.Location = new System.Drawing.Point(150, 170);
			this.btnSi.Name = "btnSi";
			this.btnSi.Size = new System.Drawing.Size(120, 50);
			this.btnSi.TabIndex = 1;
			this.btnSi.UseVisualStyleBackColor = true;
			// 
			// btnNo
			// 
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.Location = new System.Drawing.Point(290, 170);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(120, 50);
			this.btnNo.TabIndex = 2;
			this.btnNo.UseVisualStyleBackColor = true;
			// 
			// FormMessageBox
			// 
			this.AcceptButton = this.btnSi;
			this.CancelButton = this.btnNo;
			this.ClientSize = new System.Drawing.Size(560, 235);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnSi);
			this.Controls.Add(this.lblMensaje);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMessageBox";
			this.ShowInTaskbar = false;
			this.Text = "DepthMonitorPC";
			this.ResumeLayout(false);
		}
	}
}
