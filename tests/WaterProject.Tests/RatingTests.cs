/*
 * Tests the client rating flow. The form page lists stored questions for the national ID given in
 * the route. SaveRatings takes a JSON body checked by an anti-forgery token sent in a header.
 * Answers outside the star range or for unknown questions are refused, and nothing is stored for
 * them.
 */
using System.Net;
using System.Net.Http.Json;
using WaterProject.Models;

namespace WaterProject.Tests
{
    public class RatingTests
    {
        /// <summary>
        /// One questionnaire with one question; the Ids are assigned when it is added.
        /// </summary>
        private static Evaluation Survey() => new Evaluation
        {
            Title = "جودة الخدمة",
            Questions = new List<Question> { new Question { Text = "هل وصل الماء في وقته؟" } }
        };

        [Fact]
        public async Task RatingFormShowsStoredQuestionsAndNeedsAnId()
        {
            using var app = new AppFactory();
            app.Add(Survey());
            var client = app.Browser();

            var page = await AppFactory.Page(await client.GetAsync("/RatingForClint/RatingForClint/1234567890"));
            Assert.Contains("هل وصل الماء في وقته؟", page);
            Assert.Contains("value=\"1234567890\"", page);

            // Without the ID segment, the action answers 400 with a plain-text message.
            var noId = await client.GetAsync("/RatingForClint/RatingForClint");
            Assert.Equal(HttpStatusCode.BadRequest, noId.StatusCode);
            Assert.Equal("NationalId غير متوفر.", await noId.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task SaveRatingsStoresAnswersAndRefusesBadOnes()
        {
            using var app = new AppFactory();
            var survey = Survey();
            app.Add(survey);
            // Read after Add, because only the save assigns the question's Id.
            var questionId = survey.Questions[0].Id;
            var client = app.Browser();
            // Loading the form also sets the anti-forgery cookie on this client, and its token is
            // reused for every post below.
            var token = AppFactory.Token(await AppFactory.Page(await client.GetAsync("/RatingForClint/RatingForClint/1234567890")));

            Task<HttpResponseMessage> Post(int question, int stars)
            {
                var request = new HttpRequestMessage(HttpMethod.Post, "/RatingForClint/SaveRatings")
                {
                    Content = JsonContent.Create(new
                    {
                        NationalId = "1234567890",
                        Ratings = new[] { new { QuestionId = question, RateOfStar = stars, Note = "ممتاز" } }
                    })
                };
                // JSON posts carry the token in this header instead of a form field.
                request.Headers.Add("RequestVerificationToken", token);
                return client.SendAsync(request);
            }

            var saved = await Post(questionId, 5);
            Assert.Equal(HttpStatusCode.OK, saved.StatusCode);
            Assert.Contains("تم حفظ التقييمات بنجاح.", await saved.Content.ReadAsStringAsync());
            var answer = app.Db(db => db.UserAnswers.Single());
            Assert.Equal(("1234567890", questionId, 5, "ممتاز"), (answer.ClintId, answer.QuestionId, answer.StarRating, answer.Comment));

            // Six stars is rejected with 400 and an unknown question with 404. The count staying
            // at 1 shows that neither request wrote a row.
            Assert.Equal(HttpStatusCode.BadRequest, (await Post(questionId, 6)).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await Post(questionId + 100, 3)).StatusCode);
            Assert.Equal(1, app.Db(db => db.UserAnswers.Count()));
        }
    }
}
