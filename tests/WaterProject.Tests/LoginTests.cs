/*
 * Client and admin login tests run through AppFactory. Clients sign in with only a national ID
 * found in water requests, and admins with an ID and password from IdentityForms. The home page
 * applies a one-month rule to delivered requests. Post is shared with the other test classes to
 * send form-encoded fields.
 */
using Microsoft.EntityFrameworkCore;
using System.Net;
using WaterProject.Models;

namespace WaterProject.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Builds a request already marked as sent, delivered the given number of days before now.
        /// </summary>
        private static WaterRequest Request(string id, string status, int deliveredDaysAgo) => new WaterRequest
        {
            NationalId = id, Name = "سالم", Phone = "0590000000", Village = "القرية الأولى", Status = status,
            IsSend = true, DeliveredDate = DateTime.Now.AddDays(-deliveredDaysAgo)
        };

        /// <summary>
        /// Sends the fields as a URL-encoded form body, in the order given.
        /// </summary>
        public static Task<HttpResponseMessage> Post(HttpClient client, string url, params (string, string)[] fields) =>
            client.PostAsync(url, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));

        [Fact]
        public async Task ClientLogsInWithAKnownNationalId()
        {
            using var app = new AppFactory();
            app.Add(Request("222", "قيد المراجعه", 0));
            var client = app.Browser();

            // An unknown ID and an empty ID are each refused with their own message instead of a
            // redirect.
            Assert.Contains("رقم الهوية غير موجود تواصل مع مؤسسة الأمل للتنمية.", await AppFactory.Page(await Post(client, "/Login/Login", ("NationalId", "999"))));
            Assert.Contains("رقم الهوية مطلوب.", await AppFactory.Page(await Post(client, "/Login/Login", ("NationalId", ""))));

            var login = await Post(client, "/Login/Login", ("NationalId", "222"));
            // A known ID redirects to the site root, where the home page shows that client's name
            // and request status.
            Assert.Equal("/", login.Headers.Location.OriginalString);
            var home = await AppFactory.Page(await client.GetAsync("/"));
            Assert.Contains("سالم", home);
            Assert.Contains("قيد المراجعه", home);

            // ExecuteDelete removes the rows directly in the database. The session that is still
            // open is then sent back to login, so the home page looks the client up again on every
            // visit.
            app.Db(db => db.WaterRequests.Where(r => r.NationalId == "222").ExecuteDelete());
            Assert.Equal("/Login/Login", (await client.GetAsync("/")).Headers.Location.OriginalString);
        }

        [Fact]
        public async Task HomePageAppliesTheOneMonthRule()
        {
            using var app = new AppFactory();
            // 222 was delivered 40 days ago, more than a month; 333 was delivered only 10 days
            // ago.
            app.Add(Request("222", "تم التوصيل", 40), Request("333", "تم التوصيل", 10));

            var anonymous = await app.Browser().GetAsync("/Home/Index");
            Assert.Equal("/Login/Login", anonymous.Headers.Location.OriginalString);

            var old = app.Browser();
            await Post(old, "/Login/Login", ("NationalId", "222"));
            // For the older delivery, the home page offers a new request and also writes a reset
            // into the stored row, as the next check shows.
            Assert.Contains("يمكنك طلب المياه مرة أخرى.", await AppFactory.Page(await old.GetAsync("/Home/Index")));
            var reset = app.Db(db => db.WaterRequests.Single(r => r.NationalId == "222"));
            Assert.Equal(("قيد المراجعه", (bool?)false), (reset.Status, reset.IsSend));

            var recent = app.Browser();
            await Post(recent, "/Login/Login", ("NationalId", "333"));
            // Days left count from midnight of the delivery day plus one month, then truncate.
            // With a 30-day month this is today plus 20 days minus now, for example 19.6, which is
            // shown as 19.
            var remaining = (int)(DateTime.Today.AddDays(-10).AddMonths(1) - DateTime.Now).TotalDays;
            Assert.Contains($"بعد {remaining} يوم", await AppFactory.Page(await recent.GetAsync("/Home/Index")));
            // The recent delivery keeps its delivered status.
            Assert.Equal("تم التوصيل", app.Db(db => db.WaterRequests.Single(r => r.NationalId == "333").Status));
        }

        [Fact]
        public async Task ClientLogoutEndsTheSession()
        {
            using var app = new AppFactory();
            app.Add(Request("222", "قيد المراجعه", 0));
            var client = app.Browser();
            await Post(client, "/Login/Login", ("NationalId", "222"));

            // Logout redirects to login, and the home page then requires logging in again.
            Assert.Equal("/Login/Login", (await client.GetAsync("/Login/Logout")).Headers.Location.OriginalString);
            Assert.Equal("/Login/Login", (await client.GetAsync("/Home/Index")).Headers.Location.OriginalString);
        }

        [Fact]
        public async Task AdminLogsInWithTheRightPassword()
        {
            using var app = new AppFactory();
            app.Add(new IdentityForm { NationalId = "900", Password = "secret", Role = "Admin" });
            var client = app.Browser();

            // A wrong password and an unknown ID get the same message, so the response does not
            // reveal which one failed.
            foreach (var (id, password) in new[] { ("900", "wrong"), ("901", "secret") })
            {
                var refused = await Post(client, "/Login/LoginAdmin", ("NationalId", id), ("Password", password));
                Assert.Contains("رقم الهوية أو كلمة المرور غير صحيحة.", await AppFactory.Page(refused));
            }

            var login = await Post(client, "/Login/LoginAdmin", ("NationalId", "900"), ("Password", "secret"));
            // Correct credentials redirect to the admin home.
            Assert.Equal("/HomeAdmin", login.Headers.Location.OriginalString);
        }

        [Fact]
        public async Task PrivacyAndErrorPagesRender()
        {
            using var app = new AppFactory();
            var client = app.Browser();

            // The privacy and error pages render without any login.
            Assert.Contains("سياسة الخصوصية", await AppFactory.Page(await client.GetAsync("/Home/Privacy")));
            Assert.Contains("حدث خطأ أثناء معالجة طلبك.", await AppFactory.Page(await client.GetAsync("/Home/Error")));
        }
    }
}
