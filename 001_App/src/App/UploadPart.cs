/*
 * Pairs an integer part number with an ETag string, both plain fields without checks.
 */
namespace App
{
	internal sealed class UploadPart
	{
		private int _PartNumber;
		private string _ETag;

		public int PartNumber
		{
			get
			{
				return _PartNumber;
			}
			set
			{
				_PartNumber = value;
			}
		}
		public string ETag
		{
			get
			{
				return _ETag;
			}
			set
			{
				_ETag = value;
			}
		}
	}
}
