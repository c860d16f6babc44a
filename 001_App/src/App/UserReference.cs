/*
 * Identifies a user by two strings, Id and TidUuid, held in plain fields.
 */
namespace App
{
	internal sealed class UserReference
	{
		private string _Id;
		private string _TidUuid;
		public string Id
		{
			get
			{
				return _Id;
			}
			set
			{
				_Id = value;
			}
		}
		public string TidUuid
		{
			get
			{
				return _TidUuid;
			}
			set
			{
				_TidUuid = value;
			}
		}
	}
}
