namespace Autodesk.DataManagement.Server.Extensibility.Numbering
{
    using System.Collections.Generic;

    /// <summary>
    /// The basic interface for any number provider implementation.
    /// </summary>
    public interface INumberProvider
    {
        /// <summary>
        /// Called immediately after the provider instance is created
        /// </summary>
        /// <param name="parameters">
        /// The array of constructor parameters.
        /// </param>
        void Init(object[] parameters);

        /// <summary>
        /// Called each time when a number must be generated
        /// </summary>
        /// <param name="request">The request with numbering scheme to generate number with</param>
        /// <param name="num">
        /// Points out how many numbers to generate.
        /// </param>
        /// <returns>
        /// The list of responses that contains generated numbers and operation status
        /// </returns>
        IList<NumberProviderResponse> GenerateNumbers(NumberProviderRequest request, int num = 1);

        /// <summary>
        /// Determines whether this number provider can generate a number with the given scheme.
        /// </summary>
        /// <param name="request">Numbering scheme to check</param>
        /// <returns>Bool value representing result of the check</returns>
        bool IsRequestSupported(NumberProviderRequest request);

        /// <summary>
        /// Returns the well-known name of the provider for display.
        /// </summary>
        /// <returns>The string with well-known name of the provider.</returns>
        string GetDisplayName();
    }
}
