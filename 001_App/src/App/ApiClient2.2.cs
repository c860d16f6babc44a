/*
 * Wraps remote calls for projects, reviews and comments in one part of the partial ApiClient2
 * class. Each service method gets a client from ApiGateway using the current AuthService token,
 * the CurrentCompany id, UseSandbox and its own feature flag. It then passes that client, a
 * looked-up string, a formatted endpoint, optional pairs and an optional JSON body to
 * ApiClient.SendRequest, which returns the typed result. Failures are logged with the exception
 * serialized to JSON and rethrown unchanged. DownloadBytes stands apart: it uses a plain
 * HttpClient with no gateway, token or logging.
 */
using WelvaVia.Json;
using WelvaVia.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace App
{
    /// <summary>
    /// Class to expose the project, review and comment service methods
    /// </summary>
    public sealed partial class ApiClient2
    {
        /// <summary>
        /// Calls the project list service to return all projects
        /// </summary>
        /// <returns>Project info</returns>
        public IEnumerable<Project2> ListEntries()
        {
            // The try covers both client creation and the request, so a failure in either one is
            // logged.
            try
            {
                // The token and company id are read on every call, so changing AuthService.Token
                // or CurrentCompany affects the next request. The flag is reduced to a bool: any
                // nonzero value turns that CreateClient option on.
                HttpClient client = ApiGateway.CreateClient(logger, this.AuthService.Token, this.CurrentCompany.id, this.UseSandbox, FeatureFlags.Get(63348) != 0, null);
                // Only this call sends a second fixed pair next to the company id. The Project2[]
                // result is returned directly as the IEnumerable.
                return this.ApiClient.SendRequest<Project2[]>(
                    client,
                    StringTable2.Get(218757),
                    ApiConstants.ProjectEndpoints.ProjectListUrl,
                    new Dictionary<string, string>
                    {
                        { StringTable2.Get(229030), this.CurrentCompany.id.ToString() },
                        { StringTable2.Get(229298), StringTable2.Get(101165) }
                    },
                    null,
                    null,
                    HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                // A shared template is filled with a method-specific label and the exception JSON.
                // The bare throw keeps the original stack trace for callers.
                logger.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(229335), ex.ToJson()));
                throw;
            }
        }

        /// <summary>
        /// Downloads the content at the given address
        /// </summary>
        /// <param name="url">Address of the content</param>
        /// <returns>Content bytes</returns>
        public byte[] DownloadBytes(string url)
        {
            // The using block disposes the client only after the bytes have been fully read.
            using (HttpClient client = new HttpClient())
            {
                // The flag value is taken as whole minutes. For example, a value of 5 gives a
                // 5-minute limit, after which the read fails with a cancellation exception.
                client.Timeout = TimeSpan.FromMinutes(FeatureFlags.GetValue(63352));
                // GetAwaiter().GetResult() blocks the calling thread and rethrows the original
                // exception rather than an AggregateException. There is no catch here, so failures
                // reach the caller unlogged.
                return client.GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Calls the review service to return the reviews of an item
        /// </summary>
        /// <param name="id">Id of the desired item</param>
        /// <returns>Review info</returns>
        public IEnumerable<Company2> ListEntriesForId(long id)
        {
            try
            {
                // Each method reads its own flag key, so this client option can differ from one
                // call to the next.
                HttpClient client = ApiGateway.CreateClient(logger, this.AuthService.Token, this.CurrentCompany.id, this.UseSandbox, FeatureFlags.Get(63360) != 0, null);
                // id is formatted into ReviewUrl and the response is deserialized as Company2[].
                // Only the company id pair is sent.
                return this.ApiClient.SendRequest<Company2[]>(
                    client,
                    StringTable2.Get(218757),
                    string.Format(ApiConstants.ReviewEndpoints.ReviewUrl, id),
                    new Dictionary<string, string>
                    {
                        { StringTable2.Get(229030), this.CurrentCompany.id.ToString() }
                    },
                    null,
                    null,
                    HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(229358), ex.ToJson()));
                throw;
            }
        }

        /// <summary>
        /// Calls the comment service to return the comments of an item
        /// </summary>
        /// <param name="id">Id of the desired item</param>
        /// <returns>Comment info</returns>
        public IEnumerable<UserAccount3> ListItemsForId(long id)
        {
            try
            {
                // This follows the same pattern as the review lookup, with its own flag key.
                HttpClient client = ApiGateway.CreateClient(logger, this.AuthService.Token, this.CurrentCompany.id, this.UseSandbox, FeatureFlags.Get(63364) != 0, null);
                // The call targets CommentUrl formatted with id, and the response is deserialized
                // as UserAccount3[].
                return this.ApiClient.SendRequest<UserAccount3[]>(
                    client,
                    StringTable2.Get(218757),
                    string.Format(ApiConstants.CommentEndpoints.CommentUrl, id),
                    new Dictionary<string, string>
                    {
                        { StringTable2.Get(229030), this.CurrentCompany.id.ToString() }
                    },
                    null,
                    null,
                    HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                // The label differs from the other list calls, so log lines show which lookup
                // failed.
                logger.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(229393), ex.ToJson()));
                throw;
            }
        }

        /// <summary>
        /// Calls the review service to create a review for an item
        /// </summary>
        /// <param name="id">Id of the desired item</param>
        /// <param name="profile">Values of the new review</param>
        /// <returns>Created review</returns>
        public Company2 CreateEntry(long id, VendorProfile2 profile)
        {
            try
            {
                HttpClient client = ApiGateway.CreateClient(logger, this.AuthService.Token, this.CurrentCompany.id, this.UseSandbox, FeatureFlags.Get(63368) != 0, null);
                string name = profile.Name;
                string code = profile.Code;
                string email = profile.Email;
                // Only Phone is defaulted. A null phone is serialized as an empty string, while a
                // null Notes is passed through as null.
                string phone = profile.Phone ?? string.Empty;
                // The tuple order is name, code, email, phone, notes. It is wrapped in
                // SinglePayloadWrapper before ToJson, and the text is sent as UTF-8 JSON.
                HttpContent content = new StringContent(
                    new SinglePayloadWrapper<StringTuple5<string, string, string, string, string>>(
                        new StringTuple5<string, string, string, string, string>(name, code, email, phone, profile.Notes)).ToJson(),
                    Encoding.UTF8,
                    "application/json");
                // CheckEntry runs after the body is built but before sending. If it throws, the
                // catch logs and rethrows and no create request goes out.
                CheckEntry(id);
                // This call uses a different looked-up string than the list calls and sends the
                // JSON body to ReviewListUrl formatted with id.
                return this.ApiClient.SendRequest<Company2>(
                    client,
                    StringTable2.Get(133338),
                    string.Format(ApiConstants.ReviewEndpoints.ReviewListUrl, id),
                    new Dictionary<string, string>
                    {
                        { StringTable2.Get(229030), this.CurrentCompany.id.ToString() }
                    },
                    content,
                    null,
                    HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                // Concat puts the label directly in front of the exception JSON instead of using
                // the shared template.
                logger.Error(string.Concat(StringTable2.Get(229424), ex.ToJson()));
                throw;
            }
        }

        /// <summary>
        /// Calls the comment service to create a comment for an item
        /// </summary>
        /// <param name="id">Id of the desired item</param>
        /// <param name="contact">Values of the new comment</param>
        /// <returns>Created comment</returns>
        public UserAccount3 UpdateEntry(long id, ContactInfo contact)
        {
            try
            {
                HttpClient client = ApiGateway.CreateClient(logger, this.AuthService.Token, this.CurrentCompany.id, this.UseSandbox, FeatureFlags.Get(63460) != 0, null);
                // The ten AccountProfile arguments are positional, so their order must match the
                // generic parameter list; CompanyId is the only nullable long. Unlike CreateEntry,
                // no field is defaulted, so nulls are serialized as they are.
                HttpContent content = new StringContent(
                    new UserWrapper<AccountProfile<string, string, string, string, long?, string, string, string, string, string>>(
                        new AccountProfile<string, string, string, string, long?, string, string, string, string, string>(
                            contact.FirstName,
                            contact.LastName,
                            contact.Email,
                            contact.Phone,
                            contact.CompanyId,
                            contact.Job_Title,
                            contact.Address,
                            contact.City,
                            contact.Mobile_Phone,
                            contact.CountryCode)).ToJson(),
                    Encoding.UTF8,
                    "application/json");
                // The response is deserialized as a single UserAccount3 from CommentListUrl
                // formatted with id.
                return this.ApiClient.SendRequest<UserAccount3>(
                    client,
                    StringTable2.Get(133338),
                    string.Format(ApiConstants.CommentEndpoints.CommentListUrl, id),
                    new Dictionary<string, string>
                    {
                        { StringTable2.Get(229030), this.CurrentCompany.id.ToString() }
                    },
                    content,
                    null,
                    HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                // The comment create failure gets its own label, joined to the exception JSON.
                logger.Error(string.Concat(StringTable2.Get(229963), ex.ToJson()));
                throw;
            }
        }

        /// <summary>
        /// Calls the comment count service for an entry
        /// </summary>
        /// <param name="id">Id of the desired item</param>
        /// <param name="entryId">Id of the desired entry</param>
        /// <param name="targetId">Value to send</param>
        /// <returns>True when the service returned a result</returns>
        public bool HasEntry(long id, long entryId, long targetId)
        {
            try
            {
                HttpClient client = ApiGateway.CreateClient(logger, this.AuthService.Token, this.CurrentCompany.id, this.UseSandbox, FeatureFlags.Get(63464) != 0, null);
                // Only targetId goes into the body, wrapped in VendorRecord and then UserWrapper.
                // id and entryId fill the two URL placeholders instead.
                HttpContent content = new StringContent(
                    new UserWrapper<VendorRecord<long>>(new VendorRecord<long>(targetId)).ToJson(),
                    Encoding.UTF8,
                    "application/json");
                // No pair dictionary is passed here, unlike the other calls. The result is true
                // whenever SendRequest returns a non-null UserAccount3. Exceptions are not turned
                // into false; they reach the catch and are rethrown.
                return this.ApiClient.SendRequest<UserAccount3>(
                    client,
                    StringTable2.Get(227406),
                    string.Format(ApiConstants.CommentEndpoints.CommentCountUrl, id, entryId),
                    null,
                    content,
                    null,
                    HttpResponseMessageActionHolder.Value) != null;
            }
            catch (Exception ex)
            {
                // This uses the shared template with a label specific to this check.
                logger.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(230076), ex.ToJson()));
                throw;
            }
        }
    }
}
