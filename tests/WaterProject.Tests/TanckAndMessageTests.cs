/*
 * Admin CRUD tests for tanks and sent messages. Each first checks that a client without an admin
 * session is redirected to the admin login. It then creates, lists, edits and deletes rows as an
 * admin, using the anti-forgery token from one of the admin's pages, and confirms the database
 * afterwards. Message search is checked through its JSON output.
 */
using System.Text.Json;
using WaterProject.Models;
using static WaterProject.Tests.LoginTests;

namespace WaterProject.Tests
{
    public class TanckAndMessageTests
    {
        [Fact]
        public async Task TanksAreCreatedRenamedAndDeleted()
        {
            using var app = new AppFactory();
            // The stranger has a valid token of its own, so the redirect comes from the missing
            // admin login, not from the token check.
            var (stranger, strangerToken) = await app.Stranger("/Tanck/Create");
            Assert.Equal("/Login/LoginAdmin", (await Post(stranger, "/Tanck/Create", strangerToken, ("Name", "خزان 1"))).Headers.Location.OriginalString);
            var client = await AdminTests.Admin(app);
            var token = ("__RequestVerificationToken", AppFactory.Token(await AppFactory.Page(await client.GetAsync("/Tanck/Create"))));

            // An empty name fails the Required rule on Tanck, and the form is shown again with its
            // message.
            Assert.Contains("اسم الخزان مطلوب.", await AppFactory.Page(await Post(client, "/Tanck/Create", token, ("Name", ""))));

            // A valid create redirects to the tank list, which then shows a success notice and the
            // new name.
            var created = await Post(client, "/Tanck/Create", token, ("Name", "خزان 1"));
            Assert.Equal("/Tanck", created.Headers.Location.OriginalString);
            var index = await AppFactory.Page(await client.GetAsync("/Tanck/Index"));
            Assert.Contains("تم إضافة الخزان بنجاح.", index);
            Assert.Contains("خزان 1", index);
            var id = app.Db(db => db.Tancks.Single().Id).ToString();

            await Post(client, "/Tanck/Edit", token, ("Id", id), ("Name", "خزان الهدا"));
            // The delete confirmation page shows the new name, proving the edit was stored.
            Assert.Contains("خزان الهدا", await AppFactory.Page(await client.GetAsync($"/Tanck/Delete/{id}")));
            // Deleting goes through the separate confirmation action, posted with the tank id.
            await Post(client, "/Tanck/DeleteConfirmed", token, ("id", id));
            Assert.Equal(0, app.Db(db => db.Tancks.Count()));

            // Editing a missing tank redirects to the list, and the not-found notice appears on
            // that next list page.
            Assert.Equal("/Tanck", (await client.GetAsync($"/Tanck/Edit/{id}")).Headers.Location.OriginalString);
            Assert.Contains("الخزان غير موجود.", await AppFactory.Page(await client.GetAsync("/Tanck/Index")));
        }

        [Fact]
        public async Task SentMessagesAreListedSearchedEditedAndDeleted()
        {
            using var app = new AppFactory();
            var first = new SentMessage { NameOfownerOrder = "أحمد", MessageText = "توصيل الماء", DriverName = "سعيد", SentDate = new DateTime(2026, 12, 1) };
            app.Add(first, new SentMessage { NameOfownerOrder = "سالم", MessageText = "توصيل", DriverName = "فهد", SentDate = new DateTime(2026, 12, 2) });
            var client = await AdminTests.Admin(app);

            var list = await AppFactory.Page(await client.GetAsync("/RetiveSms/GetAllMessages"));
            Assert.Contains("<td>أحمد</td>", list);
            Assert.Contains("<td>فهد</td>", list);
            Assert.Contains("توصيل الماء", await AppFactory.Page(await client.GetAsync($"/RetiveSms/GetMessageById/{first.Id}")));
            // An unknown message id redirects to the list, which then carries the not-found
            // notice.
            Assert.Equal("/RetiveSms/GetAllMessages", (await client.GetAsync("/RetiveSms/GetMessageById/99")).Headers.Location.OriginalString);
            Assert.Contains("الرسالة غير موجودة.", await AppFactory.Page(await client.GetAsync("/RetiveSms/GetAllMessages")));

            // Search returns a JSON array whose property names are camel-cased, so the owner is
            // read as nameOfownerOrder.
            async Task<string[]> Search(string query) =>
                JsonDocument.Parse(await client.GetStringAsync($"/RetiveSms/Search?query={query}")).RootElement
                    .EnumerateArray().Select(m => m.GetProperty("nameOfownerOrder").GetString()).ToArray();
            // The second message matches only through its driver name and the first through part
            // of its owner name; an empty query returns both.
            Assert.Equal(new[] { "سالم" }, await Search("فهد"));
            Assert.Equal(new[] { "أحمد" }, await Search("أحم"));
            Assert.Equal(2, (await Search("")).Length);

            var token = ("__RequestVerificationToken", AppFactory.Token(list));
            var (stranger, strangerToken) = await app.Stranger("/RetiveSms/GetAllMessages");
            Assert.Equal("/Login/LoginAdmin", (await Post(stranger, "/RetiveSms/EditMessage", strangerToken, ("Id", first.Id.ToString()), ("NameOfownerOrder", "غريب"))).Headers.Location.OriginalString);
            // All fields are posted, and the date-time value binds to SentDate including its hour
            // and minutes, as the check below shows.
            await Post(client, "/RetiveSms/EditMessage", token, ("Id", first.Id.ToString()), ("NameOfownerOrder", "أحمد علي"),
                ("MessageText", "نص جديد"), ("DriverName", "ماجد"), ("SentDate", "2026-12-03T10:00"));
            var edited = app.Db(db => db.SentMessage.Single(m => m.Id == first.Id));
            Assert.Equal(("أحمد علي", "نص جديد", "ماجد", new DateTime(2026, 12, 3, 10, 0, 0)),
                (edited.NameOfownerOrder, edited.MessageText, edited.DriverName, edited.SentDate));

            // The stranger's delete is redirected too. After the admin's delete, only the second
            // message remains.
            Assert.Equal("/Login/LoginAdmin", (await Post(stranger, "/RetiveSms/DeleteMessage", strangerToken, ("id", first.Id.ToString()))).Headers.Location.OriginalString);
            await Post(client, "/RetiveSms/DeleteMessage", token, ("id", first.Id.ToString()));
            Assert.Equal(new[] { "سالم" }, app.Db(db => db.SentMessage.Select(m => m.NameOfownerOrder).ToArray()));
        }
    }
}
