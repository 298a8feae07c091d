using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace depthMonitorPC
{
	/// <summary>
	/// Shows and sets the output folder: the registry value Output that crearNuevoArchivo and the
	/// tension chart's Save read.
	/// </summary>
	public class FormSetOutputPath : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnSave;
		/// <summary>
		/// The key includes SoftwareVersion, so each version keeps its own Output value and a new
		/// version starts from the default folder.
		/// </summary>
		private string registryPath = "SOFTWARE\\Gartato Technologies\\DepthMonitorPC V" + FormPpal.SoftwareVersion + "\\Program Folders";

		public FormSetOutputPath()
		{
			InitializeComponent();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath))
			{
				// The key is null until the first save, so the default folder is shown.
				object output = key?.GetValue("Output");
				// Without a saved folder, the one crearNuevoArchivo falls back to is shown.
				this.txtPath.Text = output != null ? output.ToString() : Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Gartato Technologies\\DepthMonitor\\";
			}
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				// The dialog opens at the current text, including an unsaved edit.
				dialog.SelectedPath = this.txtPath.Text;
				if (dialog.ShowDialog() == DialogResult.OK)
					this.txtPath.Text = dialog.SelectedPath;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// CreateSubKey opens the key writable, creating it on first save; DeleteValue with
			// false ignores an absent value.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath))
			{
				// An emptied path goes back to the default folder.
				if (this.txtPath.Text.Trim() == "")
					key.DeleteValue("Output", false);
				else
					key.SetValue("Output", this.txtPath.Text.Trim());
			}
			this.Close();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(98, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Output Path";
			// 
			// txtPath
			// 
			this.txtPath.Location = new System.Drawing.Point(24, 50);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(430, 26);
			this.txtPath.TabIndex = 1;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(466, 46);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(100, 34);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(466, 100);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(100, 40);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// FormSetOutputPath
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(590, 160);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtPath);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSetOutputPath";
			this.Text = "Set Output Path";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
