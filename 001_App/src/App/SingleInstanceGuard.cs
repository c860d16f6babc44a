using System;
using System.Threading;
using Newtonsoft.Json;

namespace App
{
    internal sealed class SingleInstanceGuard
    {
        private readonly WelvaVia.Logging.Logger log;

        public SingleInstanceGuard(WelvaVia.Logging.Logger logger)
        {
            log = logger;
        }

        internal static string Transform(string path, string fileName, bool appendAfter = false, bool combineFirst = false)
        {
            try
            {
                // When this check on the path succeeds, the method returns an empty path and skips
                // all file name handling.
                if (StringNullOrEmptyChecker.Invoke(path))
                {
                    return "";
                }

                fileName = ThreeStringConcatenator.Invoke(fileName, StringTable.Get(56295), IntegrationBuilder.Compose(ConfigReader.Invoke(LowerCaser.Invoke(IntegrationBuilder.Extract(SingletonHolder0849.Invoke(fileName, ConfigReader.Invoke(fileName, ConstantTable.Get(65560))))), ConstantTable.Get(65564)), "", ""));

                string baseName = InstanceHolder0688.Invoke(IntegrationBuilder.Compose(IntegrationBuilder.Extract(fileName), "", ""), ConstantTable.Get(65568), ConstantTable.Get(65572));
                string suffix = InstanceHolder0688.Invoke(IntegrationBuilder.Compose(baseName, fileName, fileName), ConstantTable.Get(65576), ConstantTable.Get(65580));

                // combineFirst adds the name parts before the long-path step. appendAfter adds
                // them after it. Both flags are also passed to that step.
                if (combineFirst)
                {
                    path = IntegrationBuilder.CombineParts(path, baseName, suffix);
                }

                path = IntegrationBuilder.EnsureLongPathSupported(path, fileName, appendAfter, combineFirst);

                if (appendAfter)
                {
                    path = IntegrationBuilder.AppendParts(path, baseName, suffix);
                }

                return path;
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static ServiceContext DeserializeToken(string applicationId, string refreshToken, string authorizationCode, string codeVerifier, bool useRetry)
        {
            // All five values go out in one serialized payload, and the JSON response is turned
            // straight into the context.
            return JsonConvert.DeserializeObject<ServiceContext>(ApiGateway.PostJson(JsonConvert.SerializeObject(new CredentialSet<string, string, string, string, bool>(applicationId, refreshToken, authorizationCode, codeVerifier, useRetry))));
        }

        private void RunWithMutex(Action<bool> action, Mutex mutex)
        {
            for (int maxAttempts = ConstantTable.Get(65584), attempt = ConstantTable.Get(65588); attempt <= maxAttempts; attempt += ConstantTable.Get(65628))
            {
                try
                {
                    if (!mutex.WaitOne(SecondsToTimeSpanConverter.Invoke(ConstantTable.GetDouble(65592)), ConstantTable.Get(65600) != 0))
                    {
                        if (attempt != maxAttempts)
                        {
                            TwoArgumentWarningLogger.Invoke(log, StringTable.Get(46033), attempt + ConstantTable.Get(65604), maxAttempts);
                            ObjectWarningLogger.Invoke(log, StringTable.Get(247659));
                            ObjectWarningLogger.Invoke(log, StringTable.Get(46088));
                            // The back-off delay is randomised between bounds that grow with the
                            // attempt number, so competing processes spread out their retries.
                            ThreadSleeper.Invoke(RandomRangeNumberPicker.Invoke(RandomFactory.Invoke(), (attempt + ConstantTable.Get(65608)) * ConstantTable.Get(65612), (attempt + ConstantTable.Get(65616)) * ConstantTable.Get(65620)));
                            continue;
                        }

                        // A timeout on the last attempt throws instead of waiting again.
                        throw ExceptionFactory.Invoke(StringTable.Get(247746));
                    }

                    try
                    {
                        InfoLogger.Invoke(log, StringTable.Get(247851));
                        // The flag tells the action whether this attempt is past the threshold, so
                        // it can behave differently on a retry.
                        action(attempt > ConstantTable.Get(65624));
                        break;
                    }
                    catch (Exception ex)
                    {
                        // A failed action on an earlier attempt retries at once, with no logging
                        // and no back-off delay.
                        if (attempt != maxAttempts)
                        {
                            continue;
                        }

                        // Only the final failure is logged, with the exception serialized to JSON,
                        // and then rethrown with its stack intact.
                        InfoLogger.Invoke(log, InstanceHolder1332.Format(StringTable.Get(227142), StringTable.Get(247880), JsonConvert.SerializeObject(ex)));
                        throw;
                    }
                }
                catch (AbandonedMutexException)
                {
                    InfoLogger.Invoke(log, StringTable.Get(247903));
                    MutexReleaser.Invoke(mutex);
                }
            }
        }
    }
}
