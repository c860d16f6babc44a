using System;
using Newtonsoft.Json;

namespace App
{
    /// <summary>The signed-in user, from the service's user info reply.</summary>
    internal sealed class UserProfile3
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("username")]
        public string UserName { get; set; }
    }

    /// <summary>A user's permission on one folder path.</summary>
    internal sealed class FolderInfo2
    {
        public string UserName { get; set; }
        public string FolderPath { get; set; }
        public alleBex.Egnyte.Dto.FolderPermission Permission { get; set; }
    }

    /// <summary>Reply of the folder permission lookup.</summary>
    internal sealed class PermissionResult
    {
        [JsonProperty("permission")]
        public string Permission { get; set; }
    }

    /// <summary>A file or folder looked up by id; only its presence is used.</summary>
    internal sealed class ItemInfo
    {
    }

    /// <summary>Body of a file system action request, e.g. {"action":"add_folder"}.</summary>
    internal sealed class ActionWrapper<T>
    {
        public ActionWrapper(T action)
        {
            Action = action;
        }

        [JsonProperty("action")]
        public T Action { get; }
    }

    /// <summary>The service refused a request (its message is the service's).</summary>
    internal sealed class ApiErrorException : Exception
    {
        public ApiErrorException(string message) : base(message)
        {
        }
    }
}
