// Stand-in for CSCD's licence component (the licence centre and its key dialog). It keeps the
// date of the first start and runs the trial from it; it accepts no key, so the licence always
// stays a trial.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace License
{
	/// <summary>
	/// Settings of the licence component
	/// </summary>
	public class CConfigBase
	{
		/// <summary>
		/// Kinds of licence
		/// </summary>
		public enum ELicenseType
		{
			eTrial = 0,
			eFull = 1
		}
	}

	/// <summary>
	/// Keeps the trial: the first start, the expiry date and the licence key dialog
	/// </summary>
	public class CLicenseCenter
	{
		#region Constants
		private const string mc_strRegistryRoot = @"Software\CSCD\License\";
		private const string mc_strRegFirstStart = "FirstStart";
		private const string mc_strDateFormat = "yyyy-MM-dd";
		private const int mc_iTrialDays = 30;
		#endregion

		#region Constructor
		/// <summary>
		/// Reads the date of the first start; on the very first start today is kept as that date
		/// </summary>
		public CLicenseCenter()
		{
			Microsoft.Win32.RegistryKey RootKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( mc_strRegistryRoot );
			object oValue = RootKey.GetValue( mc_strRegFirstStart );

			if ( oValue == null )
			{
				m_dtFirstStart = DateTime.Today;
				RootKey.SetValue( mc_strRegFirstStart, m_dtFirstStart.ToString( mc_strDateFormat, CultureInfo.InvariantCulture ) );
			}
			else
			{
				m_dtFirstStart = DateTime.ParseExact( oValue.ToString(), mc_strDateFormat, CultureInfo.InvariantCulture );
			}
			RootKey.Close();
		}
		#endregion

		#region Public members
		/// <summary>
		/// The trial has begun with the first start
		/// </summary>
		public bool CheckWithTrial()
		{
			return true;
		}

		/// <summary>
		/// End of the trial
		/// </summary>
		public DateTime Expiration
		{
			get { return m_dtFirstStart.AddDays( mc_iTrialDays ); }
		}

		/// <summary>
		/// Always a trial: this stand-in accepts no key
		/// </summary>
		public CConfigBase.ELicenseType LicenseType
		{
			get { return CConfigBase.ELicenseType.eTrial; }
		}

		/// <summary>
		/// Shows the licence key dialog until it is cancelled; no key is accepted
		/// </summary>
		public void ShowLicencseForm( IWin32Window p_oOwner )
		{
			Form frmLicense = new Form();
			Label labelKey = new Label();
			TextBox textBoxKey = new TextBox();
			Button buttonOk = new Button();
			Button buttonCancel = new Button();

			labelKey.Text = "License key:";
			labelKey.SetBounds( 8, 12, 80, 20 );
			textBoxKey.SetBounds( 90, 10, 250, 20 );
			buttonOk.Text = "OK";
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.SetBounds( 184, 44, 75, 24 );
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds( 265, 44, 75, 24 );
			frmLicense.Text = "Enter License";
			frmLicense.ClientSize = new Size( 350, 76 );
			frmLicense.FormBorderStyle = FormBorderStyle.FixedDialog;
			frmLicense.MaximizeBox = false;
			frmLicense.MinimizeBox = false;
			frmLicense.ShowInTaskbar = false;
			frmLicense.StartPosition = FormStartPosition.CenterParent;
			frmLicense.AcceptButton = buttonOk;
			frmLicense.CancelButton = buttonCancel;
			frmLicense.Controls.AddRange( new Control[] { labelKey, textBoxKey, buttonOk, buttonCancel } );

			while ( frmLicense.ShowDialog( p_oOwner ) == DialogResult.OK )
			{
				MessageBox.Show( p_oOwner, "The license key is not valid.", "License", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			frmLicense.Dispose();
		}
		#endregion

		#region Private members
		private DateTime m_dtFirstStart;
		#endregion
	}
}
