/*
 * Event data carrying a URL, frame, status code and a settable cancel flag.
 */
using System;

namespace App
{
	internal sealed class StatusChangedArgs : EventArgs
	{
		public string Url { get; set; }

		public string Frame { get; set; }

		public int StatusCode { get; set; }

		public bool Cancel { get; set; }
	}
}
