/*
 * Project2 is a flat data class whose lowercase snake_case property names match the JSON keys
 * directly, so Newtonsoft.Json needs no JsonProperty attributes to read it.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace App
{
    public sealed class Project2
    {
        public long id { get; set; }

        public string name { get; set; }

        public string display_name { get; set; }

        public string project_number { get; set; }

        public string address { get; set; }

        public string city { get; set; }

        public string state_code { get; set; }

        public string country_code { get; set; }

        public string zip { get; set; }

        public string county { get; set; }

        /// <summary>
        /// The coordinates and photo_id are nullable, so a JSON null or absent value stays null
        /// instead of becoming 0.
        /// </summary>
        public double? latitude { get; set; }

        public double? longitude { get; set; }

        public string stage { get; set; }

        public string phone { get; set; }

        public System.DateTime created_at { get; set; }

        public System.DateTime updated_at { get; set; }

        /// <summary>
        /// Reading and writing of active goes through BooleanConverter instead of Newtonsoft's
        /// default bool handling.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(BooleanConverter))]
        public bool active { get; set; }

        public string origin_id { get; set; }

        public string origin_data { get; set; }

        public long? photo_id { get; set; }

        public AppGroup company { get; set; }

        public string flag { get; set; }
    }
}
