/*
 * Declares a helper class with only a parameterless constructor.
 */
namespace Talnelia._360Sync.WindowsSync.Utils
{
    public class DateTimeConversionHelper
    {
        public DateTimeConversionHelper()
        {
            
        }
    }
}
