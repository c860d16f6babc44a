namespace App
{
	public sealed partial class ForgeObservationClient
	{
		/// <summary>
		/// Creates the observation for one change event: its name, description, due date and
		/// status. A failed request is logged and rethrown by PostObservationRequest.
		/// </summary>
		private Issue4 SyncObservation(ChangeEvent changeEvent, long containerId)
		{
			IssueRecord record = new IssueRecord();
			record.Name = changeEvent.Name;
			record.Description = changeEvent.Description;
			record.DueDate = changeEvent.Due;
			record.Status = changeEvent.Status;
			return PostObservationRequest(record, containerId);
		}
	}
}
