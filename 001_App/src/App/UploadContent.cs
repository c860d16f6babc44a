/*
 * Holds one content entry of an UploadJob: format, type, URL, status and path template as strings,
 * plus a size and two flags. Each property only reads or writes its private field, with no checks.
 */
using System;

namespace App
{
	internal sealed class UploadContent
	{
		private string _Format;
		private bool _Fileset;
		private bool _Multipart;
		private long _Size;
		private string _Type;
		private string _Url;
		private string _Status;
		private string _PathTemplate;

		public string Format
		{
			get
			{
				return _Format;
			}
			set
			{
				_Format = value;
			}
		}
		/// <summary>
		/// Fileset and Multipart read false, and Size reads zero, until they are set.
		/// </summary>
		public bool Fileset
		{
			get
			{
				return _Fileset;
			}
			set
			{
				_Fileset = value;
			}
		}
		public bool Multipart
		{
			get
			{
				return _Multipart;
			}
			set
			{
				_Multipart = value;
			}
		}
		public long Size
		{
			get
			{
				return _Size;
			}
			set
			{
				_Size = value;
			}
		}
		public string Type
		{
			get
			{
				return _Type;
			}
			set
			{
				_Type = value;
			}
		}
		public string Url
		{
			get
			{
				return _Url;
			}
			set
			{
				_Url = value;
			}
		}
		public string Status
		{
			get
			{
				return _Status;
			}
			set
			{
				_Status = value;
			}
		}
		public string PathTemplate
		{
			get
			{
				return _PathTemplate;
			}
			set
			{
				_PathTemplate = value;
			}
		}
	}
}
