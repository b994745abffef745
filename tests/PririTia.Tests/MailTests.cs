using System.Net;
using System.Text;
using MimeKit;
using Xunit;

namespace PririTia.Tests
{
    /// <summary>
    /// The pane's e-mail step as it sends through a Gmail-style service: the message built as raw MIME text and
    /// posted with the account's token (WorkbookPane.AeYZy). The service is answered in the test process (FakeWeb); its
    /// address and content type are hidden strings, which the test names. The pane itself (WPF) is not made here.
    /// </summary>
    [Collection(nameof(StartTests))]
    public class MailTests : IDisposable
    {
        private readonly (string, string) saved = (aeCore.g[947], aeCore.g[948]);
        private readonly string folder = Directory.CreateTempSubdirectory("priritia-mail").FullName;
        private readonly string report;

        public MailTests()
        {
            (aeCore.g[947], aeCore.g[948]) = ("https://mail.test/send", "message/rfc822");
            report = Path.Combine(folder, "report.pdf");
            File.WriteAllBytes(report, new byte[] { 37, 80, 68, 70, 1, 2, 3 });
        }

        public void Dispose()
        {
            (aeCore.g[947], aeCore.g[948]) = saved;
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task Raw_message_carries_the_recipients_subject_body_and_attachment_with_the_token()
        {
            using FakeWeb mail = new FakeWeb((request, body) => (HttpStatusCode.OK, "{\"id\":\"m1\"}"));

            string error = await WorkbookPane.AeYZy("t-ann", "ann@example.com", new List<string> { "bob@example.com", " ", "cy@example.com" },
                "boss@example.com", "Weekly", "Totals attached", report, false, new CancellationTokenSource());

            Assert.Null(error);
            (HttpRequestMessage request, string sent) = Assert.Single(mail.Requests);
            Assert.Equal("https://mail.test/send", request.RequestUri.ToString());
            Assert.Equal("Bearer t-ann", request.Headers.Authorization.ToString());
            Assert.Equal("message/rfc822", request.Content.Headers.ContentType.MediaType);
            MimeMessage message = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(sent)));
            Assert.Equal("ann@example.com", message.From.Mailboxes.Single().Address);
            Assert.Equal(new[] { "bob@example.com", "cy@example.com" }, message.To.Mailboxes.Select(m => m.Address));
            Assert.Equal("boss@example.com", message.Bcc.Mailboxes.Single().Address);
            Assert.Equal("Weekly", message.Subject);
            Assert.Equal("Totals attached", message.TextBody.Trim());
            MimePart attachment = Assert.IsType<MimePart>(message.Attachments.Single());
            Assert.Equal("report.pdf", attachment.FileName);
            using MemoryStream content = new MemoryStream();
            attachment.Content.DecodeTo(content);
            Assert.Equal(File.ReadAllBytes(report), content.ToArray());

            // The pane's mail step sends without a file.
            Assert.Null(await WorkbookPane.AeYZy("t-ann", "ann@example.com", new List<string> { "bob@example.com" }, null, "s", "b", null, false, new CancellationTokenSource()));
            Assert.Empty(MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(mail.Requests[1].Item2))).Attachments);
        }

        [Fact]
        public async Task Refused_or_unbuildable_message_comes_back_as_an_error_text()
        {
            using FakeWeb mail = new FakeWeb((request, body) => (HttpStatusCode.BadRequest, new string('x', 500)));
            List<string> to = new List<string> { "bob@example.com" };

            // The service's refusal, cut to 200 characters.
            string refused = await WorkbookPane.AeYZy("t-ann", "ann@example.com", to, null, "s", "b", report, false, new CancellationTokenSource());
            Assert.StartsWith("!Error 400", refused);
            Assert.Equal(200, refused.Length);

            // A missing attachment or a bad sender address: nothing is sent.
            Assert.StartsWith("!Exception", await WorkbookPane.AeYZy("t-ann", "ann@example.com", to, null, "s", "b", Path.Combine(folder, "none.pdf"), false, new CancellationTokenSource()));
            Assert.StartsWith("!Exception", await WorkbookPane.AeYZy("t-ann", "not an address", to, null, "s", "b", report, false, new CancellationTokenSource()));
            Assert.Single(mail.Requests);
        }
    }
}
