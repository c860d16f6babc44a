/*
 * Builds and sends three kinds of token request, each taking a different set of string arguments.
 * Each public method first screens its arguments and throws from ArgumentExceptionFactory on the
 * first one StringNullOrEmptyChecker reports. Only then does it hand a lambda to the inherited
 * RunLogged. Inside that lambda the steps are the same: build a URL around the identifier, log it,
 * fill a string dictionary with fixed and caller-supplied entries, then encode and join those
 * entries into one body. It then creates the request, sets its method and content type from table
 * strings, and returns what the inherited ReadResponse yields. The only shared state is the logger
 * held by the base class and read back through ApiClientBaseLoggerReader.
 */
using System.Collections;
using System.Collections.Generic;
using WelvaVia.Logging;
using Newtonsoft.Json.Linq;
namespace App
{
    /// <summary>
    /// Represents a client for consuming OAuth2 Services.
    /// </summary>
    internal sealed class ApiClient : ApiClientBase
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="logger">
        /// The <see cref="WelvaVia.Logging.Logger"/> for reporting OAuth2 messages.
        /// </param>
        /// <param name="config">
        /// The client configuration.
        /// </param>
        public ApiClient(Logger logger, ClientConfig config)
                                         : base(logger, config)
        {
            // Runs after the base constructor has finished, so the base is already set up with the
            // same logger and config when LoggerBinding ties the logger to this instance.
            LoggerBinding.Invoke(this, logger);
        }

        /// <summary>
        /// Queries the OAuth2 Service for an access token.
        /// </summary>
        /// <returns>
        /// The access token.
        /// </returns>
        public string SendRequest(string identifier,string secret,string signature,string nonce,string timestamp)
        {
            // The checks run in argument order, outside RunLogged. The first rejected argument
            // throws before anything is logged, built or sent, and later arguments are never
            // examined.
            if (StringNullOrEmptyChecker.Invoke(identifier)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(131959),StringTable2.Get(132030));
            }

            if (StringNullOrEmptyChecker.Invoke(secret)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132049),StringTable2.Get(132118));
            }

            if (StringNullOrEmptyChecker.Invoke(signature)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132135),StringTable2.Get(132212));
            }

            if (StringNullOrEmptyChecker.Invoke(nonce)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132237),StringTable2.Get(132306));
            }

            if (StringNullOrEmptyChecker.Invoke(timestamp)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132323),StringTable2.Get(132392));
            }
            // Everything from here on, from building the URL to reading the response, runs inside
            // the lambda given to RunLogged under a table label. The lambda's return value becomes
            // this method's result.
            return RunLogged<string>(StringTable2.Get(132409),() => {
            // The URL is four pieces joined in order: a table string, the identifier, a second
            // table string and LookupStrings.DefaultText.
            string url = FourStringConcatenator.Invoke(StringTable2.Get(134368),identifier,StringTable2.Get(319796),LookupStrings.DefaultText);
            InfoLogger.Apply(ApiClientBaseLoggerReader.Invoke(this),ThreeStringConcatenator.Invoke(StringTable2.Get(319827),url,StringTable2.Get(10361)));
            // Two entries come from fixed table strings and three from the caller, so the
            // dictionary holds five entries whenever their keys differ.
            var parameters = StringMapFactory.Invoke();
            DictionaryWriter2.Apply(parameters,StringTable2.Get(220445),StringTable2.Get(132392));
            DictionaryWriter2.Apply(parameters,StringTable2.Get(220098),secret);
            DictionaryWriter2.Apply(parameters,StringTable2.Get(220466),signature);
            DictionaryWriter2.Apply(parameters,StringTable2.Get(132306),nonce);
            DictionaryWriter2.Apply(parameters,StringTable2.Get(132392),timestamp);

            // This is a hand-written form of a foreach over the dictionary. It collects one
            // formatted string per entry into an untyped ArrayList.
            System.Collections.ArrayList parts = ArrayListFactory.Invoke();
            // Dictionary<string,string>.Enumerator is a mutable struct. It is therefore always
            // passed by ref below, because passing a copy would advance or read that copy and
            // leave this variable stuck.
            System.Collections.Generic.Dictionary<string,string>.Enumerator enumerator = StringDictionaryEnumeratorSource.Apply(parameters);
                System.Collections.Generic.KeyValuePair<string,string> entry;
                try {
                while (StringDictionaryEnumeratorAdvancer.Invoke(ref enumerator)) {
                    entry = StringDictionaryEnumeratorCurrentReader.Invoke(ref enumerator);
                    // Keys go straight to ValueEncoder, while values first pass through
                    // ServiceHolder077.Apply. Both encoded parts are then placed into the table
                    // format string through InstanceHolder1332.Format.
                    ArrayListAdder.Apply(parts, InstanceHolder1332.Format(StringTable2.Get(319874), ValueEncoder.Invoke(PairKeyReader.Invoke(ref entry)), ValueEncoder.Invoke(ServiceHolder077.Apply(KeyValuePairValueReader.Invoke(ref entry)))));
                }
            }
            finally {
                // Sits in finally so the struct enumerator is disposed even when encoding or
                // formatting an entry throws partway through the loop.
                enumerator.Dispose();
            }
            
            // The parts keep the order the enumerator produced them and are joined with a table
            // separator. For example, five entries give five parts and four separators.
            string body = TextJoiner.Invoke(StringTable2.Get(79750), ListConverter.Apply(parts));
            InfoLogger.Apply(ApiClientBaseLoggerReader.Invoke(this),ThreeStringConcatenator.Invoke(StringTable2.Get(319889),url,StringTable2.Get(10361)));
            // The body is built and logged before the request object exists. Only the URL is
            // logged, never the body with the secret and signature.
            var request = RequestFactory.Invoke(url);
            HttpWebRequestMethodSetter.Apply(request,StringTable2.Get(133338));
            HttpWebRequestContentTypeSetter.Apply(request,StringTable2.Get(248311));
            // The request and body go to the base class's ReadResponse with null as its third
            // argument and a shared response action from HttpResponseActionHolder.
            return this.ReadResponse(request,body,null,HttpResponseActionHolder.Value);
            });
        }

        /// <summary>
        /// Queries the OAuth2 Service for an access token.
        /// </summary>
        /// <returns>
        /// The access token.
        /// </returns>
        public string SendCompactRequest(string identifier,string secret,string signature,string timestamp)
        {
            // The identifier check uses different message entries from SendRequest. The secret and
            // signature checks reuse the same entries across all three methods.
            if (StringNullOrEmptyChecker.Invoke(identifier)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132458),StringTable2.Get(132523));
            }

            if (StringNullOrEmptyChecker.Invoke(secret)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132049),StringTable2.Get(132118));
            }

            if (StringNullOrEmptyChecker.Invoke(signature)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132135),StringTable2.Get(132212));
            }

            if (StringNullOrEmptyChecker.Invoke(timestamp)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132536),StringTable2.Get(132623));
            }
            // Same flow as SendRequest under its own label, but with four arguments and no nonce.
            return RunLogged<string>(StringTable2.Get(132658),() => {
            // Unlike SendRequest, the URL starts with the identifier itself, followed by a table
            // separator and LookupStrings.DefaultText.
            string url = ThreeStringConcatenator.Invoke(identifier,StringTable2.Get(33653),LookupStrings.DefaultText);
            InfoLogger.Apply(ApiClientBaseLoggerReader.Invoke(this),ThreeStringConcatenator.Invoke(StringTable2.Get(319827),url,StringTable2.Get(10361)));
            var parameters = StringMapFactory.Invoke();
            // One fixed entry plus three caller values give four body entries. The timestamp sits
            // under a different key here than in SendRequest.
            DictionaryWriter2.Apply(parameters,StringTable2.Get(220445),StringTable2.Get(220648));
            DictionaryWriter2.Apply(parameters,StringTable2.Get(134899),timestamp);
            DictionaryWriter2.Apply(parameters,StringTable2.Get(220098),secret);
            DictionaryWriter2.Apply(parameters,StringTable2.Get(220466),signature);

            // Same encode-and-collect loop as in SendRequest. The ref passing and the disposal in
            // finally are needed for the same reasons.
            System.Collections.ArrayList parts = ArrayListFactory.Invoke();
            System.Collections.Generic.Dictionary<string,string>.Enumerator enumerator = StringDictionaryEnumeratorSource.Apply(parameters);
                System.Collections.Generic.KeyValuePair<string,string> entry;
                try {
                while (StringDictionaryEnumeratorAdvancer.Invoke(ref enumerator)) {
                    entry = StringDictionaryEnumeratorCurrentReader.Invoke(ref enumerator);
                    ArrayListAdder.Apply(parts, InstanceHolder1332.Format(StringTable2.Get(319874), ValueEncoder.Invoke(PairKeyReader.Invoke(ref entry)), ValueEncoder.Invoke(ServiceHolder077.Apply(KeyValuePairValueReader.Invoke(ref entry)))));
                }
            }
            finally {
                enumerator.Dispose();
            }
            
            // With four entries the joined body holds four parts and three separators.
            string body = TextJoiner.Invoke(StringTable2.Get(79750), ListConverter.Apply(parts));
            InfoLogger.Apply(ApiClientBaseLoggerReader.Invoke(this),ThreeStringConcatenator.Invoke(StringTable2.Get(319889),url,StringTable2.Get(10361)));
            var request = RequestFactory.Invoke(url);
            HttpWebRequestMethodSetter.Apply(request,StringTable2.Get(133338));
            HttpWebRequestContentTypeSetter.Apply(request,StringTable2.Get(248311));
            // Returns whatever ReadResponse yields, unchanged, through RunLogged.
            return this.ReadResponse(request,body,null,HttpResponseActionHolder.Value);
            });
        }

        /// <summary>
        /// Queries the OAuth2 Service for an access token.
        /// </summary>
        /// <returns>
        /// The access token.
        /// </returns>
        public string SendKeyedRequest(string identifier,string target,string secret,string signature)
        {
            // Validates identifier, target, secret and signature in that order. The first two use
            // their own message entries, and the last two share the entries used by the other
            // methods.
            if (StringNullOrEmptyChecker.Invoke(identifier)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132458),StringTable2.Get(132523));
            }

            if (StringNullOrEmptyChecker.Invoke(target)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132725),StringTable2.Get(132802));
            }

            if (StringNullOrEmptyChecker.Invoke(secret)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132049),StringTable2.Get(132118));
            }

            if (StringNullOrEmptyChecker.Invoke(signature)) {
              throw ArgumentExceptionFactory.Invoke(StringTable2.Get(132135),StringTable2.Get(132212));
            }
            // Builds its URL the same way as SendCompactRequest but logs it with a different
            // leading table string.
            return RunLogged<string>(StringTable2.Get(132827),() => {
            string url = ThreeStringConcatenator.Invoke(identifier,StringTable2.Get(33653),LookupStrings.DefaultText);
            InfoLogger.Apply(ApiClientBaseLoggerReader.Invoke(this),ThreeStringConcatenator.Invoke(StringTable2.Get(319918),url,StringTable2.Get(10361)));
            var parameters = StringMapFactory.Invoke();
            // The value of this first entry is a fixed table string. The caller's target is added
            // last, as the fourth entry.
            DictionaryWriter2.Apply(parameters,StringTable2.Get(220445),StringTable2.Get(136197));
            DictionaryWriter2.Apply(parameters,StringTable2.Get(220098),secret);
            DictionaryWriter2.Apply(parameters,StringTable2.Get(220466),signature);
            DictionaryWriter2.Apply(parameters,StringTable2.Get(136197),target);

            System.Collections.ArrayList parts = ArrayListFactory.Invoke();
            System.Collections.Generic.Dictionary<string,string>.Enumerator enumerator = StringDictionaryEnumeratorSource.Apply(parameters);
                System.Collections.Generic.KeyValuePair<string,string> entry;
                try {
                while (StringDictionaryEnumeratorAdvancer.Invoke(ref enumerator)) {
                    entry = StringDictionaryEnumeratorCurrentReader.Invoke(ref enumerator);
                    ArrayListAdder.Apply(parts, InstanceHolder1332.Format(StringTable2.Get(319874), ValueEncoder.Invoke(PairKeyReader.Invoke(ref entry)), ValueEncoder.Invoke(ServiceHolder077.Apply(KeyValuePairValueReader.Invoke(ref entry)))));
                }
            }
            finally {
                enumerator.Dispose();
            }
            
            // Four entries again yield four encoded parts joined by three separators.
            string body = TextJoiner.Invoke(StringTable2.Get(79750), ListConverter.Apply(parts));
            InfoLogger.Apply(ApiClientBaseLoggerReader.Invoke(this),ThreeStringConcatenator.Invoke(StringTable2.Get(319889),url,StringTable2.Get(10361)));
            var request = RequestFactory.Invoke(url);
            HttpWebRequestMethodSetter.Apply(request,StringTable2.Get(133338));
            HttpWebRequestContentTypeSetter.Apply(request,StringTable2.Get(248311));
            // As in the other methods, any exception raised while sending or reading passes out
            // through RunLogged rather than being caught here.
            return this.ReadResponse(request,body,null,HttpResponseActionHolder.Value);
            });
        }
    }
}
