/*
 * Records the state of one upload: identifiers for the job, its parent, project, file and version,
 * a status string, timestamps, the creating user and an error reason. Its Contents list ties it to
 * UploadContent entries, and CreatedBy ties it to a UserReference. Every property is a plain
 * accessor over its private field, so nothing here checks or updates state.
 */
using System;
using System.Collections.Generic;

namespace App
{
	internal sealed class UploadJob
	{
		private string _Name;
		private string _UploadId;
		private string _ParentId;
		private string _ParentType;
		private string _ProjectId;
		private string _Status;
		private string _FileId;
		private string _VersionId;
		private int _Revision;
		private List<UploadContent> _Contents;
		private DateTime _Created;
		private DateTime _Modified;
		private DateTime _Completed;
		private UserReference _CreatedBy;
		private string _ErrorReason;

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}
		public string UploadId
		{
			get
			{
				return _UploadId;
			}
			set
			{
				_UploadId = value;
			}
		}
		public string ParentId
		{
			get
			{
				return _ParentId;
			}
			set
			{
				_ParentId = value;
			}
		}
		public string ParentType
		{
			get
			{
				return _ParentType;
			}
			set
			{
				_ParentType = value;
			}
		}
		public string ProjectId
		{
			get
			{
				return _ProjectId;
			}
			set
			{
				_ProjectId = value;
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
		public string FileId
		{
			get
			{
				return _FileId;
			}
			set
			{
				_FileId = value;
			}
		}
		public string VersionId
		{
			get
			{
				return _VersionId;
			}
			set
			{
				_VersionId = value;
			}
		}
		/// <summary>
		/// Revision is an int and reads zero until set.
		/// </summary>
		public int Revision
		{
			get
			{
				return _Revision;
			}
			set
			{
				_Revision = value;
			}
		}
		/// <summary>
		/// Contents stays null until a list is assigned, so callers must set it before adding
		/// entries.
		/// </summary>
		public List<UploadContent> Contents
		{
			get
			{
				return _Contents;
			}
			set
			{
				_Contents = value;
			}
		}
		public DateTime Created
		{
			get
			{
				return _Created;
			}
			set
			{
				_Created = value;
			}
		}
		public DateTime Modified
		{
			get
			{
				return _Modified;
			}
			set
			{
				_Modified = value;
			}
		}
		/// <summary>
		/// Completed is a non-nullable DateTime, so a job never marked complete reads
		/// DateTime.MinValue. The same holds for Created and Modified.
		/// </summary>
		public DateTime Completed
		{
			get
			{
				return _Completed;
			}
			set
			{
				_Completed = value;
			}
		}
		public UserReference CreatedBy
		{
			get
			{
				return _CreatedBy;
			}
			set
			{
				_CreatedBy = value;
			}
		}
		public string ErrorReason
		{
			get
			{
				return _ErrorReason;
			}
			set
			{
				_ErrorReason = value;
			}
		}
	}
}
