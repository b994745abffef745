using System.Net.Http;

namespace PririTia
{
    /// <summary>
    /// The timeout of one HTTP request: SendRequestAsync sets it on each request (SetTimeout), and the client's
    /// TimeoutHandler ends a request that outlasts it with a TimeoutException.
    /// </summary>
    internal static class HttpRequestExtensions
    {
        private static readonly HttpRequestOptionsKey<TimeSpan> TimeoutKey = new HttpRequestOptionsKey<TimeSpan>("RequestTimeout");

        /// <summary>Sets the request's timeout.</summary>
        internal static void SetTimeout(HttpRequestMessage request, TimeSpan timeout) => request.Options.Set(TimeoutKey, timeout);

        /// <summary>The request's timeout, if one was set.</summary>
        internal static TimeSpan? GetTimeout(HttpRequestMessage request) => request.Options.TryGetValue(TimeoutKey, out TimeSpan timeout) ? timeout : null;
    }

    /// <summary>
    /// Handler of the add-in's HTTP client: a request running past its timeout (HttpRequestExtensions) is cancelled and
    /// reported as a TimeoutException; a cancellation asked for by the caller stays an OperationCanceledException.
    /// </summary>
    internal class TimeoutHandler : DelegatingHandler
    {
        /// <summary>Timeout of a request that sets none.</summary>
        internal TimeSpan DefaultTimeout { get; set; } = TimeSpan.FromSeconds(100);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            timeout.CancelAfter(HttpRequestExtensions.GetTimeout(request) ?? DefaultTimeout);
            try
            {
                return await base.SendAsync(request, timeout.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
            {
                throw new TimeoutException();
            }
        }
    }
}
