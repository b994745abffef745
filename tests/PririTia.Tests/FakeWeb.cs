using System.Net;

namespace PririTia.Tests
{
    /// <summary>
    /// A web service answering inside the test process: the add-in's HTTP client (aeCore.AeXyBG) is pointed at it
    /// while it lives, so no request leaves the machine. Each request is kept with its body; the answer (status and
    /// body) comes from the function the test gives.
    /// </summary>
    internal sealed class FakeWeb : HttpMessageHandler
    {
        internal readonly List<(HttpRequestMessage Request, string Body)> Requests = new();
        private readonly Func<HttpRequestMessage, string, (HttpStatusCode, string)> answer;
        private readonly HttpClient saved = aeCore.AeXyBG;

        internal FakeWeb(Func<HttpRequestMessage, string, (HttpStatusCode, string)> answer)
        {
            this.answer = answer;
            aeCore.AeXyBG = new HttpClient(this, false);
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string body = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
            lock (Requests) Requests.Add((request, body));
            (HttpStatusCode status, string text) = answer(request, body);
            return new HttpResponseMessage(status) { Content = new StringContent(text ?? string.Empty), RequestMessage = request };
        }

        protected override void Dispose(bool disposing)
        {
            aeCore.AeXyBG = saved;
            base.Dispose(disposing);
        }
    }
}
