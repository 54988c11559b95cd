/*
 * Hosts one Shockwave Flash ActiveX control, restored from the form's OcxState resource, in a
 * small window; MainForm.GetFlashVersion creates one only to read the installed player's version
 * and then disposes it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MotorController
{
	public class FormFlash : Form
	{
		private System.ComponentModel.IContainer components;

		public FormFlash()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		public AxShockwaveFlashObjects.AxShockwaveFlash Flash;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFlash));
			this.Flash = new AxShockwaveFlashObjects.AxShockwaveFlash();
			((System.ComponentModel.ISupportInitialize)(this.Flash)).BeginInit();
			this.SuspendLayout();
			// 
			// Flash
			// 
			this.Flash.Enabled = true;
			this.Flash.Location = new System.Drawing.Point(3, 3);
			this.Flash.Name = "Flash";
			this.Flash.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("Flash.OcxState")));
			this.Flash.Size = new System.Drawing.Size(192, 192);
			this.Flash.TabIndex = 0;
			// 
			// FormFlash
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 272);
			this.Controls.Add(this.Flash);
			this.Name = "FormFlash";
			this.Text = "TestFlash";
			((System.ComponentModel.ISupportInitialize)(this.Flash)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
