using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CSCDGUI
{
	/// <summary>
	/// Shows a text, such as the missing doc comments, in a read-only box
	/// </summary>
	internal class FormCodeViewer : System.Windows.Forms.Form
	{
		#region Enumerations
		/// <summary>
		/// How the text is shown
		/// </summary>
		public enum EMode
		{
			eCode = 0
		}
		#endregion

		#region Designer Control
		private System.Windows.Forms.TextBox textBoxCode;
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="p_strTitle">Title of the dialog</param>
		/// <param name="p_strText">Text to show</param>
		/// <param name="p_eMode">eCode shows the text in a fixed-width font</param>
		public FormCodeViewer( string p_strTitle, string p_strText, EMode p_eMode )
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();

			this.Text = p_strTitle;
			textBoxCode.Text = p_strText;
			if ( p_eMode == EMode.eCode )
			{
				textBoxCode.Font = new System.Drawing.Font( FontFamily.GenericMonospace, 9F );
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxCode = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBoxCode
			// 
			this.textBoxCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxCode.Location = new System.Drawing.Point(0, 0);
			this.textBoxCode.Multiline = true;
			this.textBoxCode.Name = "textBoxCode";
			this.textBoxCode.ReadOnly = true;
			this.textBoxCode.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxCode.Size = new System.Drawing.Size(700, 500);
			this.textBoxCode.TabIndex = 0;
			this.textBoxCode.TabStop = false;
			this.textBoxCode.WordWrap = false;
			// 
			// FormCodeViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(700, 500);
			this.Controls.Add(this.textBoxCode);
			this.MinimizeBox = false;
			this.Name = "FormCodeViewer";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
