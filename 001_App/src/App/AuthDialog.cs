using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace App
{
	/// <summary>
	/// Modal dialog that hosts a WebView2 embedded browser, navigates to a start URL
	/// and closes itself when a navigation lands on a URI accepted by the caller's
	/// predicate, when a navigation returns one of the given status codes, or when
	/// the user has been inactive for the timeout period.
	/// </summary>
	internal sealed class AuthDialog : Form
	{
		private readonly string m_startUrl;
		private readonly Func<Uri, bool> m_isSuccess;
		private readonly HashSet<int> m_closeStatusCodes;
		private readonly System.Windows.Forms.Timer m_timeoutTimer;
		private readonly WebView2 m_webView;

		private System.ComponentModel.IContainer components = null;

		public AuthDialog(
			string startUrl,
			Func<Uri, bool> isSuccess,
			IEnumerable<int> closeStatusCodes = null,
			string title = null,
			int timeoutSeconds = 120)
		{
			InitializeComponent();

			m_startUrl = startUrl;
			m_isSuccess = isSuccess;
			// Null means no status code closes the dialog; duplicates collapse.
			m_closeStatusCodes = closeStatusCodes == null
				? new HashSet<int>()
				: new HashSet<int>(closeStatusCodes);

			m_webView = new WebView2
			{
				Dock = DockStyle.Fill
			};
			Controls.Add(m_webView);

			Load += OnFormLoad;
			m_timeoutTimer = new System.Windows.Forms.Timer
			{
				Interval = timeoutSeconds * 1000
			};
			m_timeoutTimer.Tick += OnTimeoutTick;

			Text = string.IsNullOrEmpty(title) ? "Sign in" : title;

			// Reset the inactivity timeout on mouse and key activity, both on the
			// form and on the embedded WebView2 control.
			MouseDown += OnUserActivity;
			KeyDown += OnUserActivity;
			MouseMove += OnUserActivity;
			m_webView.MouseDown += OnUserActivity;
			m_webView.KeyDown += OnUserActivity;
			m_webView.MouseMove += OnUserActivity;
		}

		/// <summary>Reset the activity-based timeout. Called on every user
		/// interaction (mouse, keyboard) detected on the form or on the
		/// embedded WebView2 control.</summary>
		private void OnUserActivity(object sender, EventArgs e)
		{
			// Stop then Start restarts the countdown at the full interval rather than continuing
			// it.
			m_timeoutTimer.Stop();
			m_timeoutTimer.Start();
		}

		private async void OnFormLoad(object sender, EventArgs e)
		{
			string browserVersion = null;
			try
			{
				// Any exception is treated like a missing runtime and falls through to the
				// download prompt.
				browserVersion = CoreWebView2Environment.GetAvailableBrowserVersionString();
			}
			catch
			{
			}

			if (string.IsNullOrEmpty(browserVersion))
			{
				DialogResult res = MessageBox.Show(
					"The embedded login window couldn't start. This usually means the " +
					"Microsoft Edge WebView2 runtime isn't installed on this machine.\n\n" +
					"Click OK to open the download page in your browser, then close this " +
					"dialog and try again. (Cancel returns control to the app.)",
					"360Sync - WebView2 runtime required",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Information);

				if (res == DialogResult.OK)
				{
					try
					{
						System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo
						{
							FileName = "https://developer.microsoft.com/microsoft-edge/webview2/",
							UseShellExecute = true
						};
						System.Diagnostics.Process.Start(psi);
					}
					catch
					{
						// user's default browser may not handle the URL for some reason;
						// not worth showing a second error
					}
				}

				Close();
				return;
			}

			// Subscribe before awaiting initialization so the completion event, which starts the
			// first navigation, cannot be missed.
			m_webView.CoreWebView2InitializationCompleted += OnInitializationCompleted;
			await m_webView.EnsureCoreWebView2Async();
			m_webView.NavigationCompleted += OnNavigationCompleted;
			// The idle countdown starts only once the runtime is ready, so time spent on the
			// missing-runtime prompt or during startup is never counted.
			m_timeoutTimer.Start();
		}

		private async void OnInitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
		{
			if (e.IsSuccess)
			{
				// Page content does not raise control input events, so the page reports
				// key and mouse activity back through a web message.
				m_webView.CoreWebView2.WebMessageReceived += OnUserActivity;
				await m_webView.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(
					"['keydown','mousedown'].forEach(function(t){window.addEventListener(t,function(){window.chrome.webview.postMessage('');},true);});");
				m_webView.CoreWebView2.Navigate(m_startUrl);
				return;
			}

			MessageBox.Show(
				"The embedded login window could not be initialized.",
				"360Sync - sign in",
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
			Close();
		}

		private void OnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
		{
			// Status codes are checked before the success predicate, so a listed code closes the
			// dialog even when the URI would also count as success.
			if (m_closeStatusCodes.Contains(e.HttpStatusCode))
			{
				Close();
				return;
			}

			Uri currentUri = m_webView.Source;

			// Only close when the landed URL satisfies the caller's definition
			// of "logged in".
			if (m_isSuccess(currentUri))
			{
				Close();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			Activate();
			// Toggling TopMost raises the window above others without leaving it pinned on top.
			TopMost = true;
			TopMost = false;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			m_timeoutTimer?.Dispose();
			m_webView?.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(1000, 700);
			Icon = Properties.Resources.mainico;
			Name = "LoginWebForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "360Sync";
			WindowState = FormWindowState.Maximized;

			ResumeLayout(false);
		}

		#endregion
		private void OnTimeoutTick(object sender, EventArgs e)
		{
			Close();
		}
	}
}
