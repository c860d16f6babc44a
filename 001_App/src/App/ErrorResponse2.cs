/*
 * Holds an error reply as three strings, Message, Details and ErrorCode, each a plain accessor
 * over its own private field.
 */
using Newtonsoft.Json;

namespace App
{
	internal sealed class ErrorResponse2
	{
		private string _Message;
		private string _Details;
		private string _ErrorCode;

		public string Message
		{
			get
			{
				return _Message;
			}
			set
			{
				_Message = value;
			}
		}
		public string Details
		{
			get
			{
				return _Details;
			}
			set
			{
				_Details = value;
			}
		}
		public string ErrorCode
		{
			get
			{
				return _ErrorCode;
			}
			set
			{
				_ErrorCode = value;
			}
		}
	}
}
