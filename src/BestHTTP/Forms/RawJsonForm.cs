using System;
using System.Linq;
using System.Text;
using BestHTTP;

namespace BestHTTP.Forms
{
    /// <summary>
    /// Http form to use with a "application/json" Content-Type.
    /// </summary>
    public sealed class RawJsonForm : HTTPFormBase
    {
        private byte[] CachedData;

        /// <summary>
        /// Default constructor to create an empty field list.
        /// </summary>
        public RawJsonForm()
            : base()
        {
        }

        public override void PrepareRequest(HTTPRequest request)
        {
            // https://www.ietf.org/rfc/rfc4627.txt
            request.SetHeader("Content-Type", "application/json");
        }

        /// <summary>
        /// Encodes the form in a JSON string format. The string encoded with UTF8 encoding.
        /// </summary>
        public override byte[] GetData()
        {
            // Reuse the cached bytes until the fields change; the null check forces encoding on
            // the first call.
            if (this.CachedData != null && !this.IsChanged)
                return this.CachedData;

            // ToDictionary throws if two fields share a name or a name is null, so field names
            // must be unique and non-null.
            var obj = this.Fields.ToDictionary(x => x.Name, x => x.Text);
            string json = BestHTTP.JSON.Json.Encode(obj);

            this.IsChanged = false;

            return this.CachedData = Encoding.UTF8.GetBytes(json);
        }
    }
}
