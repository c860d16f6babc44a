/*
 * Holds a document's identifier, name and three optional dates as a mutable record, where each
 * property reads and writes its own backing field without any checks.
 */
namespace App
{
    sealed class DocumentRecord
    {
        string id;
        System.DateTime? drawingDate;
        System.DateTime? receivedDate;
        System.DateTime? setDate;
        string name;
        /// <summary>
        /// Leaves every field at its default, so Id, Name and all three dates read as null until
        /// they are assigned.
        /// </summary>
        public DocumentRecord()
        {
        }
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public System.DateTime? DrawingDate
        {
            get { return this.drawingDate; }
            set { this.drawingDate = value; }
        }
        public System.DateTime? ReceivedDate
        {
            get { return this.receivedDate; }
            set { this.receivedDate = value; }
        }
        public System.DateTime? SetDate
        {
            get { return this.setDate; }
            set { this.setDate = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    }
}
