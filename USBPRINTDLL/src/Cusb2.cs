/*
 * Opens a Windows device or port handle with kernel32 CreateFile and moves fixed byte buffers
 * through it with ReadFile and WriteFile. Every transfer uses the shared hFile field, so an OnInit
 * method must succeed before any read or write, and CloseConnection releases the handle
 * afterwards. OnInitUSB(int) builds its device path from entries under the usbprint service in the
 * registry, while OnInitLptCort(string) opens whatever name the caller passes. Reads land in
 * rd_data and writes send wr_data, so callers fill or inspect those arrays around each call.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace USBPRINTDLL
{
	public class Cusb2
	{
		private const uint GENERIC_READ = 2147483648u;

		private const uint GENERIC_WRITE = 1073741824u;

		private const uint OPEN_EXISTING = 3u;

		private const int INVALID_HANDLE_VALUE = -1;

		private const int USB_WRITENUM = 64;

		private const int USB_READNUM = 64;

		/// <summary>
		/// Set by each OnInit method, used by every read, write and close, and reset to zero by
		/// CloseConnection.
		/// </summary>
		private IntPtr hFile;

		/// <summary>
		/// Reads always request 64 bytes, so any array assigned through rd_data must hold at least
		/// that many.
		/// </summary>
		private byte[] m_rd_data = new byte[USB_READNUM];

		private byte[] m_wr_data = new byte[USB_WRITENUM];

		[DllImport("kernel32.dll", EntryPoint = "CreateFile")]
		private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		[DllImport("Kernel32.dll", EntryPoint = "ReadFile")]
		private static extern bool ReadFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToRead, ref uint lpNumberOfBytesRead, IntPtr lpOverlapped);

		[DllImport("Kernel32.dll", EntryPoint = "WriteFile")]
		private static extern bool WriteFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, ref uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

		[DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
		private static extern bool CloseHandle(IntPtr hObject);

		public byte[] rd_data
		{
			get
			{
				return m_rd_data;
			}
			set
			{
				m_rd_data = value;
			}
		}

		public byte[] wr_data
		{
			get
			{
				return m_wr_data;
			}
			set
			{
				m_wr_data = value;
			}
		}

		public bool OnInitUSB(int i)
		{
			try
			{
				RegistryKey myComputer = Registry.LocalMachine;
				// The keys are only read, so no administrator rights are needed; a missing key makes
				// this return false.
				RegistryKey systemKey = myComputer.OpenSubKey("SYSTEM");
				RegistryKey selectKey = systemKey.OpenSubKey("Select");
				// The Current value picks the active control set; for example, 1 gives
				// ControlSet001.
				string strControlSet = "ControlSet00" + selectKey.GetValue("Current").ToString();
				RegistryKey enumKey = systemKey.OpenSubKey(strControlSet + "\\Services\\usbprint\\Enum");
				// Count gives the number of entries, which are named 0, 1 and so on; with Count 2,
				// entry "1" (the last) is used.
				int intCount = int.Parse(enumKey.GetValue("Count").ToString());
				string strKeyValue = enumKey.GetValue(System.Convert.ToString(intCount - 1)).ToString();
				enumKey.Close();
				selectKey.Close();
				systemKey.Close();
				// Removing the prefix leaves only the instance part, which is then placed into the
				// device interface path.
				string strVidPid = strKeyValue.Replace("USB\\Vid_067b&Pid_2305\\", "");
				string strPath = "\\\\?\\USB#Vid_067b&Pid_2305#" + strVidPid + "#{a5dcbf10-6530-11d2-901f-00c04fb951ed}";
				hFile = IntPtr.Zero;
				// Share mode 0 gives exclusive access, and OPEN_EXISTING requires the device to be
				// present already.
				hFile = CreateFile(strPath, GENERIC_READ | GENERIC_WRITE, 0u, IntPtr.Zero, OPEN_EXISTING, 0u, IntPtr.Zero);
				return hFile.ToInt32() != INVALID_HANDLE_VALUE;
			}
			catch
			{
				return false;
			}
		}

		public bool OnInitUSB()
		{
			hFile = IntPtr.Zero;
			string devicePath = "在这里写上你的设备的地址";
			hFile = CreateFile(devicePath, GENERIC_READ | GENERIC_WRITE, 0u, IntPtr.Zero, OPEN_EXISTING, 0u, IntPtr.Zero);
			// CreateFile returns INVALID_HANDLE_VALUE when the open fails.
			return hFile.ToInt32() != INVALID_HANDLE_VALUE;
		}

		public bool OnInitLptCort(string PortName)
		{
			try
			{
				hFile = IntPtr.Zero;
				hFile = CreateFile(PortName, GENERIC_READ | GENERIC_WRITE, 0u, IntPtr.Zero, OPEN_EXISTING, 0u, IntPtr.Zero);
				return hFile.ToInt32() != INVALID_HANDLE_VALUE;
			}
			catch
			{
				return false;
			}
		}

		public bool OnInitLptCort()
		{
			hFile = IntPtr.Zero;
			string devicePath = "在这里写上你的设备的地址";
			hFile = CreateFile(devicePath, GENERIC_READ | GENERIC_WRITE, 0u, IntPtr.Zero, OPEN_EXISTING, 0u, IntPtr.Zero);
			return hFile.ToInt32() != INVALID_HANDLE_VALUE;
		}

		public bool USBDataRead()
		{
			uint nBytesRead = 0u;
			// Only the success flag is returned and the received byte count is dropped;
			// USBDataRead2 returns the count instead.
			return ReadFile(hFile, m_rd_data, USB_READNUM, ref nBytesRead, IntPtr.Zero);
		}

		public uint USBDataRead2()
		{
			uint nBytesRead = 0u;
			bool readResult = ReadFile(hFile, m_rd_data, USB_READNUM, ref nBytesRead, IntPtr.Zero);
			if (readResult)
			{
				return nBytesRead;
			}
			// A failed read and a successful zero-byte read both give 0.
			return 0u;
		}

		public bool USBDataWrite()
		{
			uint nBytesWrite = 0u;
			// All 64 bytes of wr_data are sent, whatever the caller filled in.
			return WriteFile(hFile, m_wr_data, USB_WRITENUM, ref nBytesWrite, IntPtr.Zero);
		}

		public byte[] imageToByteArray(Image imageIn)
		{
			MemoryStream ms = new MemoryStream();
			// Encodes the image as GIF bytes; this does not touch hFile.
			imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
			return ms.ToArray();
		}

		public bool USBDataWrite(int count)
		{
			uint nBytesWrite = 0u;
			// count goes to WriteFile unchanged, so it should lie between 0 and the length of
			// wr_data.
			return WriteFile(hFile, m_wr_data, (uint)count, ref nBytesWrite, IntPtr.Zero);
		}

		public void CloseConnection()
		{
			// Skips handles whose open failed; after closing, zero is stored in place of the
			// released value.
			if (hFile.ToInt32() != INVALID_HANDLE_VALUE)
			{
				CloseHandle(hFile);
				hFile = IntPtr.Zero;
			}
		}
	}
}
