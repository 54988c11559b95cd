/*
 * Message filter that swallows right-button mouse messages and the Application-key press for a
 * registered set of window handles, passing everything else through. The constructor registers the
 * first handle; others can be added or removed later, and adding a duplicate has no effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MotorController
{
	public class RightButtonMessageFilter : IMessageFilter
	{
		public const int WM_LBUTTONDOWN = 0x201;
		public const int WM_LBUTTONUP = 0x202;
		public const int WM_LBUTTONDBLCLK = 0x203;
		public const int WM_RBUTTONDOWN = 0x204;
		public const int WM_RBUTTONUP = 0x205;
		public const int WM_RBUTTONDBLCLK = 0x206;
		public const int WM_KEYDOWN = 0x0100;
		private List<IntPtr> listaControlliDaFiltrare = new List<IntPtr>();
		public const int APPLICATIONKEY_CODE = 93;
		public RightButtonMessageFilter(IntPtr flashHandle)
		{
			this.addHandleToFilter(flashHandle);
		}
		public void addHandleToFilter(IntPtr controlToFilter)
		{
			if (!listaControlliDaFiltrare.Contains(controlToFilter)) listaControlliDaFiltrare.Add(controlToFilter);
		}
		public void removeHandleToFilter(IntPtr controlToFilter)
		{
			if (listaControlliDaFiltrare.Contains(controlToFilter)) listaControlliDaFiltrare.Remove(controlToFilter);
		}
		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			try
			{
				if (!listaControlliDaFiltrare.Contains(m.HWnd)) return false;

				// The right-button messages are consecutive (0x204 to 0x206), so one range check
				// covers down, up and double-click; returning true keeps the message from being
				// dispatched.
				if (m.Msg >= WM_RBUTTONDOWN && m.Msg <= WM_RBUTTONDBLCLK) return true;
				else if (m.Msg == WM_KEYDOWN && ((int)m.WParam) == APPLICATIONKEY_CODE) return true;
				else return false;

			}
			catch
			{
				// If the check throws, the message is let through unfiltered.
				return false;
			}


		}
		public delegate void DelegateRestart();

	}
}
