/*
 * Carries an error's title, its detail text and a list of ErrorDetail entries, with no logic.
 */
using Talnelia.Bim360.Forge.HelperClasses;
using System.Collections.Generic;

namespace App
{
    public sealed class ErrorResponse
    {
        public string Title { get; set; }
        public List<ErrorDetail> Errors { get; set; }
        public string Detail { get; set; }
    }
}
