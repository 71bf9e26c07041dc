using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using lormevex.TalnoRen.Domain;
using Xunit;

namespace TalnoRen.Tests
{
    public class DocumentsJobTests
    {
        static string WriteFile(string name, string text)
        {
            // The Guid in N format is 32 hex digits without dashes.
            var path = Path.Combine(Path.GetTempPath(), "talnoren-docs-" + Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public async Task A_policy_document_tapped_is_downloaded_saved_and_shared()
        {
            await using var app = await AppHarness.StartSignedIn();
            app.Run("wait SEND DOCUMENTS", "tap POLICY DOCUMENTS", "wait Claim Form");

            var screen = app.Run("tap Policy Declarations");

            var shared = screen.Split('\n').Single(l => l.StartsWith("-- share"));
            // The saved path is taken from the first '/' of that line to its end, which works when
            // the path is written starting with '/'.
            var saved = shared.Substring(shared.IndexOf('/'));
            Assert.EndsWith("Policy Declarations.pdf", saved);
            var expected = app.Portal.Data.Policies.Single(p => p.Number == "TR100001").Documents[0].Bytes;
            // The saved file must hold the same bytes as the first document of TR100001 in the
            // portal's data.
            Assert.Equal(expected, File.ReadAllBytes(saved));
        }

        [Fact]
        public async Task Documents_picked_and_photographed_are_sent_to_the_portal_less_the_one_removed()
        {
            await using var app = await AppHarness.StartSignedIn();
            app.Run("wait SEND DOCUMENTS", "tap SEND DOCUMENTS", "wait Claim Form", "tap " + Strings.SelectFile,
                "file " + WriteFile("dropped.pdf", "%PDF-1.4 dropped"), "wait Send Documents",
                "tap " + Strings.TakePhoto, "photo " + WriteFile("collar.jpg", "a photo of a collar"),
                "tap " + Strings.SelectFile, "file " + WriteFile("invoice.pdf", "%PDF-1.4 invoice"), "wait invoice.pdf");

            // Remove takes out dropped.pdf, the first file added, which is why only the photo and
            // invoice.pdf are expected at 590.
            var screen = app.Run("tap Remove", "tap Send Documents", "wait Documents sent successfully", "ok");

            Assert.Contains("Policy Declarations", screen);
            // The documents after the first two of TR100001 are the uploaded ones, in the order
            // they were added.
            var sent = app.Portal.Data.Policies.Single(p => p.Number == "TR100001").Documents.Skip(2).ToList();
            Assert.Equal(new[] { "collar.jpg", "invoice.pdf" }, sent.Select(d => d.Name));
            Assert.Equal("%PDF-1.4 invoice", System.Text.Encoding.ASCII.GetString(sent[1].Bytes));
        }

        [Fact]
        public async Task A_file_the_portal_refuses_keeps_the_user_on_the_upload_page_with_an_error()
        {
            await using var app = await AppHarness.StartSignedIn();
            app.Run("wait SEND DOCUMENTS", "tap SEND DOCUMENTS", "wait Claim Form", "tap " + Strings.SelectFile,
                "file " + WriteFile("notes.txt", "not a document type"), "wait Send Documents");

            var screen = app.Run("tap Send Documents", "wait " + Strings.DefaultError);

            Assert.Contains("notes.txt", screen);
            // The refused file stays on the upload page with the error, and the portal stored
            // nothing under its name.
            Assert.DoesNotContain(app.Portal.Data.Policies.Single(p => p.Number == "TR100001").Documents, d => d.Name == "notes.txt");
        }
    }
}
