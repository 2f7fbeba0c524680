// Stand-in for BestHTTP (an HTTP client): the request, the form base class with its fields, and
// BestHTTP.JSON.Json handing on to Newtonsoft. Nothing is sent.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BestHTTP
{
    public class HTTPRequest
    {
        /// <summary>Nothing is sent, so the header is not kept.</summary>
        public void SetHeader(string name, string value) { }
    }
}

namespace BestHTTP.Forms
{
    public class HTTPFieldData
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class HTTPFormBase
    {
        public List<HTTPFieldData> Fields { get; } = new List<HTTPFieldData>();
        /// <summary>True when a field was added since the data was last built.</summary>
        public bool IsChanged { get; protected set; }

        public void AddField(string fieldName, string value)
        {
            Fields.Add(new HTTPFieldData { Name = fieldName, Text = value });
            IsChanged = true;
        }

        public virtual void PrepareRequest(HTTPRequest request) { }
        public virtual byte[] GetData() { return new byte[0]; }
    }
}

namespace BestHTTP.JSON
{
    public static class Json
    {
        public static string Encode(object obj) { return JsonConvert.SerializeObject(obj); }
    }
}
