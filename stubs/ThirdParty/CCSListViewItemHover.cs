// Stand-in for the third-party hover list view of CSCD's main window: a ListView that raises
// ItemHover when the mouse pointer rests on a cell. Written from its callers in FormMain.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ThirdParty
{
	/// <summary>
	/// A ListView that raises ItemHover when the mouse pointer rests on a cell
	/// </summary>
	public class CCSListViewItemHover : System.Windows.Forms.ListView
	{
		#region Events
		/// <summary>
		/// Handler of the ItemHover event
		/// </summary>
		public delegate void ItemHoverEventHandler( object sender, ItemHoverEventArgs e );

		/// <summary>
		/// Row and column of the cell under the mouse pointer
		/// </summary>
		public class ItemHoverEventArgs : EventArgs
		{
			private int m_iItem;
			private int m_iSubItem;

			public ItemHoverEventArgs( int p_iItem, int p_iSubItem )
			{
				m_iItem = p_iItem;
				m_iSubItem = p_iSubItem;
			}

			/// <summary>Index of the row</summary>
			public int Item
			{
				get { return m_iItem; }
			}

			/// <summary>Index of the sub-item of the column under the pointer</summary>
			public int SubItem
			{
				get { return m_iSubItem; }
			}
		}

		/// <summary>
		/// Raised when the mouse pointer rests on a cell
		/// </summary>
		public event ItemHoverEventHandler ItemHover;
		#endregion

		#region Constructor
		public CCSListViewItemHover()
		{
			m_oTimerHover.Interval = SystemInformation.MouseHoverTime;
			m_oTimerHover.Tick += new EventHandler( TimerHover_Tick );
		}
		#endregion

		#region Eventhandling
		/// <summary>
		/// Every move starts the wait for the pointer to rest again
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );
			if ( e.Location != m_ptMouse )
			{
				m_ptMouse = e.Location;
				m_oTimerHover.Stop();
				m_oTimerHover.Start();
			}
		}

		protected override void OnMouseLeave( EventArgs e )
		{
			base.OnMouseLeave( e );
			m_oTimerHover.Stop();
		}

		/// <summary>
		/// The pointer has rested: the cell under it is handed to ItemHover
		/// </summary>
		private void TimerHover_Tick( object sender, EventArgs e )
		{
			m_oTimerHover.Stop();
			ListViewItem oItem = GetItemAt( m_ptMouse.X, m_ptMouse.Y );
			if ( oItem != null && ItemHover != null )
			{
				ItemHover( this, new ItemHoverEventArgs( oItem.Index, GetSubItemIndex( oItem, m_ptMouse.X ) ) );
			}
		}
		#endregion

		#region Private helper functions
		/// <summary>
		/// Index of the column under the x position, walking the columns from the row's left edge
		/// in the order they are shown
		/// </summary>
		private int GetSubItemIndex( ListViewItem p_oItem, int p_iX )
		{
			ColumnHeader[] aoColumns = new ColumnHeader[ Columns.Count ];
			int iLeft = p_oItem.Bounds.Left;

			foreach ( ColumnHeader oColumn in Columns )
			{
				aoColumns[ oColumn.DisplayIndex ] = oColumn;
			}
			foreach ( ColumnHeader oColumn in aoColumns )
			{
				iLeft += oColumn.Width;
				if ( p_iX < iLeft )
				{
					return oColumn.Index;
				}
			}
			return 0;
		}
		#endregion

		#region Private members
		private Timer m_oTimerHover = new Timer();
		private Point m_ptMouse = Point.Empty;
		#endregion
	}
}
