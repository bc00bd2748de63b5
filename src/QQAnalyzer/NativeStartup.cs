using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace QQAnalyzer
{
	/// <summary>
	/// Starts the native copy protection stub and reports startup errors.
	/// </summary>
	internal partial class NativeStartup
	{
		/// <summary>
		/// Bytes that Startup32 hands to the native copy protection.
		/// </summary>
		private static byte _stub;
		private static byte _executive;

		[DllImport("kernel32.dll", EntryPoint = "GetModuleHandle")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static extern IntPtr GetModuleHandle(string name);

		[DllImport("user32", EntryPoint = "CallWindowProcW")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static extern IntPtr CallWindowProcW([In] ref byte bytes, IntPtr hWnd, int msg, [In, Out] ref byte wParam, IntPtr lParam);

		[Obfuscation(Feature = "<Member encryptMsil=\"false\" encryptStrings=\"false\"/>", Exclude = false)]
		internal static void Startup(bool diagnostic, bool native)
		{
			if (native)
			{
				try
				{
					StartupNative(diagnostic);
				}
				catch (SecurityException ex)
				{
					ReportError("E_FullTrust", ex);
					throw;
				}
			}
			InvokeCheckTrial();
		}

		/// <summary>
		/// Trial and licence check: an unregistered copy asks for a registration code, and goes on only when
		/// the user runs it unregistered; any other answer exits.
		/// </summary>
		private static void InvokeCheckTrial()
		{
			ProtectionHelper protectionHelper = new ProtectionHelper();

			if (!protectionHelper.IsRegistered)
			{
				using (RegisterForm registerForm = new RegisterForm(protectionHelper, RegisterForm.ShowCancel.ShowCancelAndUnregistred))
				{
					DialogResult result = registerForm.ShowDialog();

					if ((result != DialogResult.OK) && (result != DialogResult.Ignore))
					{
						Environment.Exit(0);
					}
				}
			}
		}

		[Obfuscation(Feature = "<Member encryptMsil=\"false\" encryptStrings=\"false\"/>", Exclude = false)]
		internal static bool CustomReportError(string code, Exception ex)
		{
			return false;
		}

		[Obfuscation(Feature = "<Member encryptMsil=\"false\" encryptStrings=\"false\"/>", Exclude = false)]
		internal static void ReportError(string code, Exception ex)
		{
			if (CustomReportError(code, ex))
			{
				if (Environment.UserInteractive)
				{
					Environment.Exit(1);
				}
				throw new InvalidOperationException(string.Format("Custom error reporter did not close application for code '{0}'.", code));
			}

			string message = null;
			string caption = null;

			switch (code)
			{
				case "E_FullTrust":
					message = string.Format("The assembly '{0}' requires Full Trust to run properly. Please contact the publisher for instructions on how to enable Full Trust.", Assembly.GetExecutingAssembly());
					caption = "Full Trust Required";
					break;
				case "E_x86Required":
					message = "This software was designed for use with 32-bit versions of Windows. Please contact the publisher for a compatible version.";
					caption = "32-bit Host Required";
					break;
				case "E_TamperDetected":
					message = "This software is encrypted to provide copy protection. Certain virus scanning programs may prevent the software from starting due to their heuristic analysis. \r\n\r\nPlease add this software to the white-list of the anti-virus program and restart. Contact the software publisher for additional information and compatibility";
					caption = "Possible Tampering Detected";
					break;
			}

			if (Environment.UserInteractive)
			{
				MessageBox.Show(null, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Environment.Exit(1);
			}
			throw new InvalidOperationException(message, ex);
		}

		[SecuritySafeCritical]
		[Obfuscation(Feature = "<Member encryptMsil=\"false\" encryptStrings=\"false\"/>", Exclude = false)]
		internal static void StartupNative(bool diagnostic)
		{
			IntPtr kernelHandle = GetModuleHandle("kernel32.dll");
			int moduleHandle;

			lock (typeof(object))
			{
				if (IntPtr.Size == 8)
				{
					ReportError("E_x86Required", null);
				}
				moduleHandle = Marshal.GetHINSTANCE(Assembly.GetExecutingAssembly().ManifestModule).ToInt32();

				try
				{
					if (!Startup32(kernelHandle.ToInt32(), moduleHandle))
					{
						Environment.Exit(1);
					}
				}
				catch (Exception ex)
				{
					try
					{
						if (!Startup32(kernelHandle.ToInt32(), moduleHandle))
						{
							ReportError("E_TamperDetected", ex);
						}
					}
					catch (InvalidOperationException)
					{
						throw;
					}
					catch
					{
						ReportError("E_TamperDetected", ex);
					}
				}
			}
		}

		[Obfuscation(Feature = "<Member encryptMsil=\"false\" encryptStrings=\"false\"/>", Exclude = false)]
		[SecuritySafeCritical]
		private static bool Startup32(int kernelHandle, int moduleHandle)
		{
			CallWindowProcW(ref _stub, new IntPtr(moduleHandle), kernelHandle, ref _executive, new IntPtr(0));
			return true;
		}
	}
}
