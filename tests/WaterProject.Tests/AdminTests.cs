/*
 * Integration tests for the admin side. Each test starts a fresh AppFactory, seeds rows directly,
 * logs in through the real admin form, and then checks redirects, page text and stored rows. Admin
 * is shared with other test classes, and Post comes from LoginTests. Pages are read HTML-decoded,
 * so Arabic text can be matched as written.
 */
using System.Net;
using WaterProject.Models;
using static WaterProject.Tests.LoginTests;

namespace WaterProject.Tests
{
    public class AdminTests
    {
        /// <summary>
        /// Seeds an admin account, then posts the login form. The returned client keeps the session
        /// cookie that the login sets, so its later requests count as that admin's.
        /// </summary>
        internal static async Task<HttpClient> Admin(AppFactory app)
        {
            app.Add(new IdentityForm { NationalId = "900", Password = "secret", Role = "Admin" });
            var client = app.Browser();
            await Post(client, "/Login/LoginAdmin", ("NationalId", "900"), ("Password", "secret"));
            return client;
        }

        /// <summary>
        /// Three requests: two from national ID 111 in one village and one from 222 in another,
        /// with one row for each of three statuses.
        /// </summary>
        private static void AddRequests(AppFactory app) => app.Add(
            new WaterRequest { NationalId = "111", Name = "أحمد", Phone = "0591", Village = "الهدا", Status = "قيد المراجعه" },
            new WaterRequest { NationalId = "111", Name = "أحمد", Phone = "0591", Village = "الهدا", Status = "تم التوصيل" },
            new WaterRequest { NationalId = "222", Name = "سالم", Phone = "0592", Village = "الشفا", Status = "مرفوض" });

        [Fact]
        public async Task AdminLogoutEndsTheSession()
        {
            using var app = new AppFactory();
            var client = await Admin(app);

            // After logout, the admin requests page redirects to the client login path, which
            // shows that the session no longer holds the login.
            Assert.Equal("/Login/LoginAdmin", (await client.GetAsync("/Login/LogoutAdmin")).Headers.Location.OriginalString);
            Assert.Equal("/Login/Login", (await client.GetAsync("/ManageRequests/Admin")).Headers.Location.OriginalString);
        }

        [Fact]
        public async Task DashboardCountsTheStoredRows()
        {
            using var app = new AppFactory();
            AddRequests(app);
            app.Add(new Driver { Name = "سعيد" }, new SentMessage { NameOfownerOrder = "أحمد" }, new SentMessage { NameOfownerOrder = "سالم" });
            var client = await Admin(app);

            var page = await AppFactory.Page(await client.GetAsync("/HomeAdmin/Index"));
            // Expected figures from AddRequests and the extra rows: 2 distinct national IDs, 3
            // requests, 2 villages named in requests with the first one having 2 requests, one
            // request per status, 0 Village rows because none were added, 1 driver and 2 messages.
            foreach (var figure in new[] { "عدد العملاء: 2", "عدد الطلبات: 3", "عدد القرى في الطلبات: 2", "أكثر قرية طلباً: الهدا (2 طلب)",
                "قيد المراجعة: 1", "تم توصيلها: 1", "مرفوضة: 1", "عدد القرى: 0", "عدد السائقين: 1", "عدد الرسائل المرسلة: 2" })
            {
                Assert.Contains(figure, page);
            }
        }

        [Fact]
        public async Task RequestsPageListsRequestsAfterALogin()
        {
            using var app = new AppFactory();
            AddRequests(app);

            // Without a session, the requests page redirects to the client login.
            var anonymous = await app.Browser().GetAsync("/ManageRequests/Admin");
            Assert.Equal("/Login/Login", anonymous.Headers.Location.OriginalString);

            var page = await AppFactory.Page(await (await Admin(app)).GetAsync("/ManageRequests/Admin"));
            Assert.Contains("عدد الطلبات: 3", page);
            // Each request renders one row tag. n occurrences split the page into n + 1 pieces, so
            // 3 rows give a Length of 4.
            Assert.Equal(3, page.Split("<tr data-village=").Length - 1);
            Assert.Contains("مرفوض", page);
        }

        [Fact]
        public async Task RatingsReportJoinsClientAndQuestion()
        {
            using var app = new AppFactory();
            var question = new Question { Text = "هل الماء نظيف؟" };
            // The first Add must save before the answer is built, because only that save fills in
            // question.Id. The answer then links to the question and, through national ID 111, to
            // the client's name.
            app.Add(new WaterRequest { NationalId = "111", Name = "أحمد", Status = "تم التوصيل" },
                new Evaluation { Title = "جودة", Questions = new List<Question> { question } });
            app.Add(new UserAnswer { ClintId = "111", QuestionId = question.Id, StarRating = 4, Comment = "سريع", SubmittedAt = DateTime.Now });

            // The report is fetched without any login.
            var page = await AppFactory.Page(await app.Browser().GetAsync("/RatingAllClint/Index"));
            Assert.Contains("<td>أحمد</td>", page);
            Assert.Contains("<td>هل الماء نظيف؟</td>", page);
            Assert.Contains("<td>سريع</td>", page);
        }

        [Fact]
        public async Task QuestionnairesAreAddedEditedAndDeleted()
        {
            using var app = new AppFactory();
            // A post with no admin session is redirected to the admin login.
            var anonymous = await Post(app.Browser(), "/Statistic/AddEvaluation", ("Title", "رضا"), ("Questions[0]", "سؤال"));
            Assert.Equal("/Login/LoginAdmin", anonymous.Headers.Location.OriginalString);
            var client = await Admin(app);

            // An empty first question fails validation, and the form is shown again with its
            // message.
            var refused = await Post(client, "/Statistic/AddEvaluation", ("Title", "رضا"), ("Questions[0]", ""));
            Assert.Contains("السؤال الأول مطلوب.", await AppFactory.Page(refused));

            var added = await Post(client, "/Statistic/AddEvaluation", ("Title", "رضا"), ("Questions[0]", "سؤال أول"), ("Questions[1]", "سؤال ثان"));
            Assert.Equal("/Statistic/GetAll", added.Headers.Location.OriginalString);
            var list = await AppFactory.Page(await client.GetAsync("/Statistic/GetAll"));
            Assert.Contains("سؤال ثان", list);
            var id = app.Db(db => db.Evaluations.Single().Id);

            // Editing with one question leaves exactly one Question row, so an edit replaces the
            // two earlier questions instead of adding to them.
            await Post(client, $"/Statistic/Edit/{id}", ("Title", "رضا العملاء"), ("Questions[0]", "سؤال جديد"));
            Assert.Equal(("رضا العملاء", "سؤال جديد"), app.Db(db => (db.Evaluations.Single().Title, db.Questions.Single().Text)));

            // The token comes from the admin's own list page. The stranger holds a valid token for
            // its own session and is still redirected, so the admin check applies on top of the
            // token check.
            var token = ("__RequestVerificationToken", AppFactory.Token(list));
            var (stranger, strangerToken) = await app.Stranger("/Statistic/GetAll");
            Assert.Equal("/Login/LoginAdmin", (await Post(stranger, $"/Statistic/Delete/{id}", strangerToken)).Headers.Location.OriginalString);
            // Delete accepts only POST.
            Assert.Equal(HttpStatusCode.MethodNotAllowed, (await client.GetAsync($"/Statistic/Delete/{id}")).StatusCode);
            await Post(client, $"/Statistic/Delete/{id}", token);
            Assert.Equal(0, app.Db(db => db.Evaluations.Count() + db.Questions.Count()));
            // Once the questionnaire is removed, both editing it and deleting it again answer 404
            // instead of redirecting.
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/Statistic/Edit/{id}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await Post(client, $"/Statistic/Delete/{id}", token)).StatusCode);
        }
    }
}
