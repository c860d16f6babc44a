/*
 * Defines two exception types: one for a canceled operation, carrying an optional numeric cancel
 * code, and one for invalid data, whose message puts a fixed header before a description. Its
 * static CheckData checks a value and converts it to a requested type, raising that invalid-data
 * exception on any failure.
 */
using System;

namespace WelvaVia.Exceptions
{
	[Serializable]
	class UserCanceledException : Exception
	{
		public int CancelCode { get; }

		public UserCanceledException() : base("User canceled operation.") { }

		/// <summary>
		/// Chains to the parameterless constructor so the message is the same; that constructor
		/// leaves CancelCode at 0.
		/// </summary>
		public UserCanceledException(int cancelCode) : this() => CancelCode = cancelCode;
	}

	[Serializable]
	class InvalidDataException : Exception
	{
		public InvalidDataException(string message) : base($"Invalid data was provided:{Environment.NewLine}{message}") { }

		/// <summary>
		/// Null becomes an empty string, so null and strings rejected by Text.IsNullOrEmpty both
		/// fail. Any exception from parsing or conversion becomes an InvalidDataException carrying
		/// only valueDescription.
		/// </summary>
		public static T CheckData<T>(object valueToCheck, string valueDescription)
		{
			valueToCheck = valueToCheck ?? "";
			try
			{
				var valueString = valueToCheck.ToString();
				if (Text.IsNullOrEmpty(valueString)) throw new Exception();

				// Parse runs on the string form first, so "12a" with T = int throws
				// FormatException and is rethrown as InvalidDataException.
				switch (typeof(T))
				{
					case var type when type == typeof(string):
						break;
					case var type when type == typeof(int):
						int.Parse(valueString);
						break;
					case var type when type == typeof(long):
						long.Parse(valueString);
						break;
					case var type when type == typeof(short):
						short.Parse(valueString);
						break;
					case var type when type == typeof(decimal):
						decimal.Parse(valueString);
						break;
					case var type when type == typeof(double):
						double.Parse(valueString);
						break;
					case var type when type == typeof(float):
						float.Parse(valueString);
						break;
					case var type when type == typeof(bool):
						bool.Parse(valueString);
						break;
				}

				// For target types not listed in the switch, this conversion is the only check.
				return (T)Convert.ChangeType(valueToCheck, typeof(T));
			}
			catch (Exception) { throw new InvalidDataException(valueDescription); }
		}
	}
}
