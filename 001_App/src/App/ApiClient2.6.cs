/*
 * Sends files and records to a remote API. UploadFile builds a multipart form from the target's
 * form fields, appends the file stream as the last part, and posts it to the target URL under a
 * timed cancellation token, throwing if the response is not a success. UploadChunks reads a local
 * file in fixed-size chunks and records a size and two digests per chunk, then posts that list
 * with the upload name through a client built by ApiGateway.CreateClient. PostBatch wraps each
 * string, posts the list to an item-specific URL, and caches its converter in DelegateCache.
 * DelegateCache holds static delegate slots, and its shared Instance supplies the methods they
 * point to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace App
{
	public sealed partial class ApiClient2
	{
		private static void UploadFile(UploadTarget target, string path)
		{
			string fileName = PathNormalizer.Normalize(path);
			System.Net.Http.MultipartFormDataContent form = MultipartFormFactory.Call();
			try
			{
				// Each field value is read from a fresh UploadFormFieldsReader call on the target,
				// wrapped as string content, and added under a part name from the string table;
				// all field parts go in before the file part.
				FormPartAdder.Add(form, StringContentFactory.Call(FormKeyReader.Invoke(UploadFormFieldsReader.Invoke(target))), StringTable.Get(146520));
				FormPartAdder.Add(form, StringContentFactory.Call(UploadFormFieldsContentTypeReader.Invoke(UploadFormFieldsReader.Invoke(target))), StringTable.Get(221739));
				FormPartAdder.Add(form, StringContentFactory.Call(UploadFormFieldsContentDispositionReader.Invoke(UploadFormFieldsReader.Invoke(target))), StringTable.Get(139133));
				FormPartAdder.Add(form, StringContentFactory.Call(UploadFormFieldsPolicyReader.Invoke(UploadFormFieldsReader.Invoke(target))), StringTable.Get(232100));
				FormPartAdder.Add(form, StringContentFactory.Call(UploadFormFieldsXAmzCredentialReader.Invoke(UploadFormFieldsReader.Invoke(target))), StringTable.Get(232113));
				FormPartAdder.Add(form, StringContentFactory.Call(AmzAlgorithmReader.Invoke(UploadFormFieldsReader.Invoke(target))), StringTable.Get(232146));
				FormPartAdder.Add(form, StringContentFactory.Call(UploadFormFieldsXAmzDateReader.Invoke(UploadFormFieldsReader.Invoke(target))), StringTable.Get(232177));
				FormPartAdder.Add(form, StringContentFactory.Call(UploadFormFieldsXAmzSignatureReader.Invoke(UploadFormFieldsReader.Invoke(target))), StringTable.Get(232198));
				// Mode, access and share flags come from the constant table; the stream stays open
				// until the inner finally, after the post completes.
				System.IO.FileStream fileStream = UserDirectory.Call(path, (System.IO.FileMode)ConstantTable.Get(63632), (System.IO.FileAccess)ConstantTable.Get(63636), (System.IO.FileShare)ConstantTable.Get(63640));
				try
				{
					System.Net.Http.StreamContent streamContent = StreamContentFactory.Call(fileStream);
					// The file part's Content-Type header reuses the same content-type value that
					// was sent as a form field above, so the two agree.
					ContentTypeSetter.Invoke(HttpContentHeadersReader.Invoke(streamContent), MediaTypeHeaderFactory.Call(UploadFormFieldsContentTypeReader.Invoke(UploadFormFieldsReader.Invoke(target))));
					MultipartFileAdder.Invoke(form, streamContent, StringTable.Get(157962), fileName);
					// The timeout is a constant number of seconds turned into a TimeSpan; its
					// token is passed to the post so the request is cancelled once that time
					// elapses.
					System.Threading.CancellationTokenSource cancellation = DelayedCancellationSourceFactory.Call(SecondsToTimeSpanConverter.Call(ConstantTable.GetValue(63644)));
					try
					{
						System.Runtime.CompilerServices.TaskAwaiter<System.Net.Http.HttpResponseMessage> responseAwaiter = TaskAwaiterReader.Invoke(MultipartFormPoster.Invoke(Client, UploadTargetUrlReader.Invoke(target), form, CancellationTokenSourceTokenReader.Invoke(cancellation)));
						System.Net.Http.HttpResponseMessage response = ResponseAccessor.Call(ref responseAwaiter);
						// On a non-success status the response body is read and put, with the
						// status code, into the thrown exception's message.
						if (!HttpResponseMessageIsSuccessStatusCodeReader.Invoke(response))
						{
							System.Runtime.CompilerServices.TaskAwaiter<string> bodyAwaiter = TaskAwaiterProvider.Invoke(ResponseBodyReader.Invoke(HttpResponseMessageContentReader.Invoke(response)));
							string body = ResponseAccessor.Call(ref bodyAwaiter);
							throw ExceptionFactory.Call(InstanceHolder1332.Format(StringTable.Get(232229), HttpResponseStatusCodeReader.Invoke(response), body));
						}
					}
					finally
					{
						// Disposal runs innermost first: the cancellation source, then the file
						// stream, then the form, which also disposes the parts added to it.
						if (cancellation != null)
						{
							Disposer.Invoke(cancellation);
						}
					}
				}
				finally
				{
					if (fileStream != null)
					{
						Disposer.Invoke(fileStream);
					}
				}
			}
			finally
			{
				if (form != null)
				{
					Disposer.Invoke(form);
				}
			}
		}

		private UploadManifest.MultipartUpload UploadChunks(long projectId, long folderId, string path, string uploadName, string url)
		{
			FileInfoLengthReader.Call(LongPathFileInfoFactory.Call(path));
			System.Collections.Generic.List<UploadManifest.FileChecksum> checksums = ChecksumListFactory.Call();
			System.IO.FileStream stream = FileOpener.Open(path, (System.IO.FileMode)ConstantTable.Get(63652), (System.IO.FileAccess)ConstantTable.Get(63656));
			try
			{
				long chunkSize = ConstantTable.Get(63660);
				int partNumber = ConstantTable.Get(63664);
				// Each pass reads at most chunkSize bytes. A file 2.5 chunks long gives two full
				// chunks and a final half-size one; an empty file gives no checksums, but the
				// request is still sent.
				while (StreamPositionReader.Invoke(stream) < StreamLengthReader.Invoke(stream))
				{
					// The remaining byte count is capped at chunkSize, so the final chunk is sized
					// to exactly what is left.
					int length = (int)MinimumSelector.Call(chunkSize, StreamLengthReader.Invoke(stream) - StreamPositionReader.Invoke(stream));
					byte[] buffer = ByteArrayFactory.CreateByteArray(length);
					StreamChunkReader.Invoke(stream, buffer, ConstantTable.Get(63668), length);
					System.Collections.Generic.List<UploadManifest.FileChecksum> parts = checksums;
					UploadManifest.FileChecksum checksum = new UploadManifest.FileChecksum();
					// Each entry records the chunk's byte count and its SHA-256 and MD5 digests,
					// computed over that chunk's buffer only. List order matches file order.
					FileChecksumSizeSetter.Invoke(checksum, length);
					ChecksumSha256Setter.Invoke(checksum, ComputeSha256(buffer));
					ChecksumMd5Setter.Invoke(checksum, ComputeMd5(buffer));
					ChecksumListAdder.Invoke(parts, checksum);
					partNumber += ConstantTable.Get(63672);
				}
			}
			finally
			{
				if (stream != null)
				{
					Disposer.Invoke(stream);
				}
			}
			// The upload name and the checksum list are serialized together as JSON into string
			// content, with the encoding and media type supplied here.
			System.Net.Http.StringContent content = InstanceHolder0162.Call(JsonSerializer3.Call(new RequestPayload<string, System.Collections.Generic.List<UploadManifest.FileChecksum>>(uploadName, checksums)), InstanceHolder04311.Call(), StringTable.Get(113697));
			WelvaVia.Logging.Logger log = logger;
			ApiCredentials options = ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Call(this));
			System.Nullable<long> projectIdValue = new System.Nullable<long>(projectId);
			bool useAuthentication = ApiClient2UseSandboxReader.Call(this);
			// The retry option is a constant treated as a flag (nonzero means on), and the timeout
			// starts null before TimeSpanResetter sets it.
			int retryFlag = ConstantTable.Get(63676);
			System.Nullable<System.TimeSpan> timeout = default(System.Nullable<System.TimeSpan>);
			TimeSpanResetter.ResetTimeout(ref timeout);
			System.Net.Http.HttpClient httpClient = ApiGateway.CreateClient(log, options, projectIdValue, useAuthentication, retryFlag != 0, timeout);
			// Sends with the method name from the string table to the caller's url and
			// deserializes the reply as a MultipartUpload.
			return ApiClient2ApiClientReader.Call(this).SendRequest<UploadManifest.MultipartUpload>(httpClient, StringTable.Get(133338), url, null, content, null, HttpResponseMessageActionHolder.Value);
		}

		private static byte[] HexToBytes(string hex)
		{
			// The output length is the string length divided by a table constant. Each step parses
			// a fixed-length substring starting at index, and index divided by another constant
			// picks the byte slot it fills.
			int length = StringLengthReader.Apply(hex);
			byte[] bytes = ByteArrayFactory.CreateByteArray(length / ConstantTable.Get(63684));
			for (int index = ConstantTable.Get(63688); index < length; index += ConstantTable.Get(63704))
			{
				bytes[index / ConstantTable.Get(63692)] = HexByteParser.Call(InstanceHolder0688.Invoke(hex, index, ConstantTable.Get(63696)), ConstantTable.Get(63700));
			}
			return bytes;
		}

		private void PostBatch(long projectId, string itemKey, System.Collections.Generic.List<string> values, long itemId)
		{
			System.Collections.Generic.List<string> items = values;
			// The converter is created on the first call and stored in a static field, so later
			// calls reuse the same delegate.
			System.Converter<string, Wrapper<string>> converter = ApiClient2.DelegateCache.PageConverter;
			if (converter == null)
			{
				converter = new System.Converter<string, Wrapper<string>>(ApiClient2.DelegateCache.Instance.WrapString);
				ApiClient2.DelegateCache.PageConverter = converter;
			}
			// Every string is wrapped in a Wrapper, and the wrapped list is placed in an
			// ItemsPayload before it is serialized to JSON.
			System.Net.Http.StringContent content = InstanceHolder0162.Call(JsonSerializer3.Call(new ItemsPayload<System.Collections.Generic.List<Wrapper<string>>>(items.ConvertAll<Wrapper<string>>(converter))), InstanceHolder04311.Call(), StringTable.Get(113697));
			WelvaVia.Logging.Logger log = logger;
			ApiCredentials options = ClientTokenReader.Invoke(ApiClient2AuthServiceReader.Call(this));
			System.Nullable<long> projectIdValue = new System.Nullable<long>(projectId);
			bool useAuthentication = ApiClient2UseSandboxReader.Call(this);
			int retryFlag = ConstantTable.Get(63708);
			System.Nullable<System.TimeSpan> timeout = default(System.Nullable<System.TimeSpan>);
			TimeSpanResetter.ResetTimeout(ref timeout);
			System.Net.Http.HttpClient httpClient = ApiGateway.CreateClient(log, options, projectIdValue, useAuthentication, retryFlag != 0, timeout);
			// The endpoint template is filled with itemId first and then itemKey.
			string requestUrl = InstanceHolder1332.Format(ApiConstants.SubmittalEndpoints.SubmittalLinksUrl, itemId, itemKey);
			ProjectFile result = ApiClient2ApiClientReader.Call(this).SendRequest<ProjectFile>(httpClient, StringTable.Get(227406), requestUrl, null, content, null, HttpResponseMessageActionHolder.Value);
		}

		private string ComputeSha256(byte[] data)
		{
			System.Security.Cryptography.SHA256 sha = Sha256HasherFactory.Call();
			try
			{
				return Base64Encoder.Call(HashComputer.Invoke(sha, data));
			}
			finally
			{
				if (sha != null)
				{
					Disposer.Invoke(sha);
				}
			}
		}

		private string ComputeMd5(byte[] data)
		{
			System.Security.Cryptography.MD5 md5 = Md5HasherFactory.Call();
			try
			{
				return Base64Encoder.Call(HashComputer.Invoke(md5, data));
			}
			finally
			{
				if (md5 != null)
				{
					Disposer.Invoke(md5);
				}
			}
		}

		[System.Serializable]
		internal sealed partial class DelegateCache
		{
			/// <summary>
			/// These static slots are filled lazily by calling code. PageConverter is set by
			/// PostBatch and bound to Instance.WrapString.
			/// </summary>
			public static System.Func<Project2, bool> IsValid;

			public static System.Func<Project2, bool> IsReady;

			public static System.Func<Project2, string> ToKey;

			public static System.Func<System.Collections.Generic.Dictionary<string, object>, bool> HasPages;

			public static System.Func<System.Collections.Generic.Dictionary<string, object>, int> GetPageCount;

			public static System.Func<int, Triple<int, bool, int>> MakeSelector;

			public static System.Func<System.Collections.Generic.Dictionary<string, object>, bool> IsEmptyRecord;

			public static System.Func<System.Collections.Generic.Dictionary<string, object>, string> ToRecordKey;

			public static System.Func<string, bool> IsBlank;

			public static System.Func<string, string[]> SplitLine;

			public static System.Func<string[], bool> IsEmptyParts;

			public static System.Func<string[], string> JoinFirst;

			public static System.Func<string[], string> JoinLast;

			public static System.Converter<string, Wrapper<string>> PageConverter;

			/// <summary>
			/// A single shared instance that serves as the target object for the cached delegates.
			/// </summary>
			public static readonly ApiClient2.DelegateCache Instance = ApiClientDelegateCacheFactory.Call();

			internal bool IsSet(Project2 project)
			{
				return Project2ActiveReader.Invoke(project);
			}

			/// <summary>
			/// For an active project, a name equal to the first table string returns a
			/// constant-derived flag; otherwise the result is whether the name equals the second
			/// string. Inactive projects return a separate constant flag. Both comparison modes
			/// come from the constant table.
			/// </summary>
			internal bool IsPresent(Project2 project)
			{
				if (Project2ActiveReader.Invoke(project))
				{
					if (!StringEquality.Call(Project2NameReader.Invoke(project), StringTable.Get(327443), (System.StringComparison)ConstantTable.Get(87128)))
					{
						return StringEquality.Call(Project2NameReader.Invoke(project), StringTable.Get(327484), (System.StringComparison)ConstantTable.Get(87132));
					}
					return ConstantTable.Get(87136) != 0;
				}
				return ConstantTable.Get(87140) != 0;
			}

			internal string GetText(Project2 project)
			{
				return Project2NameReader.Invoke(project);
			}

			internal bool HasCount(System.Collections.Generic.Dictionary<string, object> record)
			{
				// Both keys must be present to return the second key's presence; without the first
				// key a constant-derived flag is returned instead. The second key is the one
				// GetCount reads.
				if (KeyPresence.Invoke(record, StringTable.Get(6474)))
				{
					return KeyPresence.Invoke(record, StringTable.Get(111219));
				}
				return ConstantTable.Get(87144) != 0;
			}

			internal int GetCount(System.Collections.Generic.Dictionary<string, object> record)
			{
				// Reads the value under the same key that HasCount checks and converts it to an
				// int through CompareHelper, so callers check HasCount first.
				return CompareHelper.Call(DictionaryValueReader.Get(record, StringTable.Get(111219)));
			}
		}
	}
}
