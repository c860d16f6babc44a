using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Web.Script.Serialization;

namespace RalnoTo
{
    /// <summary>
    /// Public outputs for the functions contained in RalnoTo. Most functions accept one or more variables and return one or more SdkResults.
    /// </summary>
    public class SdkResult
    {

        /// <summary>
        /// The ID of the result
        /// </summary>
        public int ID
        {
            get;
            set;
        }



        /// <summary>
        /// If the service method being called accepted multiple inputs, the index of the result corresponding to the index of the ID in the input array.
        /// </summary>
        public int IndexInBatch
        {
            get;
            set;
        }



        /// <summary>
        /// A message indicating the result of the mehod performed
        /// </summary>
        public string Message
        {
            get;
            set;
        }



        /// <summary>
        /// A reference to the input ID from the client application
        /// </summary>
        public string Reference
        {
            get;
            set;
        }



        /// <summary>
        /// The ID of the object that the operation affected
        /// </summary>
        public Guid ObjectID
        {
            get;
            set;
        }




        /// <summary>
        /// The ID of the child object that the operation affected.
        /// A child object is an object that exists within a parent object.
        /// For example, you may wish to retrieve required information from a child object.
        /// </summary>
        public Guid ObjectChildID
        {
            get;
            set;
        }




        /// <summary>
        /// Indicates whether the process was successful
        /// </summary>
        public bool Success
        {
            get;
            set;
        }




        /// <summary>
        /// An object that is returned from the operation. For example, this could be a Profile object from a token request
        /// </summary>
        public object ResultObject
        {
            get;
            set;
        }



        /// <summary>
        /// Outputs the results of a batch operation (list of results) to the console.
        /// Used for console apps when needing to diagnose what the results were.
        /// Usually you will call this when debugging a batch operation
        /// </summary>
        /// <param name="results">List of results from a batch operation</param>
        /// <param name="ShowSuccesses">Whether successes are shown in the console</param>
        /// <param name="ShowFailures">Whether failures are shown in the console</param>
        /// <param name="header">A custom header</param>
        /// <param name="footer">A custom footer</param>
        public static void OutputResultsToConsole(List<SdkResult> results, bool ShowSuccesses, bool ShowFailures, string header, string footer)
        {
            // The whole report is built first and then written in a single Console.WriteLine.
            StringBuilder sb = new StringBuilder();

            // When both flags are false, nothing is printed, not even the header or footer.
            if (ShowSuccesses || ShowFailures)
            {
                sb.AppendLine(header);

                for (int b = 0; b < results.Count; b++)
                {
                    SdkResult res = results[b];

                    // Each result is printed only when its outcome matches a requested category.
                    if ((ShowSuccesses && res.Success) || (ShowFailures && !res.Success))
                    {
                        sb.AppendLine(string.Format
                            (
                                "ID: {0} : Message: {1} : Object ID: {2} : ObjectChild ID: {3}", res.ID, res.Message, res.ObjectID, res.ObjectChildID
                            ));
                    }
                }

                sb.AppendLine(footer);

                Console.WriteLine(sb.ToString());
            }
        }


        /// <summary>
        /// Outputs the results of a batch operation (list of results) to the console.
        /// Used for console apps when needing to diagnose what the results were.
        /// Usually you will call this when debugging a batch operation
        /// </summary>
        /// <param name="results">List of results from a batch operation</param>
        public static void OutputResultsToConsole(List<SdkResult> results)
        {
            // Shows both successes and failures, with empty strings for the header and footer.
            OutputResultsToConsole(results, true, true, string.Empty, string.Empty);
        }


        /// <summary>
        /// Outputs the results of a batch operation (list of results) to the console.
        /// Used for console apps when needing to diagnose what the results were.
        /// Usually you will call this when debugging a batch operation
        /// </summary>
        /// <param name="results">List of results from a batch operation</param>
        /// <param name="header">A custom header</param>
        /// <param name="footer">A custom footer</param>
        public static void OutputResultsToConsole(List<SdkResult> results, string header, string footer)
        {
            OutputResultsToConsole(results, true, true, header, footer);
        }


    }




    /// <summary>
    /// COM-supported versions of public methods
    /// </summary>
    [Guid("3013E67B-159D-4e6f-AF4C-398EBFDDDCE2")]
    [ProgId("RalnoTo.ComSdkResult")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComSdkResult : ISdkResult
    {

        private SdkResult _res;



        /// <summary>
        /// Constructor
        /// </summary>
        public ComSdkResult()
        {
            // Every ComSdkResult wraps its own SdkResult. The properties read and write through
            // it.
            _res = new SdkResult();
        }


        public int ID
        {
            get
            {
                return _res.ID;
            }
            set
            {
                _res.ID = value;
            }
        }



        public int IndexInBatch
        {
            get
            {
                return _res.IndexInBatch;
            }
            set
            {
                _res.IndexInBatch = value;
            }
        }


        public string Message
        {
            get
            {
                return _res.Message;
            }
            set
            {
                _res.Message = value;
            }
        }



        public string Reference
        {
            get
            {
                return _res.Reference;
            }
            set
            {
                _res.Reference = value;
            }
        }


        public string ObjectID
        {
            get
            {
                // Guids cross the COM boundary as strings. An unset value reads back as the empty
                // Guid text.
                return _res.ObjectID.ToString();
            }
            set
            {
                try
                {
                    // Any parse failure, including a null value, is rethrown as an
                    // ApplicationException that names the bad input.
                    _res.ObjectID = new Guid(value);
                }
                catch (Exception)
                {
                    throw new ApplicationException(string.Format("Supplied ObjectID string '{0}' is not a valid GUID", value));
                }
            }
        }



        public string ObjectChildID
        {
            get
            {
                return _res.ObjectChildID.ToString();
            }
            set
            {
                try
                {
                    // Same conversion as ObjectID. An invalid string throws instead of leaving the
                    // old value in place.
                    _res.ObjectChildID = new Guid(value);
                }
                catch (Exception)
                {
                    throw new ApplicationException(string.Format("Supplied ObjectChildID string '{0}' is not a valid GUID", value));
                }
            }
        }



        public bool Success
        {
            get
            {
                return _res.Success;
            }
            set
            {
                _res.Success = value;
            }
        }



        public object ResultObject
        {
            get
            {
                return _res.ResultObject;
            }
            set
            {
                _res.ResultObject = value;
            }
        }



    }
}
