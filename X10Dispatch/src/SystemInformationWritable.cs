using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace X10Dispatch 
{
	/// <summary>
	/// Special wrapper around <see cref="SystemInformation"/> class. This class allows
	/// setting a desktop size, where the current one is read-only.
	/// </summary>
	internal class SystemInformationWritable
	{
		#region Private constructor
		
		/// <summary>
		/// Keep anybody from making an instance of this class.
		/// </summary>
		private SystemInformationWritable()
		{}	
		#endregion

		#region Static methods and constants

		private const uint SPI_SETWORKAREA = 0x2F;
		private const uint SPI_GETWORKAREA = 0x30;

		[DllImport("user32.dll", EntryPoint="SystemParametersInfo", CharSet=CharSet.Auto)]
		private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

		private const uint SPIF_SENDCHANGE = 0x02;

		/// <summary>
		/// Represents <see cref="Rectangle"/> structure that can be passed to unmanaged functions.
		/// </summary>
		private struct RECT
		{
			/// <summary>
			/// Field order must stay left, top, right, bottom, because the struct is copied byte
			/// for byte into unmanaged memory in that layout.
			/// </summary>
			public int left,top,right,bottom;

			/// <summary>
			/// Parameters take top before left, unlike the field order, so callers must pass top
			/// first.
			/// </summary>
			public RECT(int top_, int left_, int right_, int bottom_)
			{
				top = top_;
				left = left_;
				right = right_;
				bottom = bottom_;
			}

			public static RECT FromXYWH(int x_, int y_, int width_, int height_)
			{
				return new RECT(y_,x_,x_+width_,y_+height_);
			}

			public Size Size 
			{
				get
				{
					// Built from edges, not sizes: left 10 and right 110 give a width of 100.
					return new Size(right-left,bottom-top);
				}
			}
		}
		
		/// <summary>
		/// Represents working area (screen space).
		/// </summary>
		public static Rectangle WorkingArea 
		{
			get 
			{
				RECT rect = new RECT(); 
	
				// This is an unmanaged buffer for the call, and it is freed once the result is
				// read back.
				IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(rect));

				Marshal.StructureToPtr(rect, p, false);

				// Where user32 has no SystemParametersInfo (Mono), the screen's work area is
				// the answer.
				try
				{
					SystemParametersInfo(SPI_GETWORKAREA,0,p,SPIF_SENDCHANGE);
				}
				catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
				{
					Marshal.FreeCoTaskMem(p);
					return System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
				}

				rect = (RECT)Marshal.PtrToStructure(p, typeof(RECT));
				Marshal.FreeCoTaskMem(p);

				return new Rectangle(rect.left,rect.top,rect.Size.Width,rect.Size.Height);
			}
			set 
			{
				// Rectangle.Right and Bottom are already edges (Left plus Width), so they map
				// straight onto the struct.
				RECT rect = new RECT(value.Top,value.Left,value.Right,value.Bottom);

				IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(rect));

				Marshal.StructureToPtr(rect, p, false);

				// Without the call (Mono) the work area stays as it is.
				try
				{
					SystemParametersInfo(SPI_SETWORKAREA,0,p,SPIF_SENDCHANGE);
				}
				catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException) { }
				Marshal.FreeCoTaskMem(p);
			}
		}
		#endregion
	}
}
