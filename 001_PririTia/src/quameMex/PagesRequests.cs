using System.Collections.Specialized;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.quameMex
{
    /// <summary>
    /// The request helpers of the Pages reports, which run their requests one after another and
    /// wait for each answer.
    /// </summary>
    internal static class PagesRequests
    {
        /// <summary>
        /// Sends one request through the add-in's request helper (aeCore.SendRequestAsync) and waits for
        /// its answer: the response text, or a text starting with '!' when it failed. The token
        /// travels in the headers. The step's token source (Connector.Ae1xQv5v) cancels it.
        /// </summary>
        internal static string Send(string httpMethod, StringBuilder url, NameValueCollection headers, StringBuilder body)
        {
            CancellationTokenSource cts = Connector.Current?.Ae1xQv5v ?? new CancellationTokenSource();
            string content = body != null && body.Length > 0 ? body.ToString() : null;
            return Task.Run(() => aeCore.SendRequestAsync(httpMethod, url.ToString(), null, headers, null, content, false, 100, cts)).GetAwaiter().GetResult();
        }

        /// <summary>The text of the value under the key in a response, or null.</summary>
        internal static string ReadJsonValue(string key, string json)
        {
            return aeCore.ReadJsonValue(key, json);
        }
    }
}
