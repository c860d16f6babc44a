namespace App
{
    // The small JSON shapes the Procore clients send as request bodies and the Procore bridge hands
    // back to the UI (anonymous objects in the code that calls them). Key names follow the snake
    // case of the service and the names of the values put into them.

    /// <summary>A body holding one user record.</summary>
    internal sealed class UserWrapper<T>
    {
        public UserWrapper(T user) { this.user = user; }
        public T user { get; }
    }

    /// <summary>The fields of a contact sent to the service.</summary>
    internal sealed class AccountProfile<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>
    {
        public AccountProfile(T1 firstName, T2 lastName, T3 email, T4 phone, T5 companyId, T6 title, T7 street, T8 city, T9 mobilePhone, T10 country)
        {
            first_name = firstName; last_name = lastName; email_address = email; business_phone = phone; vendor_id = companyId;
            job_title = title; address = street; this.city = city; mobile_phone = mobilePhone; country_code = country;
        }
        public T1 first_name { get; }
        public T2 last_name { get; }
        public T3 email_address { get; }
        public T4 business_phone { get; }
        public T5 vendor_id { get; }
        public T6 job_title { get; }
        public T7 address { get; }
        public T8 city { get; }
        public T9 mobile_phone { get; }
        public T10 country_code { get; }
    }

    /// <summary>The id of a vendor.</summary>
    internal sealed class VendorRecord<T>
    {
        public VendorRecord(T id) { vendor_id = id; }
        public T vendor_id { get; }
    }

    /// <summary>A body holding one vendor record.</summary>
    internal sealed class SinglePayloadWrapper<T>
    {
        public SinglePayloadWrapper(T vendor) { this.vendor = vendor; }
        public T vendor { get; }
    }

    /// <summary>The fields of a vendor sent to the service.</summary>
    internal sealed class StringTuple5<T1, T2, T3, T4, T5>
    {
        public StringTuple5(T1 name, T2 code, T3 email, T4 phone, T5 notes)
        {
            this.name = name; abbreviated_name = code; email_address = email; business_phone = phone; this.notes = notes;
        }
        public T1 name { get; }
        public T2 abbreviated_name { get; }
        public T3 email_address { get; }
        public T4 business_phone { get; }
        public T5 notes { get; }
    }

    /// <summary>A body holding a list of tools.</summary>
    internal sealed class ToolsWrapper<T>
    {
        public ToolsWrapper(T tools) { this.tools = tools; }
        public T tools { get; }
    }

    /// <summary>One tool entry: its id, whether it is active and its position.</summary>
    internal sealed class Triple<T1, T2, T3>
    {
        public Triple(T1 id, T2 active, T3 position) { this.id = id; is_active = active; this.position = position; }
        public T1 id { get; }
        public T2 is_active { get; }
        public T3 position { get; }
    }

    /// <summary>The file name and the checksums of the segments of an upload.</summary>
    internal sealed class RequestPayload<T1, T2>
    {
        public RequestPayload(T1 fileName, T2 segments) { response_filename = fileName; this.segments = segments; }
        public T1 response_filename { get; }
        public T2 segments { get; }
    }

    /// <summary>A body holding a list of items.</summary>
    internal sealed class ItemsPayload<T>
    {
        public ItemsPayload(T items) { segments = items; }
        public T segments { get; }
    }

    /// <summary>One text value of a list.</summary>
    internal sealed class Wrapper<T>
    {
        public Wrapper(T value) { etag = value; }
        public T etag { get; }
    }

    /// <summary>A body holding one drawing.</summary>
    internal sealed class DrawingHolder<T>
    {
        public DrawingHolder(T drawing) { drawing_area = drawing; }
        public T drawing_area { get; }
    }

    /// <summary>Name, description and tag of a drawing entry.</summary>
    internal sealed class DrawingSummary<T1, T2, T3>
    {
        public DrawingSummary(T1 name, T2 description, T3 tag) { this.name = name; this.description = description; this.tag = tag; }
        public T1 name { get; }
        public T2 description { get; }
        public T3 tag { get; }
    }

    /// <summary>One wrapped value.</summary>
    internal sealed class ValueWrapper<T>
    {
        public ValueWrapper(T name) { this.name = name; }
        public T name { get; }
    }

    /// <summary>A body holding one upload.</summary>
    internal sealed class UploadHolder<T>
    {
        public UploadHolder(T upload) { drawing_upload = upload; }
        public T drawing_upload { get; }
    }

    /// <summary>The set and area of a drawing upload with its files.</summary>
    internal sealed class DrawingKey<T1, T2, T3>
    {
        public DrawingKey(T1 setId, T2 areaId, T3 files) { drawing_set_id = setId; drawing_area_id = areaId; this.files = files; }
        public T1 drawing_set_id { get; }
        public T2 drawing_area_id { get; }
        public T3 files { get; }
    }

    /// <summary>One file of a drawing upload.</summary>
    internal sealed class DrawingRecord<T1, T2, T3, T4, T5>
    {
        public DrawingRecord(T1 fileName, T2 startDate, T3 endDate, T4 revision, T5 content)
        {
            name = fileName; drawing_date = startDate; received_date = endDate; revision_number = revision; upload_uuid = content;
        }
        public T1 name { get; }
        public T2 drawing_date { get; }
        public T3 received_date { get; }
        public T4 revision_number { get; }
        public T5 upload_uuid { get; }
    }

    /// <summary>A body holding one text value.</summary>
    internal sealed class JsonWrapper<T>
    {
        public JsonWrapper(T message) { this.message = message; }
        public T message { get; }
    }

    /// <summary>A body holding one response.</summary>
    internal sealed class ResponseWrapper<T>
    {
        public ResponseWrapper(T response) { this.response = response; }
        public T response { get; }
    }

    /// <summary>Name and consideration of a response.</summary>
    internal sealed class NamedConsideration<T1, T2>
    {
        public NamedConsideration(T1 name, T2 considered) { this.name = name; this.considered = considered; }
        public T1 name { get; }
        public T2 considered { get; }
    }

    /// <summary>The submittals of one key with the specification section of the first.</summary>
    internal sealed class SubmittalTriple<T1, T2, T3>
    {
        public SubmittalTriple(T1 key, T2 submittals, T3 section) { Key = key; Submittals = submittals; Section = section; }
        public T1 Key { get; }
        public T2 Submittals { get; }
        public T3 Section { get; }
    }

    /// <summary>Success flag only.</summary>
    internal sealed class SuccessResult<T>
    {
        public SuccessResult(T success) { this.success = success; }
        public T success { get; }
    }

    /// <summary>Success flag, the entries of a folder, its path and a message for the user.</summary>
    internal sealed class FolderListResult2<T1, T2, T3, T4>
    {
        public FolderListResult2(T1 success, T2 data, T3 path, T4 message) { this.success = success; this.data = data; this.path = path; this.message = message; }
        public T1 success { get; }
        public T2 data { get; }
        public T3 path { get; }
        public T4 message { get; }
    }

    /// <summary>Success flag, the data, the id it was read for and a message for the user.</summary>
    internal sealed class OperationResult2<T1, T2, T3, T4>
    {
        public OperationResult2(T1 success, T2 data, T3 id, T4 message) { this.success = success; this.data = data; this.id = id; this.message = message; }
        public T1 success { get; }
        public T2 data { get; }
        public T3 id { get; }
        public T4 message { get; }
    }

    /// <summary>Id, name and the count of entries below it.</summary>
    internal sealed class CountedItem<T1, T2, T3>
    {
        public CountedItem(T1 id, T2 name, T3 count) { Id = id; Name = name; Count = count; }
        public T1 Id { get; }
        public T2 Name { get; }
        public T3 Count { get; }
    }

    /// <summary>Id, name, date and the count of entries below it.</summary>
    internal sealed class ItemSummary<T1, T2, T3, T4>
    {
        public ItemSummary(T1 id, T2 name, T3 date, T4 count) { Id = id; Name = name; Date = date; Count = count; }
        public T1 Id { get; }
        public T2 Name { get; }
        public T3 Date { get; }
        public T4 Count { get; }
    }

    /// <summary>The record that came back.</summary>
    internal sealed class DrawingSetContainer<T>
    {
        public DrawingSetContainer(T data) { this.data = data; }
        public T data { get; }
    }
}
