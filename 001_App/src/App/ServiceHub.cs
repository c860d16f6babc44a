/*
 * Hands out seven client objects that all share one ApiClient2, building each one the first time
 * its property is read. Each client is then kept in a field, so every later read of that property
 * returns the same object. No client is created before it is asked for, and there is no required
 * order of calls.
 */
using System.Dynamic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
namespace App
{
	internal sealed class ServiceHub
	{
        /// <summary>
        /// Set once by the constructor and passed to every client that is built later.
        /// </summary>
        private readonly ApiClient2 apiClient;

        /// <summary>
        /// Each client field starts as null and stays null until its property is first read.
        /// </summary>
        private FileStoreClient renderer;

        private RemoteClient sessions;

        private ProcoreDocumentClient router;

        private ApiClient5 templates;

        private FileApiClient config;

        private ForgeObservationClient events;

        private DocumentClient2 audit;

        /// <summary>
        /// Builds no clients here and does not check apiClient for null; the value is only passed
        /// on when a client is first built.
        /// </summary>
        public ServiceHub(ApiClient2 apiClient)
		{
			this.apiClient = apiClient;
        }

        public FileStoreClient Renderer
        {
            get
            {
                // First read: the field is null, so a new client is built, stored in the field and
                // returned. Any later read returns that stored object.
                FileStoreClient result = renderer;
                if (result == null)
                {
                    result = (renderer = new FileStoreClient(apiClient));
                }
                return result;
            }
        }

        public RemoteClient Sessions
        {
            get
            {
                RemoteClient result = sessions;
                if (result == null)
                {
                    result = (sessions = new RemoteClient(apiClient));
                }
                return result;
            }
        }

        public ProcoreDocumentClient Router
        {
            get
            {
                ProcoreDocumentClient result = router;
                if (result == null)
                {
                    result = (router = new ProcoreDocumentClient(apiClient));
                }
                return result;
            }
        }

        public ApiClient5 Templates
        {
            get
            {
                ApiClient5 result = templates;
                if (result == null)
                {
                    result = (templates = new ApiClient5(apiClient));
                }
                return result;
            }
        }

        public FileApiClient Config
        {
            get
            {
                FileApiClient result = config;
                if (result == null)
                {
                    result = (config = new FileApiClient(apiClient));
                }
                return result;
            }
        }

        /// <summary>
        /// Same build-on-first-read caching as the other properties, written with the ?? operator.
        /// </summary>
        public ForgeObservationClient Events => (events) ?? (events = new ForgeObservationClient(apiClient));

        public DocumentClient2 Audit
        {
            get
            {
                DocumentClient2 result = audit;
                if (result == null)
                {
                    result = (audit = new DocumentClient2(apiClient));
                }
                return result;
            }
        }
    }
}
