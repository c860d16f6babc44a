using System;
using System.Runtime.InteropServices;
using RalnoTo.UserService;

namespace RalnoTo
{
	// ISdkUserItem is declared in ISdkUserItem.cs; this second declaration stays out of the build.
#if false
	/// <summary>
	/// Public interface for SdkUserItem
	/// </summary>
	[Guid("46E5A3CE-3E79-42da-8B68-26BFBF7773E6")]
	public interface ISdkUserItem
	{
		/// <summary>
		///  Gets the Guid ID of this UserItem instance
		/// </summary>
		[DispId(101)]
		String ID { get; }

		/// <summary>
		///  Gets the Name of this UserItem instance
		/// </summary>
		[DispId(102)]
		String Name { get; }

		/// <summary>
		///  Gets the Profile Name of this UserItem instance
		/// </summary>
		[DispId(103)]
		String ProfileName { get; }

		/// <summary>
		///  Gets the Job Title of this UserItem instance
		/// </summary>
		[DispId(104)]
		String JobTitle { get; }

		/// <summary>
		///  Gets the Organisation name of this UserItem instance
		/// </summary>
		[DispId(105)]
		String Organisation { get; }

		/// <summary>
		///  Gets the Timestamp of this UserItem instance, i.e. the last modified date of the user
		/// </summary>
		[DispId(106)]
		DateTime TimeStamp { get; }

		/// <summary>
		///  Gets a string that holds an XML representation of this UserItem
		/// </summary>
		[DispId(107)]
		string XML { get; }
	}
#endif

	/// <summary>
	/// Provides a managed wrapper for user management information of UserItems within IxveZo
	/// </summary>
	[Guid("46E5A3CE-3E79-42da-8B68-26BFBF7773E6")]
	[ProgId("RalnoTo.ComSdkUserItem")]
	[ClassInterface(ClassInterfaceType.None)]
	public class ComSdkUserItem : ISdkUserItem
	{
		private UserItem _info;
		/// <summary>
		/// Create a new instance of the ComSdkUserItem.
		/// </summary>
		public ComSdkUserItem()
		{
			_info = new UserItem();
		}

		/// <summary>
		/// Create a new instance of the ComSdkUserItem based on the provided UserItem object.
		/// </summary>
		/// <param name="info">An instance of the RalnoTo.UserService.UserItem class to use as the basis for this instance.</param>
		public ComSdkUserItem(UserItem info)
		{
			if (_info == null)
			{
				_info = new UserItem();
			}

			_info = info;
		}

		/// <summary>
		///  Gets the Guid ID of this UserItem instance as a string
		/// </summary>
		public string ID { get { return _info.ID.ToString(); } }

		/// <summary>
		///  Gets the Name of this UserItem instance
		/// </summary>
		public string Name { get { return _info.Name; } }

		/// <summary>
		///  Gets the Profile Name of this UserItem instance
		/// </summary>
		public string ProfileName { get { return _info.ProfileName; } }

		/// <summary>
		///  Gets the Job Title of this UserItem instance
		/// </summary>
		public string JobTitle { get { return _info.JobTitle; } }

		/// <summary>
		///  Gets the Organisation name of this UserItem instance
		/// </summary>
		public string Organisation { get { return _info.Organisation; } }

		/// <summary>
		///  Gets the Timestamp of this UserItem instance, i.e. the last modified date of the user
		/// </summary>
		public DateTime TimeStamp { get { return _info.TimeStamp; } }

		/// <summary>
		///  Gets a string that holds an XML representation of this UserItem
		/// </summary>
		public string XML { get { return _info == null ? "null" : SdkUser.UserItemToXML(_info); } }
	}
}
