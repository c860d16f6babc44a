namespace Talnelia._360Sync.WindowsSync
{
    public class FileNameRule
    {
        string mode;
        /// <summary>
        ///     Filter mode: Include or Exclude
        /// </summary>
        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        string @operator;
        /// <summary>
        ///     Match operator: ExactMatch, Contains, StartsWith, EndsWith
        /// </summary>
        public string Operator
        {
            get { return @operator; }
            set { @operator = value; }
        }

        string matchValue;
        /// <summary>
        ///     The comma-separated string of values to match against (file name without extension)
        /// </summary>
        public string Value
        {
            get { return matchValue; }
            set { matchValue = value; }
        }
    }
}
